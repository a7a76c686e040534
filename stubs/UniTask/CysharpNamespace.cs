// Stand-in for UniTask v2's Cysharp.Threading.Tasks namespace: FanReward imports it but uses none of its types
// (its awaits go through PageBase.Delay, a UniRx.Async.UniTask), so this only makes the namespace exist.
namespace Cysharp.Threading.Tasks
{
    public static class CysharpNamespace
    {
    }
}
