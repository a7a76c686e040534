/*
 * Localized Barrage table; subclasses return the row Barrage.SetLanguage pairs with each index.
 */
using System;
using PFramework;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public abstract class BarrageLocalBase : LocalizationCfgBase
	{
	    public abstract BarrageLocalBaseEntry GetEntryByIndex(int index);
	}
}
