/*
 * Holds one row of the GameSetting table: a flat set of named values, mostly integers, with one
 * string and two floats. Every value comes from a serialized private field and is exposed through
 * a get-only property, so nothing in code changes it after load.
 */
using System;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	[Serializable]
	public class GameSettingEntry : EERowData
	{
		 /// <summary>
		 /// Stored as a string while the other amounts are numbers, so any arithmetic on it needs
		 /// parsing by the caller.
		 /// </summary>
		 [UnityEngine.SerializeField]
		 private string _bornMoney; 
		 /// <summary>
		 /// One of the two float values; every other number in this row is an integer.
		 /// </summary>
		 [UnityEngine.SerializeField]
		 private float _rVMoney; 
		 [UnityEngine.SerializeField]
		 private int _lostMoney; 
		 [UnityEngine.SerializeField]
		 private int _freeMoney; 
		 [UnityEngine.SerializeField]
		 private int _doubleTime; 
		 /// <summary>
		 /// The other float value, read back through DoubleRatio.
		 /// </summary>
		 [UnityEngine.SerializeField]
		 private float _doubleRatio; 
		 [UnityEngine.SerializeField]
		 private int _redPackNum; 
		 [UnityEngine.SerializeField]
		 private int _redPackValue; 
		 /// <summary>
		 /// Renaming this or any other serialized field loses its stored value, because Unity
		 /// matches serialized data to fields by name.
		 /// </summary>
		 [UnityEngine.SerializeField]
		 private int _siginLevel; 
		 [UnityEngine.SerializeField]
		 private int _exceptionalLevel; 
		 [UnityEngine.SerializeField]
		 private int _closeShow; 
		 [UnityEngine.SerializeField]
		 private int _moneyTime; 
		 [UnityEngine.SerializeField]
		 private int _closeMoney; 
		 [UnityEngine.SerializeField]
		 private int _fsLevel; 
		 [UnityEngine.SerializeField]
		 private int _moneyLevel; 
		 [UnityEngine.SerializeField]
		 private int _moneyCD; 
		 [UnityEngine.SerializeField]
		 private int _freeMoneyTime; 
		 [UnityEngine.SerializeField]
		 private int _rVMoneyNum; 
		 [UnityEngine.SerializeField]
		 private int _rVCount; 
		 [UnityEngine.SerializeField]
		 private int _giftTime; 
		 [UnityEngine.SerializeField]
		 private int _giftNumber; 
		 /// <summary>
		 /// BornMoney
		 /// </summary>
		 public string BornMoney
		 {
		 	// Returns the raw text; no conversion happens here.
		 	get => _bornMoney;
		 } 
		 /// <summary>
		 /// RVMoney
		 /// </summary>
		 public float RVMoney
		 {
		 	get => _rVMoney;
		 } 
		 /// <summary>
		 /// LostMoney
		 /// </summary>
		 public int LostMoney
		 {
		 	get => _lostMoney;
		 } 
		 /// <summary>
		 /// FreeMoney
		 /// </summary>
		 public int FreeMoney
		 {
		 	get => _freeMoney;
		 } 
		 /// <summary>
		 /// DoubleTime
		 /// </summary>
		 public int DoubleTime
		 {
		 	get => _doubleTime;
		 } 
		 /// <summary>
		 /// DoubleRatio
		 /// </summary>
		 public float DoubleRatio
		 {
		 	get => _doubleRatio;
		 } 
		 /// <summary>
		 /// RedPackNum
		 /// </summary>
		 public int RedPackNum
		 {
		 	get => _redPackNum;
		 } 
		 /// <summary>
		 /// RedPackValue
		 /// </summary>
		 public int RedPackValue
		 {
		 	get => _redPackValue;
		 } 
		 /// <summary>
		 /// SiginLevel
		 /// </summary>
		 public int SiginLevel
		 {
		 	get => _siginLevel;
		 } 
		 /// <summary>
		 /// ExceptionalLevel
		 /// </summary>
		 public int ExceptionalLevel
		 {
		 	get => _exceptionalLevel;
		 } 
		 /// <summary>
		 /// CloseShow
		 /// </summary>
		 public int CloseShow
		 {
		 	get => _closeShow;
		 } 
		 /// <summary>
		 /// MoneyTime
		 /// </summary>
		 public int MoneyTime
		 {
		 	get => _moneyTime;
		 } 
		 /// <summary>
		 /// CloseMoney
		 /// </summary>
		 public int CloseMoney
		 {
		 	get => _closeMoney;
		 } 
		 /// <summary>
		 /// FsLevel
		 /// </summary>
		 public int FsLevel
		 {
		 	get => _fsLevel;
		 } 
		 /// <summary>
		 /// MoneyLevel
		 /// </summary>
		 public int MoneyLevel
		 {
		 	get => _moneyLevel;
		 } 
		 /// <summary>
		 /// MoneyCD
		 /// </summary>
		 public int MoneyCD
		 {
		 	get => _moneyCD;
		 } 
		 /// <summary>
		 /// FreeMoneyTime
		 /// </summary>
		 public int FreeMoneyTime
		 {
		 	get => _freeMoneyTime;
		 } 
		 /// <summary>
		 /// RVMoneyNum
		 /// </summary>
		 public int RVMoneyNum
		 {
		 	get => _rVMoneyNum;
		 } 
		 /// <summary>
		 /// RVCount
		 /// </summary>
		 public int RVCount
		 {
		 	get => _rVCount;
		 } 
		 /// <summary>
		 /// GiftTime
		 /// </summary>
		 public int GiftTime
		 {
		 	get => _giftTime;
		 } 
		 /// <summary>
		 /// GiftNumber
		 /// </summary>
		 public int GiftNumber
		 {
		 	get => _giftNumber;
		 }
		 
		/// <summary>
		/// 本地化数据替换
		/// </summary>
		public void ChangeLocalProperties(GameSettingLocalBaseEntry localEntry)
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
