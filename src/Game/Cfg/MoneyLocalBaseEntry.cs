/*
 * Abstract base for a localized Money row, taken by MoneyEntry.ChangeLocalProperties.
 */
using System;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	[Serializable]
	public abstract class MoneyLocalBaseEntry : EERowData
	{
	 
	}
}
