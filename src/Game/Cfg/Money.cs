using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PFramework;
using PFramework.Cfg;
using UnityEngine;

namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public class Money : CfgBase
	{
		[SerializeField]
		List<MoneyEntry> _entryList = new List<MoneyEntry>();
		
		public override void AddEntry(EERowData data)
		{
			_entryList.Add(data as MoneyEntry);
		}

		public override int GetEntryCount()
		{
			return _entryList.Count;
		}

		private Dictionary<int,MoneyEntry> _entryDic;
		public MoneyEntry GetEntryByIndex(int index)
		{
			return _entryList[index];
		}
		public MoneyEntry GetEntryByKey(int kId)
		{
			if (_entryDic.TryGetValue(kId, out var result))
			{
				return result;
			}

			return null;
		}

		public override void OnCfgLoad()
		{
		    if(_entryList == null||_entryList.Count == 0){return;}
			_entryDic = new Dictionary<int, MoneyEntry>(_entryList.Count);
			for (int i = 0; i < _entryList.Count; i++)
			{
    		    _entryDic.Add(_entryList[i].Id,_entryList[i]);
				_entryList[i].OnEntryLoad();	
			}
		}

		public override void SetLanguage(SystemLanguage language)
		{
			var localConfigName = this.GetType().Name +"_"+ language;
			MoneyLocalBase localCfg = null;
		    var localTempCfg = Peach.LoadSync<LocalizationCfgBase>(SettingsBase.GetSettings<CfgSettings>().cfgAssetsLoadPath + "/" + localConfigName);
			if (localTempCfg != null)
			{
				localCfg = localTempCfg as MoneyLocalBase;
				localCfg.OnCfgLoad();
				for (int i = 0; i < _entryList.Count; i++)
				{
					_entryList[i].ChangeLocalProperties(localCfg.GetEntryByIndex(i));	
				}	
			}
			else
			{
	            PDebug.LogWarning("Load LocalCfg Asset Error " + localConfigName);  			
			}
		}		
        
        public MoneyEntry GetMoneyEntry(int id)
		{
			return _entryList.Find(Temp => Temp.Id == id);
		}


	}
}

//MoneyLocalBase Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
    ///<summary>
    ///[ecommerce item info]
    ///</summary>
	[Serializable]
	[PreferBinarySerialization]
	public abstract class MoneyLocalBase : LocalizationCfgBase
	{
		public abstract MoneyLocalBaseEntry GetEntryByIndex(int index);
	}
}
//NewbieTask Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public class NewbieTask : CfgBase
	{
		[SerializeField]
		List<NewbieTaskEntry> _entryList = new List<NewbieTaskEntry>();
		
		public override void AddEntry(EERowData data)
		{
			_entryList.Add(data as NewbieTaskEntry);
		}

		public override int GetEntryCount()
		{
			return _entryList.Count;
		}

		private Dictionary<int,NewbieTaskEntry> _entryDic;
		public NewbieTaskEntry GetEntryByIndex(int index)
		{
			return _entryList[index];
		}
		public NewbieTaskEntry GetEntryByKey(int kId)
		{
			if (_entryDic.TryGetValue(kId, out var result))
			{
				return result;
			}

			return null;
		}

		public override void OnCfgLoad()
		{
		    if(_entryList == null||_entryList.Count == 0){return;}
			_entryDic = new Dictionary<int, NewbieTaskEntry>(_entryList.Count);
			for (int i = 0; i < _entryList.Count; i++)
			{
    		    _entryDic.Add(_entryList[i].Id,_entryList[i]);
				_entryList[i].OnEntryLoad();	
			}
		}

		public override void SetLanguage(SystemLanguage language)
		{
			var localConfigName = this.GetType().Name +"_"+ language;
			NewbieTaskLocalBase localCfg = null;
		    var localTempCfg = Peach.LoadSync<LocalizationCfgBase>(SettingsBase.GetSettings<CfgSettings>().cfgAssetsLoadPath + "/" + localConfigName);
			if (localTempCfg != null)
			{
				localCfg = localTempCfg as NewbieTaskLocalBase;
				localCfg.OnCfgLoad();
				for (int i = 0; i < _entryList.Count; i++)
				{
					_entryList[i].ChangeLocalProperties(localCfg.GetEntryByIndex(i));	
				}	
			}
			else
			{
	            PDebug.LogWarning("Load LocalCfg Asset Error " + localConfigName);  			
			}
		}		
        
        public List<NewbieTaskEntry> GetNewbieTaskEntryList(int day)
        {
            var list = new List<NewbieTaskEntry>();
            for (var i = 0; i < _entryList.Count; i++)
            {
                var entry = _entryList[i];
                if (entry.UnlockDay + 1 == day)
                {
                    list.Add(entry);
                }
            }
            return list;
        }
	}
}
//NewbieTaskEntry Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	public class NewbieTaskEntry : EERowData
	{
		[SerializeField]
        private int _id;
		[EEKeyProperty]
        public int Id
	    {
	        get
	        {
	            return _id;
	        }
		}
		[SerializeField]
        private int _unlockDay;
        public int UnlockDay
	    {
	        get
	        {
	            return _unlockDay;
	        }
		}
		[SerializeField]
        private string _task;
        public string Task
	    {
	        get
	        {
	            return _task;
	        }
		}
		[SerializeField]
        private int _targetCount;
        public int TargetCount
	    {
	        get
	        {
	            return _targetCount;
	        }
		}
		[SerializeField]
        private int _progress;
        public int Progress
	    {
	        get
	        {
	            return _progress;
	        }
		}
		[SerializeField]
        private int _taskType;
        public int TaskType
	    {
	        get
	        {
	            return _taskType;
	        }
		}
		//localProperties
		public void ChangeLocalProperties(NewbieTaskLocalBaseEntry localEntry)
		{
			
		}
		public override void OnEntryLoad() 
		{

		}
	}
}


