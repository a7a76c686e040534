// Stand-in for Unity's UnityEngine.Canvas: marks the root of a UI layer. Nothing renders.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}
