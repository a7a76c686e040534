/*
 * Localized Dividend table; subclasses return the row paired with each index.
 */
using System;
using PFramework;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public abstract class DividendLocalBase : LocalizationCfgBase
	{
	    public abstract DividendLocalBaseEntry GetEntryByIndex(int index);
	}
}
