// Stand-in for DOTween's DG.Tweening.Plugins.Core.PathCore namespace: UICashRule imports it but uses none of its
// types, so this only makes the namespace exist.
namespace DG.Tweening.Plugins.Core.PathCore
{
    public static class PathCoreNamespace
    {
    }
}
