/*
 * Loads three sprite atlases (icon, UI and background) through Peach and hands out sprites from
 * them by category. Init starts the load without waiting for it. GetSprite returns null until all
 * three loads have finished. After that it picks the atlas that matches the requested Type.
 */
using PFramework;
using PFramework.Page;
using Singleton;
using UnityEngine;
using UnityEngine.U2D;

namespace Velrafen
{
    /// <summary>
    /// 加载显示中使用精灵图集
    /// </summary>
    public class AtlasManager : CSharpSingleton<AtlasManager>
    {
        const string iconPath = "Main/Atlas/IconAtlas";
        const string uiPath = "Main/Atlas/UIAtlas";
        const string rolePath = "Main/Atlas/Atlas";
        const string bgPath = "Main/Atlas/BGAtlas";

        SpriteAtlas _atlasRole = null;
        SpriteAtlas _atlasIcon = null;
        SpriteAtlas _atlasUI = null;
        SpriteAtlas _atlasBG = null;
        bool isComplete = false;

        public void Init()
        {
            LoadAtlas();
        }

        public async void LoadAtlas()
        {
            _atlasUI = new SpriteAtlas();
            _atlasIcon = new SpriteAtlas();
            _atlasBG = new SpriteAtlas();
            // The loads run one after another, and isComplete is set only once the last one
            // returns. If a load is still pending or never returns, GetSprite keeps giving null.
            _atlasIcon = await Peach.LoadAsync<SpriteAtlas>(iconPath);
            _atlasUI = await Peach.LoadAsync<SpriteAtlas>(uiPath);
            _atlasBG = await Peach.LoadAsync<SpriteAtlas>(bgPath);
            isComplete = true;
        }

        public Sprite GetSprite(Type type, string name)
        {      
            if (!isComplete) { return null; }

            switch (type)
            {
                case Type.BG:
                    return _atlasBG.GetSprite(name);
                case Type.Head:
                    return _atlasIcon.GetSprite(name);
                case Type.UI:
                    return _atlasUI.GetSprite(name);
            }

            return null;
        }
    }
}
