/*
 * Holds the Duties table as a list of DutiesEntry rows plus an Id-keyed dictionary built during
 * load. OnCfgLoad must run before GetEntryByKey, because the dictionary only exists after it.
 * SetLanguage pairs each row with the localized row at the same index.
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
	public class Duties : CfgBase
	{
		 [SerializeField]
		 private List<DutiesEntry> _entryList = new List<DutiesEntry>();
		/// <summary>
		/// 新增条目
		/// </summary>
		/// <param name="data"></param>
		public override void AddEntry(EERowData data)
		{
			// A row of another type is stored as null through the as cast.
			_entryList.Add(data as DutiesEntry);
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
		public DutiesEntry GetEntryByIndex(int index)
		{
		    // Index lookup; out-of-range values throw ArgumentOutOfRangeException.
		    return _entryList[index];
		}

		/// <summary>
		/// Maps each row's Id to its row; null until OnCfgLoad builds it.
		/// </summary>
		private Dictionary<int, DutiesEntry> _entryDic;
		
		/// <summary>
		/// Returns null for an unknown Id; before OnCfgLoad, or after loading an empty table, the
		/// dictionary is still null and this call throws.
		/// </summary>
		public DutiesEntry GetEntryByKey(int kId)
		{
		    if (_entryDic.TryGetValue(kId,out var entry))
		    {
		        return entry;
		    }
		    return null;
		}

		/// <summary>
		/// 加载完成数据
		/// </summary>
		public override void OnCfgLoad()
		{
			// On an empty list the method returns before the dictionary is created.
			if (_entryList == null || _entryList.Count == 0)
			{
				return;
			}
			
			 // Created with capacity equal to the row count, since every row adds one key.
			 _entryDic = new Dictionary<int, DutiesEntry>(_entryList.Count);
			 
			for(int i = 0; i < _entryList.Count; i++)
			{
			    // Dictionary.Add throws on a repeated Id, so every row needs a distinct Id; each
			    // row is registered before its own load hook runs.
			    _entryDic.Add(_entryList[i].Id, _entryList[i]);
			    _entryList[i].OnEntryLoad();
			}
		}

		/// <summary>
		/// 设置语言
		/// </summary>
		/// <param name="language"></param>
		public override void SetLanguage(SystemLanguage language)
		{
		    // Asset name is type name, underscore, language, e.g. Duties_English.
		    string localAssetName = this.GetType().Name + "_" + language;
		    DutiesLocalBase dutiesLocalBase = null;
		    LocalizationCfgBase asset = Peach.LoadSync<LocalizationCfgBase>(SettingsBase.GetSettings<CfgSettings>().cfgAssetsLoadPath + "/" + localAssetName);
		    if (asset != null)
		    {
		        dutiesLocalBase = asset as DutiesLocalBase;
		        
		        // 加载本地化的Entry数据
				dutiesLocalBase.OnCfgLoad();
		
				// Localized rows are matched by position, not by Id.
				for (int i = 0; i < _entryList.Count; i++)
				{
					// 替换当前文化下的对应数据
				    _entryList[i].ChangeLocalProperties(dutiesLocalBase.GetEntryByIndex(i));
				}   
		    }
		    else
		    {
		        PDebug.LogWarning("Load LocalCfg Asset Error " + localAssetName);
		    }
		}
		/// <summary>
		/// Hands out the stored list itself, not a copy.
		/// </summary>
		public List<DutiesEntry> GetEntryList()
		{
			return _entryList;
		}
	}
}
