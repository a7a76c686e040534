using System;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	/// <summary>
	/// One row of the daily reward box table.
	/// </summary>
	[Serializable]
	public class BoxEntry : EERowData
	{
		 [UnityEngine.SerializeField]
		 private int _day; 
		 [UnityEngine.SerializeField]
		 private int _limit; 
		 /// <summary>
		 /// The field name is kept as it stands because serialized data is bound to it.
		 /// </summary>
		 [UnityEngine.SerializeField]
		 private int _minxReward; 
		 [UnityEngine.SerializeField]
		 private int _maxReward; 
		 /// <summary>
		 /// Day
		 /// </summary>
		 public int Day
		 {
		 	get => _day;
		 } 
		 /// <summary>
		 /// Limit
		 /// </summary>
		 public int Limit
		 {
		 	get => _limit;
		 } 
		 /// <summary>
		 /// MinxReward
		 /// </summary>
		 public int MinxReward
		 {
		 	get => _minxReward;
		 } 
		 /// <summary>
		 /// MaxReward
		 /// </summary>
		 public int MaxReward
		 {
		 	get => _maxReward;
		 }
		 
		/// <summary>
		/// 本地化数据替换
		/// </summary>
		public void ChangeLocalProperties(BoxLocalBaseEntry localEntry)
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
