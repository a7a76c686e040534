/*
 * Abstract base for one localized Gift row, passed to ChangeLocalProperties.
 */
using System;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	[Serializable]
	public abstract class GiftLocalBaseEntry : EERowData
	{
	 
	}
}
