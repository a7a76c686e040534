/*
 * Localized Gift table; subclasses return the row paired with each index.
 */
using System;
using PFramework;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public abstract class GiftLocalBase : LocalizationCfgBase
	{
	    public abstract GiftLocalBaseEntry GetEntryByIndex(int index);
	}
}