//NewbieTaskLocalBaseEntry Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	public abstract class NewbieTaskLocalBaseEntry: EERowData
	{

	}
}

//NewbieTaskLocalBase Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public abstract class NewbieTaskLocalBase : LocalizationCfgBase
	{
		public abstract NewbieTaskLocalBaseEntry GetEntryByIndex(int index);
	}
}
//Promotion Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public class Promotion : CfgBase
	{
		[SerializeField]
		List<PromotionEntry> _entryList = new List<PromotionEntry>();
		
		public override void AddEntry(EERowData data)
		{
			_entryList.Add(data as PromotionEntry);
		}
		//EntryCount
		public override int GetEntryCount()
		{
			return _entryList.Count;
		}

		public PromotionEntry GetEntryByIndex(int index)
		{
			return _entryList[index];
		}

		public override void OnCfgLoad()
		{
		    if(_entryList == null||_entryList.Count == 0){return;}
			for (int i = 0; i < _entryList.Count; i++)
			{
				_entryList[i].OnEntryLoad();	
			}
		}

		public override void SetLanguage(SystemLanguage language)
		{
			var localConfigName = this.GetType().Name +"_"+ language;
			PromotionLocalBase localCfg = null;
		    var localTempCfg = Peach.LoadSync<LocalizationCfgBase>(SettingsBase.GetSettings<CfgSettings>().cfgAssetsLoadPath + "/" + localConfigName);
			if (localTempCfg != null)
			{
				localCfg = localTempCfg as PromotionLocalBase;
				localCfg.OnCfgLoad();
				for (int i = 0; i < _entryList.Count; i++)
				{
					_entryList[i].ChangeLocalProperties(localCfg.GetEntryByIndex(i));	
				}	
			}
			else
			{
	            PDebug.LogWarning("Load LocalCfg Asset Error " + localConfigName);  			
			}
		}		

        public PromotionEntry GetPromotionEntry(int id,int number)
		{
			return _entryList.Find(Temp => Temp.ID == id && Temp.Number == number );
        }

		public int PromotCount(int id)
        {
			int count = 0;
			for (int j = 0; j < _entryList.Count; j++)
            {
				if (_entryList[j].ID == id)
				{
					count++;
				}
			}
			return count;
        }


	}
}
//PromotionEntry Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	public class PromotionEntry : EERowData
	{
		[SerializeField]
        private int _iD;
        public int ID
	    {
	        get
	        {
	            return _iD;
	        }
		}
		[SerializeField]
        private int _number;
        public int Number
	    {
	        get
	        {
	            return _number;
	        }
		}
		[SerializeField]
        private int _level;
        public int Level
	    {
	        get
	        {
	            return _level;
	        }
		}
		[SerializeField]
        private int _money;
        public int Money
	    {
	        get
	        {
	            return _money;
	        }
		}
		[SerializeField]
        private int _reward;
        public int Reward
	    {
	        get
	        {
	            return _reward;
	        }
		}
		[SerializeField]
        private int _rVreward;
        public int RVreward
	    {
	        get
	        {
	            return _rVreward;
	        }
		}
	
		//localProperties
		public void ChangeLocalProperties(PromotionLocalBaseEntry localEntry)
		{
			
		}
		public override void OnEntryLoad() 
		{

		}
	}
}


//PromotionLocalBaseEntry Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	public abstract class PromotionLocalBaseEntry: EERowData
	{

	}
}

