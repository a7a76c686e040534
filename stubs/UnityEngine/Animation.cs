// Stand-in for Unity's UnityEngine.Animation: remembers the clip played. Clips have no frames here, so an
// animation is over as soon as it starts (isPlaying stays false).
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        internal string lastPlayed { get; private set; }

        public bool isPlaying => false;

        public bool Play()
        {
            return Play("");
        }

        public bool Play(string animation)
        {
            lastPlayed = animation;
            return true;
        }
    }
}
