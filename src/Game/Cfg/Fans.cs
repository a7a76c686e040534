/*
 * Holds the Fans table: a list of FansEntry rows in which several rows can share an ID and are
 * told apart by Key. Besides the shared load and localization steps, it offers a lookup by ID and
 * Key and a count of rows per ID, both by linear scan.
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
	public class Fans : CfgBase
	{
		 [SerializeField]
		 private List<FansEntry> _entryList = new List<FansEntry>();
		/// <summary>
		/// 新增条目
		/// </summary>
		/// <param name="data"></param>
		public override void AddEntry(EERowData data)
		{
			// A row that is not a FansEntry is stored as null through the as cast.
			_entryList.Add(data as FansEntry);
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
		public FansEntry GetEntryByIndex(int index)
		{
		    // Out-of-range indexes throw ArgumentOutOfRangeException.
		    return _entryList[index];
		}

		/// <summary>
		/// 加载完成数据
		/// </summary>
		public override void OnCfgLoad()
		{
			// An empty or missing list leaves nothing to load.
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
		    // Builds names such as Fans_English, then loads that asset from the configured path.
		    string localAssetName = this.GetType().Name + "_" + language;
		    FansLocalBase fansLocalBase = null;
		    LocalizationCfgBase asset = Peach.LoadSync<LocalizationCfgBase>(SettingsBase.GetSettings<CfgSettings>().cfgAssetsLoadPath + "/" + localAssetName);
		    if (asset != null)
		    {
		        fansLocalBase = asset as FansLocalBase;
		        
		        // 加载本地化的Entry数据
				fansLocalBase.OnCfgLoad();
		
				// Localized rows are paired by index, so both tables must share row order.
				for (int i = 0; i < _entryList.Count; i++)
				{
					// 替换当前文化下的对应数据
				    _entryList[i].ChangeLocalProperties(fansLocalBase.GetEntryByIndex(i));
				}   
		    }
		    else
		    {
		        PDebug.LogWarning("Load LocalCfg Asset Error " + localAssetName);
		    }
		}
		
		/// <summary>
		/// List.Find returns the first row matching both ID and Key, or null when none does.
		/// </summary>
		public FansEntry GetFansEntry(int id,int key)
		{
			return _entryList.Find(temp => temp.ID == id && temp.Key == key);
		}
		
		/// <summary>
		/// Counts rows whose ID equals id; e.g. rows with IDs 1, 1, 2 give 2 for id 1 and 0 for id
		/// 5.
		/// </summary>
		public int EntryNum(int id)
		{
			int num = 0;
			for(int i = 0; i < _entryList.Count; i++)
			{
				if(_entryList[i].ID == id)
				{
					num += 1;
				}
			}
			return num;
		}
	}
}
