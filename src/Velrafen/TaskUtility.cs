/*
 * Turns on double earnings for the player. If it is already on, a toast is shown. Otherwise a
 * stored free use is spent, or else an ad must finish. On success "event_double_on" is published,
 * which TaskSystem counts as UseDoubleAward progress.
 */
using PFramework;
using Velrafen.Ads;
using Singleton;
using Figure;

namespace Velrafen
{
    public static class TaskUtility
    {
        public static async void OpenDoubleAward()
        {
            var isDoubleOn = PlayerDataManager.Instance.isDoubleOn;
            if (isDoubleOn)
            {
                UIToastPopup.Show("双倍收益功能已经开启~");
                return;
            }
            
            // A stored free use is consumed before any ad is asked for.
            if (StarData.FreeDouble.Value)
            {
                StarData.FreeDouble.Value = false;
                Peach.PublishEvent("event_double_on");
            }
            else
            {
                if (await AdsManager.Instance.ShowAd("ad_common") == false)
                {
                    return;
                }

                Peach.PublishEvent("event_double_on");
            }
        }
    }
}
