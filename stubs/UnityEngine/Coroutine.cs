// Stand-in for Unity's coroutine machinery: Coroutine, YieldInstruction and WaitForSeconds (simulated time).
// A routine may yield null (next frame), WaitForSeconds, another IEnumerator (runs nested) or a Coroutine (waits
// for it to finish).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        float m_ResumeTime;
        Coroutine m_WaitingFor;
        int m_LastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        // Called once a frame by the loop.
        internal void Tick()
        {
            if (m_Done || m_LastFrame == Time.frameCount)
            {
                return;
            }
            if (m_Owner.m_Destroyed || !m_Owner.gameObject.activeInHierarchy)
            {
                m_Done = true;
                return;
            }
            if (m_WaitingFor != null && !m_WaitingFor.m_Done)
            {
                return;
            }
            if (Time.time + 1e-4f < m_ResumeTime)
            {
                return;
            }
            Step();
        }

        internal void Step()
        {
            m_LastFrame = Time.frameCount;
            m_WaitingFor = null;
            m_ResumeTime = 0f;
            while (m_Stack.Count > 0 && !m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_Done = true;
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                if (current is Coroutine other)
                {
                    if (other.m_Done)
                    {
                        continue;
                    }
                    m_WaitingFor = other;
                }
                else if (current is WaitForSeconds wait)
                {
                    m_ResumeTime = Time.time + wait.m_Seconds;
                }
                return;
            }
            m_Done = true;
        }
    }
}
