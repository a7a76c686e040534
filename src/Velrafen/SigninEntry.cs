/*
 * Drives the sign-in entry button. A click, or a qualifying star level change, opens the sign-in
 * page. A 0.1 second interval keeps the red dot in step with whether the player can sign in and
 * has not clicked today.
 */
using Figure;
using PFramework;
using PFramework.Event;
using Velrafen;
using Velrafen.Data;
using Velrafen.Server;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class SigninEntry : MonoBehaviour 
    {
        public GameObject EntryGo; 
        public Button BtnEntry; 
        public GameObject InfoTipGo; 

        private void Awake()
        {
            BtnEntry.onClick.AddListener(OnClickEntry);
            Peach.Interval(0.1f, OnUpdate);
            Peach.RegisterEvent("event_star_level_changed", OnStarLevelChanged);
        }

        /// <summary>
        /// The page opens on its own only when the changed star is the first star, its level equals
        /// the sign-in level from game settings, and signing is still allowed.
        /// </summary>
        private void OnStarLevelChanged(EventArguments args)
        {
            int id = args.Get<int>(0);
            if (id != Consts.first_star_id)
            {
                return;
            }

            var data = PlayerDataManager.Instance;
            if (FigureManager.Instance.GetItemDate(id).mLevel != data.gameSetting.SiginLevel)
            {
                return;
            }

            if (!data.SignInInfo.CanSignIn)
            {
                return;
            }

            Peach.OpenPageAsync("SignIn/Prefabs/UISignIn");
        }

        void OnClickEntry()
        {
            Peach.OpenPageAsync("SignIn/Prefabs/UISignIn");
        }

        void OnUpdate(int count)
        {
            var data = PlayerDataManager.Instance;
            SignInInfo signInInfo = data.SignInInfo;

            // The dot shows only while signing is allowed and today's click flag is not yet set.
            var hasRedDot = (!SignInData.TodayClick && signInInfo.CanSignIn);
            InfoTipGo.SetActive(hasRedDot);
        }
    }
}
