/*
 * Press-and-hold purchase button. While the pointer is held, Update adds frame time to a timer and
 * calls BuyFan each time it reaches the current interval, and it shortens that interval so
 * repeated purchases speed up. Releasing or leaving the button calls FunctionOff, which resets the
 * hold state. BuyFan spends the current role's Expend through PlayerDataManager. Only when that
 * succeeds does it raise the current star's level, publish the follow-up events, add red packet
 * progress and log milestone purchase counts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using PFramework;
using Singleton;
using Figure;
using Game.Cfg;

namespace Velrafen
{
    public class BuyFanBtn : MonoBehaviour, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
    {
        private float _StartTime = 1f;
        /// <summary>
        /// Seconds between purchases while held. It starts at 1 and FunctionOff puts it back to 1.
        /// </summary>
        private float _interval = 1f;
        private bool _isButtonDown = false;
        private float _timer;

        public Animation _animation;

        public Transform btn;

        void Start()
        {
           Debug.Log(transform.localScale);
        }

        void Update()
        {
            if (_isButtonDown)
            {
                _timer += Time.deltaTime;

                // Trace of the shrink: 1 → 0.8 → 0.64 → 0.512 → 0.4096 → 0.32768. The check runs
                // before multiplying, so the last shrink happens at 0.4096 and about 0.328 seconds
                // becomes the floor.
                if (_timer >= _interval)
                {
                    // The timer is set to zero rather than reduced by the interval, so any
                    // leftover frame time is dropped.
                    _timer = 0;
                    BuyFan();
                    if (_interval >= 0.4)
                        _interval *= 0.8f;
                }
            }
            else
            {
                {
                    // When idle, "fensi" is restarted whenever nothing is playing. This also
                    // brings it back after the "dianji4" release clip ends.
                    if(!_animation.isPlaying)
                        _animation.Play("fensi");
                }
            }
        }

        /// <summary>
        /// Pressing only starts the hold. The timer is at zero, so the first purchase fires after
        /// one full interval (1 second), not on the press itself.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            _animation.Play("dianji3");
            _isButtonDown = true;
            Debug.Log("点击1");
        }

        /// <summary>
        /// Leaving the button is handled like a release, so a held purchase stops once the pointer
        /// slides off.
        /// </summary>
        public void OnPointerExit(PointerEventData eventData)
        {
            FunctionOff();
            _animation.Play("dianji4");
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            FunctionOff();
            _animation.Play("dianji4");
            Debug.Log("抬起1");
        }

        private void BuyFan()
        {
             // The cost is passed to ReduceMoney as a string, since Expend is a string. The
             // returned flag gates every step below, so nothing else happens when funds are short.
             bool isEnough = CSharpSingleton<PlayerDataManager>.Instance.ReduceMoney(CSharpSingleton<RoleInfoManager>.Instance.GetCurRoleInfo().Expend.ToString());
             if (isEnough)
             {
                 // curCount is the new level that ItemAddLevel returns for the current star.
                 int curCount = CSharpSingleton<FigureManager>.Instance.ItemAddLevel(StarData.ID.Value, 1);
                 Peach.PublishEvent("event_star_income_chagne");
                 Peach.PublishEvent("event_star_level_up");
                 Peach.PublishEvent("event_buy_fans");
                 CSharpSingleton<PlayerDataManager>.Instance.AddRedPacketProgress(CSharpSingleton<PlayerDataManager>.Instance.gameSetting.FreeMoney, CSharpSingleton<PlayerDataManager>.Instance.gameSetting.FreeMoney);
                 
                 // This fires on every FsLevel-th level. For example, with FsLevel 10 the levels
                 // 10, 20 and 30 open the fan reward.
                 if (curCount % CSharpSingleton<PlayerDataManager>.Instance.gameSetting.FsLevel == 0)
                 {
                     Peach.PublishEvent("event_open_fan_reward");
                     EventUtility.LogEvent("cus_fensilibao_click");
                 }

                 if (CSharpSingleton<FigureManager>.Instance.IsPromotionShow(StarData.ID.Value, curCount))
                 {
                     if (GuideData.Step.Value > 3 && !GuideData.PromotionGuide.Value) //没有显示过晋级界面并已过购买引导
                     {
                         Peach.PublishEvent("event_check_guide");
                     }
                 }

                 // The counter rises once per successful purchase. It is logged only at counts 1,
                 // 5, 10, 20, 50 and 100, for example as "cus_buy_fans_click_5".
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
                 }
             }
        }

        private void FunctionOn()
        {
        }
        /// <summary>
        /// Puts the hold state back to its starting values, so the next press begins again with a
        /// one-second interval.
        /// </summary>
        private void FunctionOff()
        {
            _isButtonDown = false;
            _timer = 0;
            _interval = 1;
        }
   }
}
