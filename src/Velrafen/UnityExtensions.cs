/*
 * DelayShow hides a button and schedules it to reappear through Peach.Delay. The delay is the
 * CloseShow value from the player data's game settings.
 */
using PFramework;
using Singleton;
using Velrafen.Server;
using UnityEngine.UI;

namespace Velrafen
{
    public static class UnityExtensions
    {
        /// <summary>
        /// 延迟显示
        /// </summary>
        /// <param name="button"></param>
        public static void DelayShow(this Button button)
        {
            int second = PlayerDataManager.Instance.gameSetting.CloseShow;
            button.gameObject.SetActive(false);
            Peach.Delay(second, () => button.gameObject.SetActive(true));
        }
    }
}
