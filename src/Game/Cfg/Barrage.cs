/*
 * Holds the Barrage table as a serialized list of BarrageEntry rows, filled one row at a time
 * through AddEntry. OnCfgLoad runs each row's load hook. SetLanguage loads a per-language asset
 * and hands each row its localized counterpart by position.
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
	public class Barrage : CfgBase
	{
		 [SerializeField]
		 private List<BarrageEntry> _entryList = new List<BarrageEntry>();
		/// <summary>
		/// 新增条目
		/// </summary>
		/// <param name="data"></param>
		public override void AddEntry(EERowData data)
		{
			// The as cast turns a row of any other type into null, and that null is still appended
			// to the list.
			_entryList.Add(data as BarrageEntry);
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
		public BarrageEntry GetEntryByIndex(int index)
		{
		    // Plain list indexing, so an index outside 0 to count minus one throws
		    // ArgumentOutOfRangeException.
		    return _entryList[index];
		}

		/// <summary>
		/// 加载完成数据
		/// </summary>
		public override void OnCfgLoad()
		{
			// A missing or empty list leaves nothing to load, so the method returns at once.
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
		    // The asset name is the runtime type name, an underscore and the enum name, e.g.
		    // Barrage_English for SystemLanguage.English.
		    string localAssetName = this.GetType().Name + "_" + language;
		    BarrageLocalBase barrageLocalBase = null;
		    LocalizationCfgBase asset = Peach.LoadSync<LocalizationCfgBase>(SettingsBase.GetSettings<CfgSettings>().cfgAssetsLoadPath + "/" + localAssetName);
		    if (asset != null)
		    {
		        // The localized table runs its own load step before any of its rows are read
		        // below.
		        barrageLocalBase = asset as BarrageLocalBase;
		        
		        // 加载本地化的Entry数据
				barrageLocalBase.OnCfgLoad();
		
				// Row i receives localized row i, so both tables must list their rows in the same
				// order.
				for (int i = 0; i < _entryList.Count; i++)
				{
					// 替换当前文化下的对应数据
				    _entryList[i].ChangeLocalProperties(barrageLocalBase.GetEntryByIndex(i));
				}   
		    }
		    else
		    {
		        // Without the asset every row keeps its current values and only this warning is
		        // logged.
		        PDebug.LogWarning("Load LocalCfg Asset Error " + localAssetName);
		    }
		}
	}
}
