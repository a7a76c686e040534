using System;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	/// <summary>
	/// Fan interaction row; one ID can span several rows told apart by Key.
	/// </summary>
	[Serializable]
	public class FansEntry : EERowData
	{
		 [UnityEngine.SerializeField]
		 private int _iD; 
		 [UnityEngine.SerializeField]
		 private int _key; 
		 [UnityEngine.SerializeField]
		 private int _type; 
		 [UnityEngine.SerializeField]
		 private int _content; 
		 [UnityEngine.SerializeField]
		 private int _gift; 
		 [UnityEngine.SerializeField]
		 private int _rVswitch; 
		 /// <summary>
		 /// ID
		 /// </summary>
		 public int ID
		 {
		 	get => _iD;
		 } 
		 /// <summary>
		 /// Key
		 /// </summary>
		 public int Key
		 {
		 	get => _key;
		 } 
		 /// <summary>
		 /// type
		 /// </summary>
		 public int type
		 {
		 	get => _type;
		 } 
		 /// <summary>
		 /// Content
		 /// </summary>
		 public int Content
		 {
		 	get => _content;
		 } 
		 /// <summary>
		 /// Gift
		 /// </summary>
		 public int Gift
		 {
		 	get => _gift;
		 } 
		 /// <summary>
		 /// RVswitch
		 /// </summary>
		 public int RVswitch
		 {
		 	get => _rVswitch;
		 }
		 
		/// <summary>
		/// 本地化数据替换
		/// </summary>
		public void ChangeLocalProperties(FansLocalBaseEntry localEntry)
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
