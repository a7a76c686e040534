/*
 * Opens popup pages through Peach, hands out sprites from the support atlas and fly-effect names,
 * and runs small DOTween scale animations. Init loads the atlas asynchronously and reads the Fans
 * config that OpenSupport uses. AddTrsInit must register the fly targets before GetTrs is called,
 * and SetEndPos must run before SetPivot, which reads the stored end point.
 */
using DG.Tweening;
using Game.Cfg;
using PFramework;
using PFramework.Page;
using Singleton;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

namespace Figure
{
    public class PopupManager : CSharpSingleton<PopupManager>
    {
        private const string supportPath = "Support/Atlas/Atlas";
        /// <summary>
        /// Only these three pop types have a sprite, and GetSprite(PopType) throws
        /// KeyNotFoundException for any other.
        /// </summary>
        private Dictionary<PopType, string> poptypeDic = new Dictionary<PopType, string> {
            { PopType.FanGiftBag,"fs-title"} ,
             { PopType.RedBox,"bx-title"},
              { PopType.Money,"mf-cp"},



        };


        private Dictionary<FlyType, string> flyTypeDic = new Dictionary<FlyType, string> {
            {FlyType.Red ,"hongbao" } ,
            { FlyType.Level,"tx-fs"},
             { FlyType.money,"cp-tb"},

        };

        /// <summary>
        /// Filled by AddTrsInit; GetTrs throws for a type not yet registered.
        /// </summary>
        private Dictionary<FlyType, Transform> trsPosDic = new Dictionary<FlyType, Transform>();

        /// <summary>
        /// 红包起始点
        /// </summary>
        private Vector2 EndPos = Vector2.zero;

        UnityEngine.U2D.SpriteAtlas playSpriteAtlas = new UnityEngine.U2D.SpriteAtlas();
        Fans fans;
        public void Init() {
            SetSpriteAtlas();
            fans = PFramework.Peach.GetCfg<Fans>();
        }
        private async void SetSpriteAtlas()
        {
            playSpriteAtlas = await PFramework.Peach.LoadAsync<UnityEngine.U2D.SpriteAtlas>(supportPath);
        }

        public void AddTrsInit(Transform redTrs,Transform fsTrs, Transform moneyTrs) 
        {
            trsPosDic[FlyType.Red] = redTrs;
            trsPosDic[FlyType.Level] = fsTrs;
            trsPosDic[FlyType.money] = moneyTrs;
        }

        public Transform GetTrs(FlyType type) {
            return trsPosDic[type];
        }
        public void StartFly(Vector3 pos, FlyType type)
        {
            PFramework.Peach.PublishEvent("event_fly", pos, type);
        }
        /// <summary>
        /// 打开应援
        /// </summary>
        /// <param name="type"></param>
        public void OpenSupport(PopType type)
        {
            // Fan level is the current star's level divided by gameSetting.FsLevel with integer
            // division, held between 1 and the number of Fans entries for that star. Level 45 with
            // FsLevel 10 gives 4, capped to 3 if only 3 entries exist, and level 5 gives 0, raised
            // to 1.
            int fansLevel = Singleton.CSharpSingleton<FigureManager>.Instance.GetItemDate(Velrafen.StarData.ID.Value).mLevel / Singleton.CSharpSingleton<Velrafen.PlayerDataManager>.Instance.gameSetting.FsLevel;

            fansLevel = fansLevel <= fans.EntryNum(Velrafen.StarData.ID.Value)? fansLevel:fans.EntryNum(Velrafen.StarData.ID.Value);
            if (fansLevel < 1) { fansLevel = 1; }
            FansEntry fansEntry = Peach.GetCfg<Fans>().GetFansEntry(Velrafen.StarData.ID.Value, fansLevel);
            Peach.OpenPageAsyncForget("Support/Prefab/Support", type, fansEntry);
        }

