using ObtaBex;
using PFramework.Data;
using Singleton;
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class PlayerDate:DataBase
{
    [SerializeField]
    private int _videoCount;

    public override string DataPath
    {
        get { return "playerDate"; }
    }
    public int VideoCount
    {
        get { return _videoCount; }
        // The setter replaces the count and saves every time.
        set { _videoCount = value; Save(); }
    }
}
