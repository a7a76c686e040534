/*
 * Runs the game's main page. Once a second it adds the total role income, times a multiplier, to
 * the stored money and refreshes the money and cash labels. Button handlers open other pages or
 * popups and publish named events through Peach. Handlers registered in OnPageAwake react to those
 * events by recomputing income, redrawing the current role, toggling double income or playing
 * pooled fly effects. Vertical swipes cycle through roles with a slide animation, and a persisted
 * guide step decides which tutorial prompt opens on start and after purchases.
 */
using System.Collections.Generic;
using System.Numerics;
using DG.Tweening;
using Figure;
using Game.Cfg;
using PFramework;
using PFramework.Event;
using PFramework.Page;
using Velrafen.Ads;
using Velrafen.Server;
using Singleton;
using TMPro;
using UniRx;
using UniRx.Async;
using UnityEngine;
using UnityEngine.UI;
using Type = Velrafen.Type;
using Vector3 = UnityEngine.Vector3;

namespace Velrafen
{
    public class UIMain : PageBase
    {
        public Image ImgheadIcon;
        public TextMeshProUGUI txtMoney;
        public TextMeshProUGUI txtCash;
        public Button btnAddMoney;
        public Button btnWithdrawal;
        public Button btnSetup;

        public TextMeshProUGUI txtName;
        public TextMeshProUGUI txtIncome;
        public TextMeshProUGUI txtFanCount;
        public TextMeshProUGUI txtPrice;
        public Button btnStarList;

        public Button btnGift;
        public Button btnSign;
        public Button btnDouble;
        public Button btnBox;
        public Button btnLVUp;
        public Button btnTask;
        public Button btnReward;

        public Button btnBuyFan;
        public Image imgRole;
        public Image imgBG;
        public Image imgBG2;
        public Image quility;
        public FanReward goFanReward;
        public GameObject doubleMark;

        public Transform red;
        public Transform fan;
        public Transform money;
        public GameObject flyEffect;

        public Button cheat;
        public Transform[] roleList;
        /// <summary>
        /// Minimum pointer travel, in screen pixels, that a release must exceed on an axis to count
        /// as a swipe; CheckFinger ignores movements below both thresholds.
        /// </summary>
        private float _upCheckRange = 100f;
        private float _leftCheckRange = 100f;
        /// <summary>
        /// One-based role slot. Role IDs are built as 100000 + slot * 10, and UpdatePage recovers
        /// the slot from the ID; for example, ID 100030 gives (100030 - 100000) / 10 = 3.
        /// </summary>
        private int _curRole = 1;
        private int _maxRole = 10;
        private bool _isFingerCheck = true;
        private Vector3 _startMousePos;
        /// <summary>
        /// Cost of one fan purchase for the shown role, taken from roleInfo.Expend in UpdatePage
        /// and passed to ReduceMoney by OnClickBuy; it stays "0" until the first UpdatePage.
        /// </summary>
        private string _fanPrice = "0";
        /// <summary>
        /// Multiplier OnUpdate applies to total income: ShowDoubleIncome sets it to 2 and
        /// HideDoubleIncome sets it back to 1.
        /// </summary>
        private int _incomeRate = 1;
        RoleInfo roleInfo;
        private Roles _role;
        /// <summary>
        /// Reusable fly effects; GetEffect hands out inactive entries, and the effect coroutines
        /// deactivate them when they finish so they return to the pool.
        /// </summary>
        private List<UIParticleEffect> _particlePool = new List<UIParticleEffect>();

