// Stand-in for the spine-unity types that src/Spine/Unity names (SkeletonDataAsset, MeshGenerator):
// no game code outside src/Spine uses them, so they hold nothing.
namespace Spine.Unity
{
    public class SkeletonDataAsset
    {
    }

    public class MeshGenerator
    {
    }
}
