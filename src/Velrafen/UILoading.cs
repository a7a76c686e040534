/*
 * A loading screen that starts the server login as soon as it wakes. The main scene loads only
 * when the login has finished and the player has pressed start, and whichever happens second
 * triggers the load. A failed login still reaches LoadMainScene, which shows a retry toast and
 * re-enables the start button if player data is missing. The loading bar advances by a fixed step
 * each frame.
 */
using System;
using UniRx.Async;
using DG.Tweening;
using PFramework;
using PFramework.Page;
using Singleton;
using Velrafen.Ads;
using Velrafen.Server;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Velrafen
{
    public class UILoading : PageBase
    {
        public Button BtnStartGame;
        public GameObject LoadingGo;

        public TMP_Text TxtLoadingTips;
        public Image SliderLoadingProgress;

        private bool _isClickStartGame;
        private bool _isLoading;
        private bool _isLogin;

        private float _progress;

        float Progress
        {
            get => _progress;
            set
            {
                _progress = value;
                // Progress 0 is the idle state that shows the start button. Any other value shows
                // the bar, so for example 0.35 reads 35%.
                if (_progress == 0)
                {
                    BtnStartGame.gameObject.SetActive(true);
                    LoadingGo.SetActive(false);
                }
                else
                {
                    BtnStartGame.gameObject.SetActive(false);
                    LoadingGo.SetActive(true);
                    SliderLoadingProgress.fillAmount = _progress;
                    TxtLoadingTips.text = $"正在加载...{(int)(_progress * 100)}%";
                }
            }
        }

        protected override void OnPageAwake()
        {
            base.OnPageAwake();

            BtnStartGame.onClick.AddListener(OnClickStartGame);

            Peach.PlayMusic("Audio/BGM", true);
            Progress = 0;
            StartLogin();

            // Reads AdsManager.Instance only for the effect of accessing it, and the value is
            // discarded.
            _ = AdsManager.Instance;
        }

        void OnClickStartGame()
        {
            if (_isClickStartGame)
            {
                return;
            }

            _isClickStartGame = true;

            StartLogin();
        }

        async void StartLogin()
        {
            await LoginServer();
        }

        async UniTask LoginServer()
        {
            if (PlayerDataManager.Instance.IsInitFinished)
            {
                // Player data is already loaded from an earlier login, so the scene can load at
                // once if start was pressed.
                LoadMainScene();
            }
            else if (!_isLogin)
            {
                // A login still under way loads the scene itself when it ends.
                _isLogin = true;
                try
                {
                    await ServerManager.Initialize();
                    await ServerManager.LoginAsync();
                    await BonusSystem.Instance.GetInfo();

                    LoadMainScene();
                }
                catch
                {
                    LoadMainScene();
                }
                // Reset after either outcome, so a later press can start a new login.
                _isLogin = false;
            }
        }

        async void LoadMainScene()
        {
            if (!_isClickStartGame || _isLoading)
            {
                return;
            }

            if (!PlayerDataManager.Instance.IsInitFinished)
            {
                UIToastPopup.Show("获取玩家信息失败，请点击重试!");
                _isClickStartGame = false;
                return;
            }

            _isLoading = true;

            // Adds 0.05 per frame, so the bar fills in about 20 frames before the scene load
            // starts.
            while (Progress < 1)
            {
                Progress += 0.05f;
                await UniTask.DelayFrame(1);
            }

            Debug.Log("Loading main scene");

            await Peach.LoadSceneAsync("Main/Main");
            EventUtility.LogEvent("cus_loading_success");
        }
    }
}