        /// <summary>
        /// Binds every button, then subscribes to the named events. Event names must match the
        /// publishers exactly, including the spelling "event_star_income_chagne" that OnClickBuy
        /// also publishes.
        /// </summary>
        protected override void OnPageAwake()
        {
            btnAddMoney.AddButtonClick(OnClickAddMoney, this);
            btnWithdrawal.AddButtonClick(OnClickWithdrawal, this);
            btnSetup.AddButtonClick(OnClickSetup, this);

            btnStarList.AddButtonClick(OnClickStarList, this);

            btnGift.AddButtonClick(OnClickGift, this);
            btnSign.AddButtonClick(OnClickSign, this);
            btnDouble.AddButtonClick(OnClickDouble, this);
            btnBox.AddButtonClick(OnClickBox, this);
            btnLVUp.AddButtonClick(OnClickLvUp, this);
            btnTask.AddButtonClick(OnClickTask, this);
            btnReward.AddButtonClick(OnClickReward, this);

            btnBuyFan.AddButtonClick(OnClickBuy, this);
            cheat.AddButtonClick(AddMoney, this);

            Peach.RegisterEvent("event_double_on", ShowDoubleIncome);
            Peach.RegisterEvent("event_double_off", HideDoubleIncome);
            Peach.RegisterEvent("switch_Figure", SwitchStar);
            Peach.RegisterEvent("event_leave_main_page", LeaveMainPage);
            Peach.RegisterEvent("event_return_main_page", ReturnMainPage);
            Peach.RegisterEvent("event_star_income_chagne", CalculateTotalIncome);
            Peach.RegisterEvent("event_give_star_award", CalculateTotalIncome);
            Peach.RegisterEvent("event_money_change", UpdateMoney);
            Peach.RegisterEvent("event_open_fan_reward", OpenFanReward);
            Peach.RegisterEvent("event_check_guide", OpenGuide);
            Peach.RegisterEvent("event_buy_fans", CreateEffect);
            Peach.RegisterEvent("event_click_fan_gift", ClickFanGift);
            Peach.RegisterEvent("event_open_red_packet_box", OpenRedBox);
            // Starts the one-second income tick handled by OnUpdate.
            Peach.Interval(1f, OnUpdate);
            PopupManager.Instance.OpenBalloon();
            PopupManager.Instance.AddTrsInit(money, fan, red);
            // When the player counts as offline, the offline popup opens; otherwise a zero
            // LastClickPageTime means no stamp exists yet, so the current server time is stored
            // and saved once, and later starts leave it unchanged.
            if (PopupManager.Instance.IsOffline())
            {
                PopupManager.Instance.OpenOffline();
            }
            else
            {
                if (OfflineDate.LastClickPageTime.Value == 0)
                {
                    OfflineDate.LastClickPageTime.Value =
                        ServerManager.ServerTime.NowStamp;
                    PlayerDataManager.Instance.offlineDate.Save();
                }
            }

            AdsManager.Instance.Load();
        }

        /// <summary>
        /// CalculateTotalIncome already redraws the page, but CheckGuide can change guide state and
        /// StarData afterwards, so UpdatePage runs again last.
        /// </summary>
        protected override void OnPageStart()
        {
            CalculateTotalIncome(null);
            CheckGuide();
            UpdatePage();
        }

