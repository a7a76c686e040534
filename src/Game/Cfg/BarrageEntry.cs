/*
 * Holds one Barrage row, a level number and two text values, set from serialized private fields
 * and readable only through get-only properties, so code cannot change them after load.
 */
using System;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	[Serializable]
	public class BarrageEntry : EERowData
	{
		 [UnityEngine.SerializeField]
		 private int _level; 
		 [UnityEngine.SerializeField]
		 private string _name; 
		 /// <summary>
		 /// Read back through the lowercase message property.
		 /// </summary>
		 [UnityEngine.SerializeField]
		 private string _message; 
		 /// <summary>
		 /// Level
		 /// </summary>
		 public int Level
		 {
		 	get => _level;
		 } 
		 /// <summary>
		 /// Name
		 /// </summary>
		 public string Name
		 {
		 	get => _name;
		 } 
		 /// <summary>
		 /// message
		 /// </summary>
		 public string message
		 {
		 	get => _message;
		 }
		 
		/// <summary>
		/// 本地化数据替换
		/// </summary>
		public void ChangeLocalProperties(BarrageLocalBaseEntry localEntry)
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
