/*
 * Shows one red-packet row. UpdateItem copies a server red-packet record and a config money entry
 * into the row's labels, progress bar, lock mask and button, and keeps the status, amount text and
 * sku id in fields. Clicking the button runs Withdrawal, which reads those stored fields, so
 * UpdateItem must have run first. A stored status of 2 opens the withdrawal page with the amount
 * and id; any other status publishes the event that opens the red-packet box.
 */
using Velrafen.Server;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using PFramework;
using Game.Cfg;
using Velrafen.Data;

namespace Velrafen
{
    public class RedPackItem : MonoBehaviour
    {
        public TextMeshProUGUI lockState;
        public Image progress;
        public TextMeshProUGUI tip;
        public TextMeshProUGUI buttonState;
        public TextMeshProUGUI price;
        public Button buttonGet;
        public Image mark;
        public TextMeshProUGUI textProgress;
        public Image mask;
        public TextMeshProUGUI countDownText;
        public Image imgBtn;
        public Sprite imgFull,
                      imgUnFull;

        private string money;
        private int countDownTime;

        private float pro;
        private int _status;
        /// <summary>
        /// Stays -1 until UpdateItem copies the record's sku_id in, and Withdrawal passes it on to
        /// the withdrawal page.
        /// </summary>
        private int id = -1;

        private void Awake()
        {
            buttonGet.AddButtonClick(Withdrawal, this);
        }

        public void UpdateItem(RedPacketItem redPacketItem, MoneyEntry moneyEntry)
        {
            // The mask covers the row while the player's ticket count is below this record's
            // unlock threshold. Otherwise the countdown text shows the record's medal count
            // against the config entry's Limit.
            if (PlayerDataManager.Instance.RedPacketInfo.red_packet_tickets < redPacketItem.unlock_ticket)
            {
                countDownText.text = "";
                mask.SetActive(true);
            }
            else
            {
                countDownText.text = $"({redPacketItem.fans_medal_count}/{moneyEntry.Limit})粉丝勋章";
                mask.SetActive(false);
            }
            lockState.text = redPacketItem.title;
            // The progress values are cast to float before dividing. For example, 30 of 120 gives
            // 0.25, a fill of 0.25 and the label 25.0%.
            pro = (float)redPacketItem.current_progress / redPacketItem.total_progress;
            progress.fillAmount = pro;
            textProgress.text = (pro * 100).ToString("0.0") + "%";
            // The button and mark are hidden first, so each status case only turns on what it
            // needs. Status 3, and any value not listed, leaves the button hidden.
            buttonGet.SetActive(false);
            mark.SetActive(false);
            _status = redPacketItem.status;

            switch (redPacketItem.status)
            {
                case 0:
                    buttonState.text = "未解锁";
                    buttonGet.SetActive(true);
                    buttonGet.interactable = false;
                    tip.text = "需要先解锁，才能开启红包功能";
                    break;
                case 1:
                    buttonState.text = "未完成";
                    buttonGet.SetActive(true);
                    buttonGet.interactable = true;
                    imgBtn.sprite = imgUnFull;
                    tip.text = "看广告可快速增长红包进度";
                    break;
                case 2:
                    buttonState.text = "可提现";
                    buttonGet.SetActive(true);
                    buttonGet.interactable = true;
                    imgBtn.sprite = imgFull;
                    tip.text = "";
                    break;
                case 3:
                    buttonState.text = "已提现";
                    mark.SetActive(true);
                    tip.text = "该红包已经领取，请领取其他红包";
                    break;
            }

            price.text = redPacketItem.amount_text + "元";
            money = redPacketItem.amount_text;
            id = redPacketItem.sku_id;
        }

        public void Withdrawal()
        {
            // This reads the status saved by the last UpdateItem call, not a fresh value from the
            // server.
            if (_status == 2)
            {
                WithdrawalData data = new WithdrawalData { money = money, id = id };
                Peach.OpenPageAsyncForget("StageRedPack/Prefabs/UIMoney", data);
            }
            else
            {
                Peach.PublishEvent("event_open_red_packet_box");
            }       
        }
    }
}