        /// <summary>
        /// Records where a press began and evaluates the gesture on release; a release with no
        /// recorded press compares against the last stored position.
        /// </summary>
        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                _startMousePos = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp(0))
            {
                CheckFinger();
            }
        }

        /// <summary>
        /// These navigation handlers announce leaving the main page; this page's own LeaveMainPage
        /// handler does nothing with the event.
        /// </summary>
        private void OnClickAddMoney()
        {
            PopupManager.Instance.OpenSupport(PopType.Money);
            Peach.PublishEvent("event_leave_main_page");
            EventUtility.LogEvent("cus_mianfeichaopiao_click");
        }

        private void OnClickWithdrawal()
        {
            Peach.OpenPageAsync("StageRedPack/Prefabs/UIStageRedPack");
            Peach.PublishEvent("event_leave_main_page");
            EventUtility.LogEvent("cus_tixian_click");
        }

        private void OnClickSetup()
        {
            Peach.OpenPageAsync("Setting/Prefabs/UISetting");
        }

        private void OnClickStarList()
        {
            Peach.OpenPageAsync("Figure/Prefab/Figure");
            Peach.PublishEvent("event_leave_main_page");
            EventUtility.LogEvent("cus_zhubolliebiao_click");
        }

        private void OnClickGift()
        {
            EventUtility.LogEvent("cus_xinshourenwu_click");
        }

        private void OnClickSign()
        {
            EventUtility.LogEvent("cus_qiandao_click");
        }

        /// <summary>
        /// The free double is consumed before the event is published, so it can be used once.
        /// Otherwise a rewarded ad is awaited, and only a successful result turns double income on.
        /// The click is logged whatever the outcome.
        /// </summary>
        private async void OnClickDouble()
        {
            if (StarData.FreeDouble.Value)
            {
                StarData.FreeDouble.Value = false;
                Peach.PublishEvent("event_double_on");
            }
            else
            {
                bool result = await AdsManager.Instance.ShowAd("ad_common");
                if (result)
                {
                    EventUtility.LogAdEvent("cus_ad_click_rv_doubleredbag", "ad_common");
                    Peach.PublishEvent("event_double_on");
                }
                else
                {
                    EventUtility.LogAdEvent("cus_ad_failed_rv_doubleredbag", "ad_common");
                }
            }

            EventUtility.LogEvent("cus_2Xshouyi_click");
        }

        /// <summary>
        /// Gives the popup this page's RectTransform and the box button's position, then opens the
        /// red packet popup with argument 0. OpenRedBox reuses this path when the event arrives
        /// from elsewhere.
        /// </summary>
        private void OnClickBox()
        {
            PopupManager.Instance.SetEndPos(GetComponent<RectTransform>(), btnBox.transform.position);
            PopupManager.Instance.OpenRed(0);
            Peach.PublishEvent("event_use_red_packet_box");
            Peach.PublishEvent("event_leave_main_page");
            EventUtility.LogEvent("cus_hongbaobaoxiang_click");
        }

        private void OnClickTask()
        {
            EventUtility.LogEvent("cus_meirirenwu_dianji_click");
        }

        private void OnClickBuy()
        {
            // ReduceMoney decides whether the purchase happens; when it returns false, nothing in
            // this block runs, but the guide-step code below still runs.
            if (PlayerDataManager.Instance.ReduceMoney(_fanPrice))
            {
                var level = FigureManager.Instance.ItemAddLevel(StarData.ID.Value, 1);
                // The income-change event makes CalculateTotalIncome refresh all role data and
                // redraw this page with the new level.
                Peach.PublishEvent("event_star_income_chagne");
                Peach.PublishEvent("event_star_level_up");
                Peach.PublishEvent("event_buy_fans");
                PlayerDataManager.Instance.AddRedPacketProgress(PlayerDataManager.Instance.gameSetting.FreeMoney, PlayerDataManager.Instance.gameSetting.FreeMoney);

                // A fan reward opens on every FsLevel-th level; with FsLevel 10, levels 10, 20 and
                // 30 open it.
                if (level %PlayerDataManager.Instance.gameSetting.FsLevel == 0)
                {
                    Peach.PublishEvent("event_open_fan_reward");
                    EventUtility.LogEvent("cus_fensilibao_click");
                }

                // The promotion prompt points at the level-up button only once the tutorial is
                // past step 3 and the promotion guide has not been finished; OnClickLvUp marks it
                // finished.
                if (FigureManager.Instance.IsPromotionShow(StarData.ID.Value, level) && GuideData.Step.Value > 3 && !GuideData
                    .PromotionGuide.Value)
                {
                    GuideManager.Instance.OpenGuidePage(btnLVUp.transform);
                }

                // The purchase counter is persisted, and analytics fire only on milestone counts;
                // the fifth purchase logs "cus_buy_fans_click_5", while the fourth logs nothing.
                StarData.BuyFanTimes.Value++;
                switch (StarData.BuyFanTimes.Value)
                {
                    case 1:
                        EventUtility.LogEvent("cus_buy_fans_click_" + StarData.BuyFanTimes.Value);
                        break;
                    case 5:
                        EventUtility.LogEvent("cus_buy_fans_click_" + StarData.BuyFanTimes.Value);
                        break;
                    case 10:
                        EventUtility.LogEvent("cus_buy_fans_click_" + StarData.BuyFanTimes.Value);
                        break;
                    case 20:
                        EventUtility.LogEvent("cus_buy_fans_click_" + StarData.BuyFanTimes.Value);
                        break;
                    case 50:
                        EventUtility.LogEvent("cus_buy_fans_click_" + StarData.BuyFanTimes.Value);
                        break;
                    case 100:
                        EventUtility.LogEvent("cus_buy_fans_click_" + StarData.BuyFanTimes.Value);
                        break;
                    default:
                        break;
                }
            }

            // Advances the tutorial on each buy click. Step 1 moves to 2 and points at the buy
            // button again, and step 2 moves to 3 and opens the untargeted guide. CheckGuide
            // resumes the same steps when the page starts.
            if (GuideData.Step.Value == 1)
            {
                GuideData.Step.Value = 2;
                GuideManager.Instance.OpenGuidePage(btnBuyFan.transform);
            }
            else if (GuideData.Step.Value == 2)
            {
                GuideData.Step.Value = 3;
                GuideManager.Instance.RestoreTransform();
                GuideManager.Instance.OpenGuidePage();

            }
        }

        private void OnClickReward()
        {
            EventUtility.LogEvent("cus_dashang_zhanshi_click");
        }

        private void OnClickLvUp()
        {
            // The first level-up click after the tutorial marks the promotion guide done and
            // closes it before the panel opens.
            if (GuideData.Step.Value > 3 && !GuideData.PromotionGuide.Value)
            {
                GuideData.PromotionGuide.Value = true;
                GuideManager.Instance.CloseGuide();
            }

            PopupManager.Instance.OpenPromotionPanel();
            EventUtility.LogEvent("cus_jinji_click");
        }

        /// <summary>
        /// Money is kept as a decimal string and parsed to BigInteger so large values do not
        /// overflow. With money "1000", totalIncome "25" and _incomeRate 2, the stored value
        /// becomes "1050". The tick count argument is not used.
        /// </summary>
        private void OnUpdate(int count)
        {
            PlayerDataManager.Instance.moneyData.Money =
                (BigInteger.Parse(PlayerDataManager.Instance.moneyData.Money) +
                 BigInteger.Parse(RoleInfoManager.Instance.totalIncome) * _incomeRate).ToString();
            txtMoney.text =
                FigureManager.Instance.ToMoneyShowStr(
                    BigInteger.Parse(PlayerDataManager.Instance.moneyData.Money)); //货币显示
            txtCash.text = PlayerDataManager.Instance.RedPacketInfo.red_packet_tickets.ToString();
        }

        /// <summary>
        /// Movements under 100 pixels on both axes are taps and are ignored. Swipes count only when
        /// no other page covers this one. Vertical movement is tested before horizontal, so a
        /// diagonal with more than 100 pixels of vertical travel switches roles instead of opening
        /// the list.
        /// </summary>
        private void CheckFinger()
        {
            Vector3 dir = Input.mousePosition - _startMousePos;

            if (Mathf.Abs(dir.x) < _leftCheckRange && Mathf.Abs(dir.y) < _upCheckRange)
            {
                return;
            }

            if (!IsOnlyMainPage())
            {
                return;
            }

            if (dir.y > _upCheckRange)
            {
                // Swiping up moves to the next slot and wraps to 1 past curRoleCount; with 4
                // unlocked roles, slot 4 goes to 1.
                _curRole++;
                if (_curRole > RoleInfoManager.Instance.curRoleCount)
                {
                    _curRole = 1;
                }

                // SwitchRole receives the old ID before StarData.ID is overwritten, so it can
                // animate the outgoing role out.
                SwitchRole(true, StarData.ID.Value, 100000 + _curRole * 10);
                StarData.ID.Value = 100000 + _curRole * 10;

                return;
            }

            if (dir.y < -_upCheckRange)
            {
                // Swiping down moves to the previous slot, and slot 1 wraps to curRoleCount.
                _curRole--;
                if (_curRole < 1)
                {
                    _curRole = RoleInfoManager.Instance.curRoleCount;
                }

                SwitchRole(false, StarData.ID.Value, 100000 + _curRole * 10);
                StarData.ID.Value = 100000 + _curRole * 10;
                return;
            }

            // A leftward swipe opens the star list; a rightward swipe matches no branch and does
            // nothing.
            if (dir.x < -_leftCheckRange)
            {
                OnClickStarList();
                return;
            }
        }

        private void OpenFanReward(EventArguments arguments)
        {
            // Points the guide at the reward panel until the fan guide has been completed, once
            // the tutorial is past step 3.
            if (GuideData.Step.Value > 3 && !GuideData.FanGuide.Value)
            {
                GuideManager.Instance.OpenGuidePage(goFanReward.transform);
            }

            // Flags the current role's gift by zero-based index so UpdatePage reopens the panel
            // when this role is shown again.
            FanRewardManager.Instance._roleGift[_curRole - 1] = true;
            goFanReward.OpenPage(_curRole - 1);
        }

        private void SwitchStar(EventArguments arguments)
        {
            UpdatePage();
        }

        private void ShowDoubleIncome(EventArguments arguments)
        {
            // While double income is active, the button is disabled so it cannot be stacked, and
            // the mark shows that income is doubled.
            btnDouble.interactable = false;
            doubleMark.SetActive(true);
            _incomeRate = 2;
        }

        private void HideDoubleIncome(EventArguments arguments)
        {
            btnDouble.interactable = true;
            doubleMark.SetActive(false);
            _incomeRate = 1;
        }

        private void LeaveMainPage(EventArguments arguments)
        {
        }

        private void ReturnMainPage(EventArguments arguments)
        {
            // Re-shows the step 1 buy prompt after another page closes, or offers the role-switch
            // guide once the tutorial is over and the second item is unlocked.
            if (GuideData.Step.Value == 1)
            {
                GuideManager.Instance.OpenGuidePage(btnBuyFan.transform);
            }
            else if (GuideData.Step.Value > 3 && !GuideData.SwitchGuide.Value &&
                     FigureManager.Instance.GetItemDataByIndex(1).mUnclk)
            {
                GuideManager.Instance.OpenGuidePage(null, GuideType.SwitchRole);
            }
        }

        private void CalculateTotalIncome(EventArguments arguments)
        {
            // Per-role data is refreshed before the total is summed, and the page is redrawn so
            // the income and price labels match.
            RoleInfoManager.Instance.UpdateAllRoleInfo();
            RoleInfoManager.Instance.CalculateTotalIncome();
            UpdatePage();
        }

        private void UpdateMoney(EventArguments arguments)
        {
            // Shows the same money and cash text as OnUpdate, without adding income.
            txtMoney.text =
                FigureManager.Instance.ToMoneyShowStr(
                    BigInteger.Parse(PlayerDataManager.Instance.moneyData.Money)); //货币显示
            txtCash.text = PlayerDataManager.Instance.RedPacketInfo.red_packet_tickets.ToString();
        }

        private void OpenGuide(EventArguments arguments)
        {
            GuideManager.Instance.OpenGuidePage(btnLVUp.transform);
        }

        private void OpenRedBox(EventArguments arguments)
        {
            OnClickBox();
        }

        /// <summary>
        /// 购买特效
        /// </summary>
        /// <param name="arguments"></param>
        public async void CreateEffect(EventArguments arguments)
        {
            // Both effects are activated by GetEffect before the first await, so overlapping
            // purchases take separate pool entries. After a short delay they fly from the buy
            // button to the money and fan icons. After two more seconds they are deactivated,
            // which frees them for reuse.
            UIParticleEffect particleMove1 = GetEffect();
            UIParticleEffect particleMove2 = GetEffect();
            await Delay(0.1f);
            particleMove1.ScriptsName = "hongbao";
            particleMove1.SetPos(btnBuyFan.transform.position, money.transform.position, true);
            particleMove1.BoomToCollectCurrency(5);
            particleMove2.ScriptsName = "tx-fs";
            particleMove2.SetPos(btnBuyFan.transform.position, fan.transform.position, true);
            particleMove2.BoomToCollectCurrency(5);
            await Delay(2f);
            particleMove1.SetActive(false);
            particleMove2.SetActive(false);
        }

        /// <summary>
        /// 领取粉丝福利特效
        /// </summary>
        /// <param name="arguments"></param>
        public async void ClickFanGift(EventArguments arguments)
        {
            // Same pattern as CreateEffect with one effect, flying from the fan reward panel to
            // the red packet icon.
            UIParticleEffect particleMove1 = GetEffect();

            await Delay(0.1f);

            particleMove1.ScriptsName = "cp-tb";
            particleMove1.SetPos(goFanReward.transform.position, red.transform.position, true);
            particleMove1.BoomToCollectCurrency(5);
            await Delay(2f);
            particleMove1.SetActive(false);
        }

        private UIParticleEffect GetEffect()
        {
            // Reuses the first inactive entry, activating it before returning. When every entry is
            // busy, a new copy of flyEffect is created under this page and added, so the pool only
            // grows.
            for (int i = 0; i < _particlePool.Count; i++)
            {
                if (!_particlePool[i].isActiveAndEnabled)
                {
                    _particlePool[i].SetActive(true);
                    return _particlePool[i];
                }
            }

            var particleMove = Instantiate(flyEffect, transform).GetComponent<UIParticleEffect>();
            _particlePool.Add(particleMove);
            return particleMove;
        }

        /// <summary>
        /// 更新页面内容
        /// </summary>
        private void UpdatePage()
        {
            // Derives the slot from the selected ID. It hides every role model, skipping empty
            // entries, and shows the one at zero-based index _curRole - 1.
            roleInfo = RoleInfoManager.Instance.GetRoleInfoByID(StarData.ID.Value);
            _curRole = (roleInfo._ID - 100000) / 10;
            //翻页模型
            for (int i = 0; i < roleList.Length; i++)
            {
                if (roleList[i] == null)
                    continue;
                roleList[i].SetActive(false);
            }
            //设置当前角色
            if (roleList[_curRole - 1] != null)
            {
                roleList[_curRole - 1].SetActive(true);
            }
            // Sprites replace the current ones only when the atlas returns one, so a missing entry
            // keeps the previous image.
            Sprite _sprite = AtlasManager.Instance.GetSprite(Type.Head, roleInfo.head);
            if (_sprite != null) ImgheadIcon.sprite = _sprite;
            _sprite = AtlasManager.Instance.GetSprite(Type.BG, roleInfo.bg);
            if (_sprite != null) imgBG2.sprite = _sprite;
            // Income, price and fan labels come from the role's string fields; Revenue and Expend
            // are parsed as BigInteger for formatting.
            _fanPrice = roleInfo.Expend;
            txtIncome.text = FigureManager.Instance.ToMoneyShowStr(BigInteger.Parse(roleInfo.Revenue)) + "/秒";
            txtPrice.text = FigureManager.Instance.ToMoneyShowStr(BigInteger.Parse(roleInfo.Expend));
            txtFanCount.text = roleInfo.Lv + "万";
            txtName.text = roleInfo.Name;
            // The rating sprite is named from the promotion count; a count of 2 loads "pj-2".
            _sprite = AtlasManager.Instance.GetSprite(Type.UI,
                $"pj-{FigureManager.Instance.GetPromotionNum(roleInfo._ID)}");
            if (_sprite != null) quility.sprite = _sprite;

            // The panel stays open per role when OpenFanReward has flagged that role's gift.
            if (FanRewardManager.Instance._roleGift[_curRole - 1])
            {
                goFanReward.OpenPage(_curRole - 1);
            }
            else
            {
                goFanReward.SetActive(false);
            }

            // The level-up button is visible only when promotion is available at the role's
            // current level.
            var showPromotion = FigureManager.Instance.IsPromotionShow(roleInfo._ID, roleInfo.Lv);
            btnLVUp.SetActive(showPromotion);
        }

        private bool IsOnlyMainPage()
        {
            // Scans every layer from Default up to, but not including, Common. Any active child
            // whose name contains neither "UIMain" nor "Balloon" means another page is open, so
            // false is returned.
            for (E_PageLayer i = E_PageLayer.Default; i < E_PageLayer.Common; i++)
            {
                Canvas canvas = Peach.PageMgr.GetCanvas(i);
                for (int j = 0; j < canvas.transform.childCount; j++)
                {
                    GameObject go = canvas.transform.GetChild(j).gameObject;
                    if (go.activeInHierarchy && !go.name.Contains("UIMain") && !go.name.Contains("Balloon"))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private void CheckGuide()
        {
            // When the first item is already above level 1 but the step is under 4, the tutorial
            // is skipped to step 4 and closed, and the method returns before any prompt opens.
            if (FigureManager.Instance.GetItemDataByIndex(0).mLevel>1&&GuideData.Step.Value<4)
            {
                GuideData.Step.Value = 4;
                GuideManager.Instance.CloseGuide();
                return;
            }
            Debug.Log(GuideData.Step.Value);
            // Resumes an unfinished tutorial: step 0 opens the star list, steps 1 and 2 point at
            // the buy button, and step 3 opens the untargeted guide. Steps of 4 or more fall
            // through to the switch-role check.
            switch (GuideData.Step.Value)
            {
                case 0:
                        OnClickStarList();
                    break;
                case 1:
                    //指引购买
                    GuideManager.Instance.OpenGuidePage(btnBuyFan.transform);

                    break;
                case 2:
                    GuideManager.Instance.OpenGuidePage(btnBuyFan.transform);

                    break;
                case 3:
                    GuideManager.Instance.RestoreTransform();
                    GuideManager.Instance.OpenGuidePage();
                    break;
            }


            if (GuideData.Step.Value > 3 && !GuideData.SwitchGuide.Value && FigureManager.Instance.GetItemDataByIndex(1)
                .mUnclk)
            {
                GuideManager.Instance.OpenGuidePage(null, GuideType.SwitchRole);
            }
        }
        async void SwitchRole(bool up, int curID, int nextID)
        {
            // Returns without animating when the old and new IDs match, for example when only one
            // role is unlocked.
            if (curID == nextID)
            {
                return;
            }
            RoleInfo curInfo = RoleInfoManager.Instance.GetRoleInfoByID(curID);
            RoleInfo nextInfo = RoleInfoManager.Instance.GetRoleInfoByID(nextID);
            // Zero-based model indices use the same encoding as UpdatePage; ID 100030 gives index
            // 2.
            int curRoleIndex = (curInfo._ID - 100000) / 10 - 1;
            int nextRoleIndex = (nextInfo._ID - 100000) / 10 - 1;
            //翻页模型
            for (int i = 0; i < roleList.Length; i++)
            {
                if (roleList[i] == null)
                    continue;
                roleList[i].SetActive(false);
            }

            // After all models are hidden, only the outgoing and incoming models are shown so both
            // are visible during the slide.
            roleList[curRoleIndex].SetActive(true);
            roleList[nextRoleIndex].SetActive(true);
            // imgBG takes the outgoing role's background and slides away, while imgBG2 moves from
            // one screen height off to y 0.
            imgBG.sprite = AtlasManager.Instance.GetSprite(Type.BG, curInfo.bg);
            if (up)
            {
                // For an up swipe, the outgoing model and background move up by the screen height,
                // and the incoming model starts one screen below its resting y of -1350. Every
                // tween lasts 0.5 seconds.
                imgBG.rectTransform.localPosition = new Vector3(imgBG.rectTransform.localPosition.x, 0, 0);
                imgBG.rectTransform.DOLocalMoveY(Screen.height, 0.5f);
                roleList[curRoleIndex].DOLocalMoveY(Screen.height - (1350), 0.5f);
                roleList[nextRoleIndex].localPosition =
                    new Vector3(roleList[nextRoleIndex].localPosition.x, (-Screen.height) - (1350), 0);
                roleList[nextRoleIndex].DOLocalMoveY(-1350, 0.5f);
                imgBG2.rectTransform.localPosition = new Vector3(0, -Screen.height, 0);
                imgBG2.rectTransform.DOLocalMoveY(0, 0.5f);
            }
            else
            {
                // The down swipe mirrors the up case: content moves down, and the incoming model
                // starts one screen above its resting y.
                imgBG.rectTransform.localPosition = new Vector3(imgBG.rectTransform.localPosition.x, 0, 0);
                imgBG.rectTransform.DOLocalMoveY(-Screen.height, 0.5f);
                roleList[curRoleIndex].DOLocalMoveY(-Screen.height - (1350), 0.5f);
                roleList[nextRoleIndex].localPosition =
                    new Vector3(roleList[nextRoleIndex].localPosition.x, (Screen.height) - (1350), 0);
                roleList[nextRoleIndex].DOLocalMoveY(-1350, 0.5f);
                imgBG2.rectTransform.localPosition = new Vector3(imgBG2.rectTransform.localPosition.x,
                    Screen.height, 0);
                imgBG2.rectTransform.DOLocalMoveY(0, 0.5f);
            }

            // The wait outlasts the 0.5-second tweens, after which the outgoing model's y returns
            // to -1350 so a later switch starts from the resting position.
            await Delay(1f);
            roleList[curRoleIndex].localPosition = new Vector3(roleList[curRoleIndex].localPosition.x, -1350, 0);
        }

        /// <summary>
        /// 触发加钱条件
        /// </summary>
        private void AddMoney()
        {
            // Bound to the cheat button in OnPageAwake; adds the fixed decimal-string amount
            // through PlayerDataManager.
            PlayerDataManager.Instance.AddMoney("9999999999999999999999999999999999999999999999");
        }
    }
}
