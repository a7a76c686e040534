// Stand-in for UniTask's UniRx.Async.PlayerLoopTiming: the point of the frame a wait resumes at. Only Update is
// named by the game; every wait here steps with the frame loop's updaters.
namespace UniRx.Async
{
    public enum PlayerLoopTiming
    {
        Update
    }
}
