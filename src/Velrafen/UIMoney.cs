/*
 * Runs the withdrawal popup, which a red-packet row opens with a WithdrawalData holding the amount
 * text and sku id. If the account is not bound, the withdraw button only tries to bind and shows a
 * success or failure toast, so a second press is needed to withdraw. Once bound, it sends the
 * withdrawal, publishes the real-money event on success, always requests a red-packet refresh, and
 * closes with a shrink tween.
 */
using Velrafen.Server;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using PFramework;
using PFramework.Page;
using UniRx;
using DG.Tweening;
using Game.Cfg;

namespace Velrafen
{
    /// <summary>
    /// The defaults apply when fields are left unset: an amount of "0" and id -1.
    /// </summary>
    public class WithdrawalData
    {
        public string money = "0";
        public int id = -1;
    }

    public class UIMoney : PageBase
    {
    	public Button closeBtn;
        public Button WithdrawalBtn;
        public TextMeshProUGUI textprice;
        public Transform ui;

        private int id;
        private Velrafen.Server.ListResponse _response;

        protected override void OnPageAwake()
        {
            closeBtn.AddButtonClick(ClosePage, this);
            WithdrawalBtn.AddButtonClick(Withdrawal, this);
        }

        protected override void OnPageCreate(PFramework.Arguments args)
        {
            var data = args.Get<WithdrawalData>(0);
            SetPrice(data.money);
            // The id is kept for Withdrawal, which sends it to the server.
            id = data.id;

            ui.SetScale(Vector3.one * 0.33f);
            ui.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.5f).SetEase(Ease.OutBack).OnComplete(() => ui.localScale = Vector3.one);
        }

        private async void Withdrawal()
        {
            if (ServerManager.IsBind)
            {
    	        _response = await ServerManager.Withdraw(id);
                // A null reply counts as failure: a toast and the tip page, then still the refresh
                // and close below.
                if (_response == null)
                {
                    UIToastPopup.Show("提现失败");
                    Peach.OpenPageAsyncForget("StageRedPack/Prefabs/UITip"); 
                }
                else
                {
                    Peach.PublishEvent("event_get_real_money");
                    // Ids below 6 get their own analytics event name; for example, id 2 logs the
                    // name ending in _2.
                    if (id < 6)
                    {
                        EventUtility.LogEvent(string.Concat("cus_tixain_click_", id));
                    }
                }
                Peach.PublishEvent("event_redpacket_update");            
                ClosePage();
            }
            else 
            {
                var openId = await ServerManager.Bind();

                if (openId == null)
                {
                    UIToastPopup.Show("绑定失败");
                }
                else
                {
                    UIToastPopup.Show("绑定成功");
                }       
            }
        }

        void SetPrice(string s)
        {
            textprice.text = s;
        }

        void ClosePage()
        {
            ui.DOScale(Vector3.one * 0.66f, 0.5f).OnComplete(() => Close());
        }
    }
}
