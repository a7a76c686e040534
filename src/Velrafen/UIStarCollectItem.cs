/*
 * Shows exactly one of two child objects for a star. The unlocked one is shown when the item's
 * mUnclk flag is set, and the locked one otherwise.
 */
using Figure;
using Singleton;
using UnityEngine;
using UnityEngine.UI;

namespace Velrafen
{
    public class UIStarCollectItem : MonoBehaviour
    {
        public GameObject LockedGo;
        public GameObject UnlockedGo;

        public void Init(ItemDate itemDate)
        {
            if (itemDate.mUnclk)
            {
                LockedGo.SetActive(false);
                UnlockedGo.SetActive(true);
            }
            else
            {
                LockedGo.SetActive(true);
                UnlockedGo.SetActive(false);
            }
        }
    }
}
