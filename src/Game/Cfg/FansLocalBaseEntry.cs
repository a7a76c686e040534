/*
 * Abstract base for one localized Fans row, passed to ChangeLocalProperties.
 */
using System;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	[Serializable]
	public abstract class FansLocalBaseEntry : EERowData
	{
	 
	}
}
