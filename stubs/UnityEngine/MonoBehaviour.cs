// Stand-in for Unity's UnityEngine.MonoBehaviour: a script component. The frame loop sends it the messages it
// declares (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationPause) and runs its
// coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Runs the routine at once up to its first yield; the rest runs on the frame loop. Stops with its object.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (m_Destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            EngineLoop.s_Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in EngineLoop.s_Coroutines)
            {
                if (coroutine.m_Owner == this)
                {
                    coroutine.m_Done = true;
                }
            }
        }
    }
}
