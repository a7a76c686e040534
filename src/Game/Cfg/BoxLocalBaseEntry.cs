/*
 * Abstract base for one localized Box row, passed to ChangeLocalProperties.
 */
using System;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	[Serializable]
	public abstract class BoxLocalBaseEntry : EERowData
	{
	 
	}
}
