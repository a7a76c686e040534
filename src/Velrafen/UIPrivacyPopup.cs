/*
 * A privacy consent popup. Agreeing closes it and stores privacy_local_key in PlayerPrefs.
 * Declining only shows a toast and leaves the popup open. The two link buttons open the user
 * agreement and privacy policy pages through Application.OpenURL.
 */
using PFramework.Page;
using UnityEngine.UI;
using UnityEngine;
using UniRx;

namespace Velrafen
{
    public class UIPrivacyPopup : PageBase
    {
        public Button agreeButton;
        public Button disagreeButton;
        public Button termButton;
        public Button privacyButton;

        void Awake()
        {
            agreeButton.AddButtonClick(OnAgreeClick, this, 0.25f);
            disagreeButton.AddButtonClick(OnDisAgreeClick, this, 0.25f);
            termButton.AddButtonClick(OnTermClick, this, 0.25f);
            privacyButton.AddButtonClick(OnPrivacyClick, this, 0.25f);
        }

        public void OnDisAgreeClick()
        {
            Velrafen.UIToastPopup.Show("您需要同意授权，才能继续使用本APP");
        }

        public void OnAgreeClick()
        {
            Close();
            PlayerPrefs.SetString("privacy_local_key", "privacy_local_key");
        }

        public void OnTermClick()
        {
            Application.OpenURL("https://api.starsim.example/prod/static/user-agreement.html");
        }

        public void OnPrivacyClick()
        {
            Application.OpenURL("https://api.starsim.example/prod/static/privacy-policy.html");
        }
    }
}
