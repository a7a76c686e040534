// Stand-in for Unity's UnityEngine.UI.ScrollRect and Scrollbar: the content transform and the scrollbars' values.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public Scrollbar horizontalScrollbar;
        public Scrollbar verticalScrollbar;
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Value;

        public float value
        {
            get => m_Value;
            set => m_Value = Mathf.Clamp01(value);
        }
    }
}
