/*
 * Localized Box table; subclasses supply the row paired with each index.
 */
using System;
using PFramework;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public abstract class BoxLocalBase : LocalizationCfgBase
	{
	    public abstract BoxLocalBaseEntry GetEntryByIndex(int index);
	}
}
