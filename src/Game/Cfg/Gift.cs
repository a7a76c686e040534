/*
 * Holds the Gift table as a list of GiftEntry rows, with the shared load and localization steps
 * and several linear-scan queries. Two of the queries keep only rows whose ID is below 2000. The
 * single-row lookups return the first match or null.
 */
using System;
using System.Collections.Generic;
using PFramework;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public class Gift : CfgBase
	{
		 [SerializeField]
		 private List<GiftEntry> _entryList = new List<GiftEntry>();
		/// <summary>
		/// 新增条目
		/// </summary>
		/// <param name="data"></param>
		public override void AddEntry(EERowData data)
		{
			// A row of another type becomes null through the as cast and is stored anyway.
			_entryList.Add(data as GiftEntry);
		}

		/// <summary>
		/// 获取数据条目数量
		/// </summary>
		/// <returns></returns>
		public override int GetEntryCount()
		{
		    return _entryList.Count;
		}

		/// <summary>
		/// 通过索引获取一条数据
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public GiftEntry GetEntryByIndex(int index)
		{
		    // Out-of-range indexes throw ArgumentOutOfRangeException.
		    return _entryList[index];
		}

		/// <summary>
		/// 加载完成数据
		/// </summary>
		public override void OnCfgLoad()
		{
			// Nothing to load for a missing or empty list.
			if (_entryList == null || _entryList.Count == 0)
			{
				return;
			}
			
			for(int i = 0; i < _entryList.Count; i++)
			{
			    _entryList[i].OnEntryLoad();
			}
		}

		/// <summary>
		/// 设置语言
		/// </summary>
		/// <param name="language"></param>
		public override void SetLanguage(SystemLanguage language)
		{
		    // Asset names follow type name, underscore, language, e.g. Gift_English.
		    string localAssetName = this.GetType().Name + "_" + language;
		    GiftLocalBase giftLocalBase = null;
		    LocalizationCfgBase asset = Peach.LoadSync<LocalizationCfgBase>(SettingsBase.GetSettings<CfgSettings>().cfgAssetsLoadPath + "/" + localAssetName);
		    if (asset != null)
		    {
		        giftLocalBase = asset as GiftLocalBase;
		        
		        // 加载本地化的Entry数据
				giftLocalBase.OnCfgLoad();
		
				// Localized rows are paired with rows by position.
				for (int i = 0; i < _entryList.Count; i++)
				{
					// 替换当前文化下的对应数据
				    _entryList[i].ChangeLocalProperties(giftLocalBase.GetEntryByIndex(i));
				}   
		    }
		    else
		    {
		        PDebug.LogWarning("Load LocalCfg Asset Error " + localAssetName);
		    }
		}
		
		/// <summary>
		/// Builds a new list on each call, in table order, holding only rows with ID below 2000; it
		/// is empty if none qualify.
		/// </summary>
		public List<GiftEntry> GetRoleEntrylist()
		{
			List<GiftEntry> giList = new List<GiftEntry>();
			foreach (var item in _entryList)
			{
				if (item.ID < 2000)
				{
					giList.Add(item);
				}
			}
			return giList;
		}

		/// <summary>
		/// Gives the same result as GetGift: the first row with that ID, or null.
		/// </summary>
		public GiftEntry GetGiftEntry(int giftId)
		{
			foreach (var item in _entryList)
			{
				if (item.ID == giftId)
				{
					return item;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Matches rows whose Unlock is one less than day, e.g. day 3 picks rows with Unlock 2, and
		/// still applies the ID-below-2000 filter.
		/// </summary>
		public List<GiftEntry> GetGiftEntryByDay(int day)
		{
			List<GiftEntry> giList = new List<GiftEntry>();
			foreach (var item in _entryList)
			{
				if (item.Unlock + 1 == day && item.ID<2000)
				{
					giList.Add(item);
				}
			}
			return giList;
		}
		
		public GiftEntry GetGift(int id)
		{
			
			// List.Find returns the first row with this ID, or null when there is none.
			return _entryList.Find(temp => temp.ID == id);
		}
	}
}
