// Stand-in for the Spine runtime types that src/Spine's interfaces name (Skeleton, AnimationState, AtlasPage):
// no game code outside src/Spine uses them, so they hold nothing.
namespace Spine
{
    public class Skeleton
    {
    }

    public class AnimationState
    {
    }

    public class AtlasPage
    {
    }
}
