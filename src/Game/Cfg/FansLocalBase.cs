/*
 * Localized Fans table; subclasses supply the row paired with each index.
 */
using System;
using PFramework;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public abstract class FansLocalBase : LocalizationCfgBase
	{
	    public abstract FansLocalBaseEntry GetEntryByIndex(int index);
	}
}