//PromotionLocalBase Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public abstract class PromotionLocalBase : LocalizationCfgBase
	{
		public abstract PromotionLocalBaseEntry GetEntryByIndex(int index);
	}
}
//Role Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public class Role : CfgBase
	{
		[SerializeField]
		List<RoleEntry> _entryList = new List<RoleEntry>();
		
		public override void AddEntry(EERowData data)
		{
			_entryList.Add(data as RoleEntry);
		}

		public override int GetEntryCount()
		{
			return _entryList.Count;
		}

		public RoleEntry GetEntryByIndex(int index)
		{
			return _entryList[index];
		}

		public override void OnCfgLoad()
		{
		    if(_entryList == null||_entryList.Count == 0){return;}
			for (int i = 0; i < _entryList.Count; i++)
			{
				_entryList[i].OnEntryLoad();	
			}
		}

		public override void SetLanguage(SystemLanguage language)
		{
			var localConfigName = this.GetType().Name +"_"+ language;
			RoleLocalBase localCfg = null;
		    var localTempCfg = Peach.LoadSync<LocalizationCfgBase>(SettingsBase.GetSettings<CfgSettings>().cfgAssetsLoadPath + "/" + localConfigName);
			if (localTempCfg != null)
			{
				localCfg = localTempCfg as RoleLocalBase;
				localCfg.OnCfgLoad();
				for (int i = 0; i < _entryList.Count; i++)
				{
					_entryList[i].ChangeLocalProperties(localCfg.GetEntryByIndex(i));	
				}	
			}
			else
			{
	            PDebug.LogWarning("Load LocalCfg Asset Error " + localConfigName);  			
			}
		}		
        
		public List<RoleEntry> GetEntryList()
		{
			return _entryList;
        }

		public List<RoleEntry> getEntryList()
		{
			return _entryList;
        }
		public RoleEntry GetRoleEntry(int id)
		{
			return _entryList.Find(temp => temp.ID == id );
		}


	}
}
//RoleEntry Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	public class RoleEntry : EERowData
	{
		[SerializeField]
        private int _iD;
        public int ID
	    {
	        get
	        {
	            return _iD;
	        }
		}
		[SerializeField]
        private string _name;
        public string Name
	    {
	        get
	        {
	            return _name;
	        }
		}
		[SerializeField]
        private int _unlockMoney;
        public int UnlockMoney
	    {
	        get
	        {
	            return _unlockMoney;
	        }
		}
		[SerializeField]
        private int _level;
        public int Level
	    {
	        get
	        {
	            return _level;
	        }
		}
		[SerializeField]
        private int _endlevel;
        public int Endlevel
	    {
	        get
	        {
	            return _endlevel;
	        }
		}
		[SerializeField]
        private long _expend;
        public long Expend
	    {
	        get
	        {
	            return _expend;
	        }
		}
		[SerializeField]
        private string _head;
        public string Head
	    {
	        get
	        {
	            return _head;
	        }
		}
		[SerializeField]
        private string _body;
        public string Body
	    {
	        get
	        {
	            return _body;
	        }
		}
		[SerializeField]
        private string _background;
        public string Background
	    {
	        get
	        {
	            return _background;
	        }
		}
		[SerializeField]
        private string _animation;
        public string Animation
	    {
	        get
	        {
	            return _animation;
	        }
		}
		//localProperties
		public void ChangeLocalProperties(RoleLocalBaseEntry localEntry)
		{
			
		}
		public override void OnEntryLoad() 
		{

		}
	}
}


//RoleLocalBaseEntry Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	public abstract class RoleLocalBaseEntry: EERowData
	{

	}
}

