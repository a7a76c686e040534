// Stand-in for TextMeshPro's TMPro.TMP_Text: a UI graphic holding a string (nothing renders).
// The game sets text, and alpha (the alpha part of the inherited Graphic color).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        [field: SerializeField]
        public string text { get; set; }

        public float alpha
        {
            get { return color.a; }
            set
            {
                Color c = color;
                c.a = value;
                color = c;
            }
        }
    }
}
