// Stand-in for SuperScrollView's LoopGridViewItem: the component on each item a LoopGridView creates.
using UnityEngine;

namespace SuperScrollView
{
    public class LoopGridViewItem : MonoBehaviour
    {
        /// <summary>Set by the game's callback after its one-time set-up of this item.</summary>
        public bool IsInitHandlerCalled { get; set; }
    }
}
