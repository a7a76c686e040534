/*
 * Holds one Duties row of integers and one text field, readable only through get-only properties;
 * Id is the value Duties uses as its dictionary key.
 */
using System;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	[Serializable]
	public class DutiesEntry : EERowData
	{
		 /// <summary>
		 /// Must be unique across rows, because Duties adds every Id to a dictionary during load.
		 /// </summary>
		 [UnityEngine.SerializeField]
		 private int _id; 
		 [UnityEngine.SerializeField]
		 private int _tabType; 
		 /// <summary>
		 /// The only text value in this row.
		 /// </summary>
		 [UnityEngine.SerializeField]
		 private string _task; 
		 [UnityEngine.SerializeField]
		 private int _targetCount; 
		 [UnityEngine.SerializeField]
		 private int _reward; 
		 [UnityEngine.SerializeField]
		 private int _taskType; 
		 /// <summary>
		 /// Id
		 /// </summary>
		 [PFramework.Cfg.EEKeyProperty]
		 public int Id
		 {
		 	get => _id;
		 } 
		 /// <summary>
		 /// TabType
		 /// </summary>
		 public int TabType
		 {
		 	get => _tabType;
		 } 
		 /// <summary>
		 /// Task
		 /// </summary>
		 public string Task
		 {
		 	get => _task;
		 } 
		 /// <summary>
		 /// TargetCount
		 /// </summary>
		 public int TargetCount
		 {
		 	get => _targetCount;
		 } 
		 /// <summary>
		 /// Reward
		 /// </summary>
		 public int Reward
		 {
		 	get => _reward;
		 } 
		 /// <summary>
		 /// TaskType
		 /// </summary>
		 public int TaskType
		 {
		 	get => _taskType;
		 }
		 
		/// <summary>
		/// 本地化数据替换
		/// </summary>
		public void ChangeLocalProperties(DutiesLocalBaseEntry localEntry)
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
