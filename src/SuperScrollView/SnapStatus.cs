/*
 * Four snap states, valued 0 to 3 by declaration order, so default(SnapStatus) is NoTargetSet.
 */
namespace SuperScrollView
{
    public enum SnapStatus
    {
        NoTargetSet,
        TargetHasSet,
        SnapMoving,
        SnapMoveFinish
    }
}