        /// <summary>
        /// 打开应援
        /// </summary>
        /// <param name="type"></param>
        public void OpenSupport(PopType type,int level)
        {
            // Uses the given level as is, without the clamp of the other overload.
            FansEntry fansEntry = Peach.GetCfg<Fans>().GetFansEntry(Velrafen.StarData.ID.Value, level);
            Peach.OpenPageAsyncForget("Support/Prefab/Support", type, fansEntry);
        }
        /// <summary>
        /// 打开晋升
        /// </summary>
        public void OpenPromotionPanel( )
        {
            Peach.OpenPageAsyncForget("Support/Prefab/PromotionPanel");
        }

        /// <summary>
        /// 打开红包
        /// </summary>
        public void OpenRed(int redNum)
        {
            Peach.OpenPageAsyncForget("Support/Prefab/RedPack", redNum);
        }

        public void OpenBalloon()
        {
            Peach.OpenPageAsyncForget("Main/Prefabs/Balloon");
        }
        public Sprite GetSprite(PopType type)
        {
            // The atlas starts as an empty instance, so a zero sprite count starts a reload. This
            // call does not wait for it and looks up the current atlas.
            if (playSpriteAtlas.spriteCount == 0)
            {
                SetSpriteAtlas();
            }
            return playSpriteAtlas.GetSprite(poptypeDic[type]);
        }


        public Sprite GetSprite(string name)
        {
            if (playSpriteAtlas.spriteCount == 0)
            {
                SetSpriteAtlas();
            }
            return playSpriteAtlas.GetSprite(name);
        }

        public void SetEndPos(RectTransform  rectTransform, Vector3 pos) {
            EndPos = WorldToLocalPoint(rectTransform, pos);
        }

        private Vector2 WorldToLocalPoint(RectTransform rectTransform, Vector3 pos)
        {
            // Projects the world point to the screen with the UI camera, then maps it into
            // rectTransform's local space.
            Camera camera = PageManager.Instance.UICamera;
            Vector2 screenPos = Vector2.zero;
            Vector3 temPos = camera.WorldToScreenPoint(pos);
            screenPos.Set(temPos.x, temPos.y);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform,
                screenPos, camera, out var localPos);
            return localPos;
        }

        /// <summary>
        /// Turns EndPos, which is centre-relative in a 720-wide reference (the height follows the
        /// screen's aspect), into a 0 to 1 pivot. Adding half the size first moves the origin to the
        /// bottom-left corner.
        /// </summary>
        public Vector2 SetPivot()
        {
           // Example: EndPos (0, 0) gives (0.5, 0.5). On a 1080x1920 screen fh is 1280, so EndPos
           // (-360, 640) gives (0, 1).
           float fw =  720f;
            float x = EndPos.x + fw / 2;
            float fh = Screen.height * 720f / Screen.width;
            float y = EndPos.y + fh / 2;
            Vector2 res = new Vector2(x / (fw), y / (fh));
            Debug.Log(Screen.width + "===" + Screen.height + "===" + res + "==" + EndPos);
            return res;
        }

        public void DoScaleAnim(GameObject go)
        {
            // Starts at 0.8, tweens to 1.1 in 0.2 seconds, then snaps to 1 when the tween ends.
            go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            go.transform.DOScale(new Vector3(1.1f,1.1f,1.1f), 0.2f).OnComplete(() =>
            {
                go.transform.localScale = Vector3.one;
            });
        }

        public void DoScaleAnimBack(GameObject go, System.Action action = null)
        {
            // The callback runs only after the 0.5 second shrink to zero completes.
            go.transform.DOScale(Vector3.zero, 0.5f).OnComplete(() =>
            {
                action?.Invoke();
            });
        }

        /// <summary>
        /// Fgitue里的方法
        /// </summary>
        /// <returns></returns>
        public bool IsClosePop() {
            // Returns true when at least one child of the Popup layer canvas is active in the
            // hierarchy.
            Transform transform = PageManager.Instance.GetCanvas(E_PageLayer.Popup).transform;
            int activeCount = 0;
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeInHierarchy)
                {
                    activeCount++;
                }
            }
            return activeCount>0;
        }



        public string GetFlyName(FlyType type)
        {
            return flyTypeDic[type];
        }

        //打开寄宿界面
        public void OpenOffline()
        {
            Peach.OpenPageAsyncForget("Offline/Prefab/Offline");
        }

        public bool IsOffline()
        {
            return OfflineDate.OfflineShow;
        }

    }
}
