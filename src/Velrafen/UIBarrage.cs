/*
 * Scrolling message feed. Every 2 seconds, Peach.Interval runs UpdateBarrage. It moves the item at
 * _head back to startPos, moves every item up 50 units over 1 second, fills the moved item with a
 * random name and message, and advances _head in a round robin. Start fills every item once
 * through Init.
 */
using UnityEngine;
using DG.Tweening;
using PFramework;
using PFramework.Page;
using Singleton;
using UnityEngine.U2D;
using Game.Cfg;

namespace Velrafen
{
    public class UIBarrage : PageBase
    {
        public BarrageItem[] barrageItems;

        private int _head;

        private float _timer;
        public RectTransform startPos;

        private int _tail = 6;
        private Barrage _barrage;
        private BarrageEntry _nameEntry;
        private BarrageEntry _messageEntry;
        private int _entryIndex;
        private string[] spriteNameList = new string[] {"danmutubiao","danmutubiaoh","danmutubiaozi"};

        private SpriteAtlas _atlas;
        
        private void Awake()
        {
            // _tail starts at the last index and moves forward together with _head.
            _tail = barrageItems.Length - 1;
            Peach.Interval(2,UpdateBarrage, -1);
            _barrage = Peach.GetCfg<Game.Cfg.Barrage>();
        }

        private void Start()
        {
            Init();
        }

        private void Init()
        {
            for (int i = 0; i < barrageItems.Length; i++)
            {
                _nameEntry = GetRandomEntry();
                _messageEntry = GetRandomEntry();
                // _entryIndex comes from the second GetRandomEntry call, the message entry. It
                // chooses the label (mod 10) and the sprite (mod 3); for example, index 14 gives
                // "4" and spriteNameList[2].
                barrageItems[i].UpdateItem((_entryIndex % 10).ToString() , _nameEntry.Name, _messageEntry.message , CSharpSingleton<AtlasManager>.Instance.GetSprite(Type.UI, spriteNameList[_entryIndex % 3]));
            }
        }

        private void UpdateBarrage(int count)
        {
            // The moved item is placed at the start before the movement begins, so it rises from
            // startPos along with the others. With 7 items, _head goes from 6 back to 0.
            barrageItems[_head].transform.localPosition = startPos.localPosition;
            for (int i = 0; i < barrageItems.Length; i++)
            {
                barrageItems[i].transform.DOLocalMove(barrageItems[i].transform.localPosition + Vector3.up * 50, 1);
            }
            _nameEntry = GetRandomEntry();
            _messageEntry = GetRandomEntry();
            barrageItems[_head].UpdateItem((_entryIndex % 10).ToString(), _nameEntry.Name, _messageEntry.message , CSharpSingleton<AtlasManager>.Instance.GetSprite(Type.UI, spriteNameList[_entryIndex % 3]));
            _head += 1;
            _head %= barrageItems.Length;

            _tail += 1;
            _tail %= barrageItems.Length;
        }

        private BarrageEntry GetRandomEntry()
        {
            // The integer overload of Random.Range excludes its upper bound, so the index runs
            // from 0 to count - 1.
            _entryIndex = Random.Range(0, _barrage.GetEntryCount());
            return _barrage.GetEntryByIndex(_entryIndex);
        }
      
    }
}
