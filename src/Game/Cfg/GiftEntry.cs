using System;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	/// <summary>
	/// Gift row; IDs below 2000 are the group that the role and day queries return.
	/// </summary>
	[Serializable]
	public class GiftEntry : EERowData
	{
		 [UnityEngine.SerializeField]
		 private int _iD; 
		 [UnityEngine.SerializeField]
		 private string _name; 
		 [UnityEngine.SerializeField]
		 private int _time; 
		 [UnityEngine.SerializeField]
		 private int _value; 
		 [UnityEngine.SerializeField]
		 private int _unlock; 
		 [UnityEngine.SerializeField]
		 private int _free; 
		 [UnityEngine.SerializeField]
		 private string _uI; 
		 [UnityEngine.SerializeField]
		 private string _icon; 
		 [UnityEngine.SerializeField]
		 private string _tip; 
		 /// <summary>
		 /// ID
		 /// </summary>
		 public int ID
		 {
		 	get => _iD;
		 } 
		 /// <summary>
		 /// Name
		 /// </summary>
		 public string Name
		 {
		 	get => _name;
		 } 
		 /// <summary>
		 /// Time
		 /// </summary>
		 public int Time
		 {
		 	get => _time;
		 } 
		 /// <summary>
		 /// Value
		 /// </summary>
		 public int Value
		 {
		 	get => _value;
		 } 
		 /// <summary>
		 /// Unlock
		 /// </summary>
		 public int Unlock
		 {
		 	get => _unlock;
		 } 
		 /// <summary>
		 /// Free
		 /// </summary>
		 public int Free
		 {
		 	get => _free;
		 } 
		 /// <summary>
		 /// UI
		 /// </summary>
		 public string UI
		 {
		 	get => _uI;
		 } 
		 /// <summary>
		 /// icon
		 /// </summary>
		 public string icon
		 {
		 	get => _icon;
		 } 
		 /// <summary>
		 /// Tip
		 /// </summary>
		 public string Tip
		 {
		 	get => _tip;
		 }
		 
		/// <summary>
		/// 本地化数据替换
		/// </summary>
		public void ChangeLocalProperties(GiftLocalBaseEntry localEntry)
		{
		}

		/// <summary>
		/// 子表数据加载
		/// </summary>
		public override void OnEntryLoad()
		{
			
		}
		/// <summary>
		/// Only a value of exactly 1 counts as free; 0, 2 or any other value does not.
		/// </summary>
		public bool IsFree
		{
			get
			{
				return _free == 1;
			}
		}
	}
}
