// Stand-in for Unity's UnityEngine.U2D.SpriteAtlas: hands out a blank sprite for any name (the same one each
// time); spriteCount is the number of sprites it has handed out.
using System.Collections.Generic;

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        readonly Dictionary<string, Sprite> m_Sprites = new Dictionary<string, Sprite>();

        public int spriteCount => m_Sprites.Count;

        public Sprite GetSprite(string name)
        {
            if (name == null)
            {
                return null;
            }
            if (!m_Sprites.TryGetValue(name, out Sprite sprite))
            {
                sprite = new Sprite { name = name };
                m_Sprites[name] = sprite;
            }
            return sprite;
        }
    }
}
