// Stand-in for Unity's UnityEngine.Networking namespace. ObtaBex/Utility.cs names the namespace but calls nothing
// in it; the game's HTTP goes through HttpClient. This type only makes the namespace exist.
namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
    }
}
