// Stand-in for Unity's UnityEngine.Object: base of every engine object. Compares equal to null once destroyed;
// Destroy (at the end of the frame), DestroyImmediate, Instantiate (see Instantiate.cs).
using System.Threading;

namespace UnityEngine
{
    public partial class Object
    {
        static int s_NextId;

        readonly int m_InstanceId = Interlocked.Increment(ref s_NextId);
        string m_Name;
        internal bool m_Destroyed;

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => m_Name;

        internal virtual void SetName(string value)
        {
            m_Name = value;
        }

        // Unity destroys at the end of the current frame; the object still answers until then.
        public static void Destroy(Object obj)
        {
            if (obj is null || obj.m_Destroyed)
            {
                return;
            }
            EngineLoop.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is null || obj.m_Destroyed)
            {
                return;
            }
            obj.DestroyNow();
        }

        // Scenes here never unload anything, so there is nothing to keep.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        internal virtual void DestroyNow()
        {
            m_Destroyed = true;
        }

        static bool IsNull(Object o) => o is null || o.m_Destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => !IsNull(exists);

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode() => m_InstanceId;

        public override string ToString() => name + " (" + GetType().FullName + ")";
    }
}
