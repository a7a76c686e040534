// Stand-in for TextMeshPro's TMPro.TextMeshProUGUI: the UI text component the prefabs carry.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
