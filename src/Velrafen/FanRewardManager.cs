/*
 * Per-slot fan gift state for ten slots, read and written by FanReward through its slot index: an
 * unlock flag and a progress value from 0 to 100.
 */
using UnityEngine;
using Singleton;

namespace Velrafen
{
    public class FanRewardManager : CSharpSingleton<FanRewardManager>
    {
        public bool[] _roleGift = new bool[10];

        public float[] _giftProgress = new float[10];

        public void Init()
        {
            
        }

        /// <summary>
        /// index must be between 0 and 9; any other value throws IndexOutOfRangeException.
        /// </summary>
        public bool GetUnlock(int index)
        {
            return _roleGift[index];
        }
    }
}
