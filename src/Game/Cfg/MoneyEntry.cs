using System;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	/// <summary>
	/// Income source row keyed by Id.
	/// </summary>
	[Serializable]
	public class MoneyEntry : EERowData
	{
		 [UnityEngine.SerializeField]
		 private int _id; 
		 [UnityEngine.SerializeField]
		 private int _nnlock; 
		 [UnityEngine.SerializeField]
		 private int _speed; 
		 [UnityEngine.SerializeField]
		 private int _money; 
		 [UnityEngine.SerializeField]
		 private int _limit; 
		 /// <summary>
		 /// Id
		 /// </summary>
		 [PFramework.Cfg.EEKeyProperty]
		 public int Id
		 {
		 	get => _id;
		 } 
		 /// <summary>
		 /// Nnlock
		 /// </summary>
		 public int Nnlock
		 {
		 	get => _nnlock;
		 } 
		 /// <summary>
		 /// Speed
		 /// </summary>
		 public int Speed
		 {
		 	get => _speed;
		 } 
		 /// <summary>
		 /// Money
		 /// </summary>
		 public int Money
		 {
		 	get => _money;
		 } 
		 /// <summary>
		 /// Limit
		 /// </summary>
		 public int Limit
		 {
		 	get => _limit;
		 }
		 
		/// <summary>
		/// 本地化数据替换
		/// </summary>
		public void ChangeLocalProperties(MoneyLocalBaseEntry localEntry)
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
