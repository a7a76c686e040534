/*
 * Starts the game and records time away from it. Init registers the ad and event SDK bridges and
 * opens the loading page. It also opens the privacy page while no privacy choice is stored in
 * PlayerPrefs.
 */
using Figure;
using ObtaBex;
using PFramework;
using PFramework.SdkBridge;
using SDKBridge;
using Singleton;
using Velrafen;
using Velrafen.Server;
using UnityEngine;

public class GameManager : MonoSingleton<GameManager>
{
    public void Init()
    {
        Debug.Log("初始化");
        SdkBridgeManager.Instance.RegisterAdsBridge(new ArrowAdsSDKBridge());
        SdkBridgeManager.Instance.RegisterEventBridge(new ArrowEventSDKBridge());
        Peach.OpenPageAsyncForget("Loading/Prefab/UILoading");
        if (!PlayerPrefs.HasKey(Consts.privacy_local_key))
        {
            Peach.OpenPageAsyncForget(Consts.page_privacy);
        }
    }



    private void OnApplicationPause(bool pause)
    {
        // Pausing stores the current server time stamp. Resuming asks PopupManager whether that
        // gap is long enough to show the offline popup.
        if (pause)
        {
            Debug.Log("暂停");

            // LastClickPageTime is only created in OfflineDate.OnLoad, so offline data must be
            // loaded before the first pause.
            OfflineDate.LastClickPageTime.Value =ServerManager.ServerTime.NowStamp;
            PlayerDataManager.Instance.offlineDate.Save();
        }
        else
        {
            if (PopupManager.Instance.IsOffline())
            {
                PopupManager.Instance.OpenOffline();
            }
            Debug.Log("开始");
        }
    }
}
