/*
 * Stores the server time stamp of the last pause and turns it into offline checks. A static
 * reactive property mirrors the serialized field and saves on each change. Two static getters
 * compare the stamp with current server time.
 */
using System;
using ObtaBex;
using PFramework.Data;
using Velrafen.Server;
using UniRx;
using UnityEngine;

[Serializable]
public class OfflineDate : DataBase
{
    public static UniRx.ReactiveProperty<int> LastClickPageTime { get; private set; }

    [SerializeField]
    private int _lastClickPageTime;

    //离线时间
    public static bool OfflineShow
    {
        
        get
        {
            DateTime sqlNowTime = ServerManager.ServerTime.Now;
            DateTime playDateTime = Utility.UnixTimeStampToDateTime(LastClickPageTime.Value);
            TimeSpan ts = sqlNowTime.Subtract(playDateTime);
            Debug.Log(ts.TotalSeconds+"====");
            // A stamp of 0 means no pause is recorded, so the result is false however large the
            // span is. A stamp taken 3,900 seconds ago gives true.
            return LastClickPageTime.Value !=0 && ts.TotalSeconds >= 3600;
        }
        
    }

    //离线时间
    public static double SpanTime{
        
        get{
            DateTime sqlNowTime = ServerManager.ServerTime.Now;
            DateTime playDateTime = Utility.UnixTimeStampToDateTime(LastClickPageTime.Value);
            Debug.Log(playDateTime+ "时间");
            Debug.Log(sqlNowTime+ "现在时间");
            TimeSpan ts = sqlNowTime.Subtract(playDateTime);
            var time = ts.TotalSeconds;
            Debug.Log(time + "OfflineDate.SpanTime");
            // The span is capped at one day, so 100,000 seconds returns 86,400. Only the upper end
            // is capped: a stamp later than server time gives a negative value.
            if (time > 86400)
            {
                time = 86400;
            }
            return time;
        }
         
    }
    

    protected override void OnLoad()
    {
        base.OnLoad();
        // The property is static, so each load replaces the one other code reads. UniRx pushes the
        // current value on subscribe, which also triggers one Save here.
        LastClickPageTime = new UniRx.ReactiveProperty<int>(_lastClickPageTime);
        LastClickPageTime.Subscribe(x =>
        {
            _lastClickPageTime = x;
            Save();
        });
    }

    public override string DataPath
    {
        get { return "OfflineDate"; }
    }
}
