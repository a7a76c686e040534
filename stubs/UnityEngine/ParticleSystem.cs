// Stand-in for Unity's UnityEngine.ParticleSystem: Play counts the plays. Nothing renders.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        internal int playCount { get; private set; }

        public void Play()
        {
            playCount++;
        }
    }
}