//RoleLocalBase Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public abstract class RoleLocalBase : LocalizationCfgBase
	{
		public abstract RoleLocalBaseEntry GetEntryByIndex(int index);
	}
}
//Roles Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public class Roles : CfgBase
	{
		[SerializeField]
		List<RolesEntry> _entryList = new List<RolesEntry>();
		public Dictionary<int, List<RolesEntry>> rolesDic = new Dictionary<int, List<RolesEntry>>();

		public override void AddEntry(EERowData data)
		{
			_entryList.Add(data as RolesEntry);
		}

		public override int GetEntryCount()
		{
			return _entryList.Count;
		}

		public RolesEntry GetEntryByIndex(int index)
		{
			return _entryList[index];
		}

		public override void OnCfgLoad()
		{
		    if(_entryList == null||_entryList.Count == 0){return;}
			for (int i = 0; i < _entryList.Count; i++)
			{
				_entryList[i].OnEntryLoad();	
			}
		}

		public override void SetLanguage(SystemLanguage language)
		{
			var localConfigName = this.GetType().Name +"_"+ language;
			RolesLocalBase localCfg = null;
		    var localTempCfg = Peach.LoadSync<LocalizationCfgBase>(SettingsBase.GetSettings<CfgSettings>().cfgAssetsLoadPath + "/" + localConfigName);
			if (localTempCfg != null)
			{
				localCfg = localTempCfg as RolesLocalBase;
				localCfg.OnCfgLoad();
				for (int i = 0; i < _entryList.Count; i++)
				{
					_entryList[i].ChangeLocalProperties(localCfg.GetEntryByIndex(i));	
				}	
			}
			else
			{
	            PDebug.LogWarning("Load LocalCfg Asset Error " + localConfigName);  			
			}
		}		

		public void Init()
        {
			rolesDic = new Dictionary<int, List<RolesEntry>>();
            for (int i = 0; i < _entryList.Count; i++)
            {
				if (!rolesDic.ContainsKey(_entryList[i].ID))
                {
					rolesDic[_entryList[i].ID] = new List<RolesEntry>();
					rolesDic[_entryList[i].ID].Add(_entryList[i]);
				}
                else
                {
					rolesDic[_entryList[i].ID].Add(_entryList[i]);
                }

			}
        }

		public RolesEntry getRolesEntry(int id, int level )
        {
			return rolesDic[id].Find(temp => temp.Level == level);
		}
	}
}
//RolesEntry Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	public class RolesEntry : EERowData
	{
		[SerializeField]
        private int _level;
        public int Level
	    {
	        get
	        {
	            return _level;
	        }
		}
		[SerializeField]
        private int _iD;
        public int ID
	    {
	        get
	        {
	            return _iD;
	        }
		}
		[SerializeField]
        private string _expend;
        public string Expend
	    {
	        get
	        {
	            return _expend;
	        }
		}
		[SerializeField]
        private string _revenue;
        public string Revenue
	    {
	        get
	        {
	            return _revenue;
	        }
		}
		//localProperties
		public void ChangeLocalProperties(RolesLocalBaseEntry localEntry)
		{
			
		}
		public override void OnEntryLoad() 
		{

		}
	}
}


//RolesLocalBaseEntry Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	public abstract class RolesLocalBaseEntry: EERowData
	{

	}
}

//RolesLocalBase Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public abstract class RolesLocalBase : LocalizationCfgBase
	{
		public abstract RolesLocalBaseEntry GetEntryByIndex(int index);
	}
}
//SignIn Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public class SignIn : CfgBase
	{
		[SerializeField]
		List<SignInEntry> _entryList = new List<SignInEntry>();
		
		public override void AddEntry(EERowData data)
		{
			_entryList.Add(data as SignInEntry);
		}

		public override int GetEntryCount()
		{
			return _entryList.Count;
		}

		public SignInEntry GetEntryByIndex(int index)
		{
			return _entryList[index];
		}

		public override void OnCfgLoad()
		{
		    if(_entryList == null||_entryList.Count == 0){return;}
			for (int i = 0; i < _entryList.Count; i++)
			{
				_entryList[i].OnEntryLoad();	
			}
		}

		public override void SetLanguage(SystemLanguage language)
		{
			var localConfigName = this.GetType().Name +"_"+ language;
			SignInLocalBase localCfg = null;
		    var localTempCfg = Peach.LoadSync<LocalizationCfgBase>(SettingsBase.GetSettings<CfgSettings>().cfgAssetsLoadPath + "/" + localConfigName);
			if (localTempCfg != null)
			{
				localCfg = localTempCfg as SignInLocalBase;
				localCfg.OnCfgLoad();
				for (int i = 0; i < _entryList.Count; i++)
				{
					_entryList[i].ChangeLocalProperties(localCfg.GetEntryByIndex(i));	
				}	
			}
			else
			{
	            PDebug.LogWarning("Load LocalCfg Asset Error " + localConfigName);  			
			}
		}		


	}
}
//SignInEntry Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	public class SignInEntry : EERowData
	{
		[SerializeField]
        private int _day;
        public int Day
	    {
	        get
	        {
	            return _day;
	        }
		}
		[SerializeField]
        private int _reward;
        public int Reward
	    {
	        get
	        {
	            return _reward;
	        }
		}
		//localProperties
		public void ChangeLocalProperties(SignInLocalBaseEntry localEntry)
		{
			
		}
		public override void OnEntryLoad() 
		{

		}
	}
}


//SignInLocalBaseEntry Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	public abstract class SignInLocalBaseEntry: EERowData
	{

	}
}

//SignInLocalBase Auto build by Tool Do not Edit　Please yourself
namespace Game.Cfg
{
	[Serializable]
	[PreferBinarySerialization]
	public abstract class SignInLocalBase : LocalizationCfgBase
	{
		public abstract SignInLocalBaseEntry GetEntryByIndex(int index);
	}
}
