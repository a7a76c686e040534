using System;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	/// <summary>
	/// One row of the daily payout table.
	/// </summary>
	[Serializable]
	public class DividendEntry : EERowData
	{
		 [UnityEngine.SerializeField]
		 private int _day; 
		 [UnityEngine.SerializeField]
		 private int _show; 
		 [UnityEngine.SerializeField]
		 private int _money; 
		 /// <summary>
		 /// Day
		 /// </summary>
		 public int Day
		 {
		 	get => _day;
		 } 
		 /// <summary>
		 /// Show
		 /// </summary>
		 public int Show
		 {
		 	get => _show;
		 } 
		 /// <summary>
		 /// Money
		 /// </summary>
		 public int Money
		 {
		 	get => _money;
		 }
		 
		/// <summary>
		/// 本地化数据替换
		/// </summary>
		public void ChangeLocalProperties(DividendLocalBaseEntry localEntry)
		{
		}

		/// <summary>
		/// 子表数据加载
		/// </summary>
		public override void OnEntryLoad()
		{
			
		}
	}
}
