// Stand-in for Unity's Unity.Collections.LowLevel.Unsafe namespace. AdsManager names the namespace but calls
// nothing in it; this type only makes the namespace exist.
namespace Unity.Collections.LowLevel.Unsafe
{
    public static class UnsafeUtility
    {
    }
}
