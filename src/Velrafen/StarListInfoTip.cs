/*
 * Hint tip that refreshes in Start and on every "event_money_change" event. When
 * FigureManager.IsShowTip is true, the tip is shown. If there is also a ShowItem, the text becomes
 * the item's name plus a message chosen by ItemType (1 for 可以解锁, 2 for 可以晋级, 3 for 可以购买粉丝), the
 * bubble is shown and timer is set to 5. When IsShowTip is false, the tip is hidden.
 */
using UnityEngine;
using TMPro;
using PFramework;
using PFramework.Event;
using DG.Tweening;
using Singleton;
using Figure;
namespace Velrafen
{
    public class StarListInfoTip : MonoBehaviour
    {
        public GameObject InfoTipGo;
        public TextMeshProUGUI txtTip;
        public Transform buble;
        
        private float timer;
        
        private void Awake()
        {
            Peach.RegisterEvent("event_money_change", UpdateInfo, this);
        }

        private void Start()
        {
            UpdateInfo(null);
        }

        private void UpdateInfo(EventArguments arguments)
        {
            // Without an assigned InfoTipGo, nothing is changed.
            if (InfoTipGo != null)
            {
                 if (CSharpSingleton<FigureManager>.Instance.IsShowTip())
                 {
                    if (CSharpSingleton<FigureManager>.Instance.ShowItem != null)
                    {
                        switch (CSharpSingleton<FigureManager>.Instance.ItemType)
                        {
                            // An ItemType other than 1, 2 or 3 leaves the previous text in place
                            // while the bubble is still shown.
                            case 1:
                                txtTip.text = CSharpSingleton<FigureManager>.Instance.ShowItem.mName + "可以解锁";
                                break;
                            case 2:
                                txtTip.text = CSharpSingleton<FigureManager>.Instance.ShowItem.mName + "可以晋级";
                                break;
                            case 3:
                                txtTip.text =  CSharpSingleton<FigureManager>.Instance.ShowItem.mName + "可以购买粉丝";
                                break;
                        }
                        
                        buble.SetActive(true);
                        timer = 5;
                    }
                    else
                    {
                        // With no item to name, the tip stays visible but its text is empty.
                        txtTip.text ="";
                    }
                    InfoTipGo.SetActive(true);
                }
                 else
                 {
                     InfoTipGo.SetActive(false);
                 }
            }
        }
    }
}
