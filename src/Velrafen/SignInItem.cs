/*
 * Fills one day tile of the sign-in page. Init writes the day number, reads that day's reward from
 * the SignIn config by zero-based index (day 1 reads entry 0), and switches the signed, signable
 * and locked markers.
 */
using Game.Cfg;
using PFramework;
using Velrafen.Server;
using TMPro;
using UnityEngine;

namespace Velrafen
{
    public class SignInItem : MonoBehaviour 
    {
        private int _curDay;

        public TMP_Text TxtDay;
        public GameObject HasSignInGo;
        public TMP_Text TxtRedPacketProgress;
        public GameObject CanSignInGo;
        public GameObject CanNotSignInGo;
        /// <summary>
        /// UISignIn uses this as the end point of the reward animation after signing.
        /// </summary>
        public Vector3 RedPacketPos { get { return HasSignInGo.transform.position; } }

        public void Init(int curDay, bool hasSignIn, bool canSignIn)
        {
            _curDay = curDay;

            TxtDay.text = _curDay.ToString();

            SignIn config = Peach.GetCfg<SignIn>();
            int count = config.GetEntryByIndex(curDay - 1).Reward;
            TxtRedPacketProgress.text = count.ToString();
            HasSignInGo.SetActive(hasSignIn);

            CanSignInGo.SetActive(canSignIn);
            // The locked marker shows only when the day is neither signed nor signable.
            CanNotSignInGo.SetActive(!canSignIn && !hasSignIn);
        }
    }
}
