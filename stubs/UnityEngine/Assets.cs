// Stand-in for Unity's asset types Sprite, Texture2D, AudioClip and TextAsset: named placeholders (nothing renders
// or plays); a TextAsset holds its text.
namespace UnityEngine
{
    public class Sprite : Object
    {
        internal Vector2 m_Size = new Vector2(100f, 100f);
    }

    public class Texture2D : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }

        public override string ToString() => text;
    }
}
