/*
 * Lists red packets on a page. On awake it spawns a fixed number of RedPackItem rows and loads the
 * Money config. Each enable, and each "event_redpacket_update", fetches the list from the server,
 * with a mask covering the page while the request runs. A null reply shows a toast and closes the
 * page. Otherwise UpdatePage pairs each row with the server item and config entry at the same
 * index and refreshes the ticket totals. Update pulses the loading text every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using PFramework;
using UniRx;
using UnityEngine.UI;
using System;
using Game.Cfg;
using PFramework.Event;
using Velrafen.Server;
using TMPro;
using Velrafen.Data;

namespace Velrafen
{
    public class StageRedPack : PFramework.Page.PageBase
    {
        public Button buttonClose;
        public Button buttonHelp;
        public GameObject itemPrefab;
        public Transform itemParent;
        public GameObject mask;
        public TextMeshProUGUI loadText;
        public TextMeshProUGUI redText;
        public TextMeshProUGUI cashText;

        /// <summary>
        /// This is the number of rows CreateItem spawns. UpdatePage reads as many server items and
        /// config entries as there are rows.
        /// </summary>
        private int _itemCount = 27;
        private List<RedPackItem> _itemList = new List<RedPackItem>();
        private Money _money;
        private List<MoneyEntry> _moneyEntryList = new List<MoneyEntry>();
        private ListResponse _redPacket;
        private float textAlpha = 1;
        private float offsetAlpha = 1;

        protected override void OnPageAwake()
        {
            buttonClose.AddButtonClick(Close, this);
            buttonHelp.AddButtonClick(OpenHelp, this);
            CreateItem();
            _money = Peach.GetCfg<Money>();
            Peach.RegisterEvent("event_redpacket_update", LoadData, this);
        }

        protected override void OnPageCreate(PFramework.Arguments args)
        {

        }

        protected override void OnPopupResume()
        {
            
        }

        protected override void OnPageClose()
        {

        }

        void OnEnable()
        {
            LoadData();
        }

        private void Update()
        {
            // Alpha moves one unit per second and reverses once it passes 1 or drops below 0. So
            // the text fades out over about a second and back in over the next.
            textAlpha += offsetAlpha * Time.deltaTime;
            if (textAlpha > 1)
                offsetAlpha = -1;
            else if (textAlpha < 0)
                offsetAlpha = 1;
            loadText.alpha = textAlpha;
        }

        public void OpenHelp()
        {
            Peach.OpenPageAsyncForget("StageRedPack/Prefabs/UICashRule");
        }

        private void UpdatePage()
        {
            for (var i = 0; i < _itemList.Count; i++)
            {
                _itemList[i].UpdateItem(_redPacket.items[i], _money.GetEntryByIndex(i));
            }
            redText.text = PlayerDataManager.Instance.RedPacketInfo.red_packet_tickets + "红包券";
            // The ticket count is multiplied by 0.0001 and shown to one decimal; for example,
            // 25000 tickets shows 2.5.
            cashText.text = "约" + (PlayerDataManager.Instance.RedPacketInfo.red_packet_tickets * 0.0001f).ToString("0.0") + "元";
        }

        private void CreateItem()
        {
            for (var i = 0; i < _itemCount; i++)
            {
                // Each row is spawned under itemParent, placed 100 units lower per index.
                var redPackItem = Instantiate(itemPrefab, 
                    new Vector3(0, -100 * i, 1), 
                    Quaternion.identity, 
                    itemParent);
                _itemList.Add(redPackItem.GetComponent<RedPackItem>());
            }
        }

        private async void LoadData(EventArguments arguments = null)
        {
            if (mask != null)
            {
                mask.SetActive(true);
            }

            _redPacket = await ServerManager.GetList();
           
            // On a null reply the page closes before the mask is hidden, and the rows are not
            // touched.
            if (_redPacket == null)
            {
                UIToastPopup.Show("网络错误");
                Close();
                return;
            }

            if (mask != null)
            {
                mask.SetActive(false);
            }
            UpdatePage();
        }
    }
}
