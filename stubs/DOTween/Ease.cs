// Stand-in for DOTween's DG.Tweening.Ease and RotateMode: the easing curves the game names (Linear, OutBack) plus
// OutQuad, the curve a tween has when none is set; and the one rotate mode it names.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        OutBack
    }

    public enum RotateMode
    {
        Fast
    }
}
