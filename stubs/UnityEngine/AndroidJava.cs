// Stand-in for Unity's AndroidJavaObject, AndroidJavaClass and AndroidJavaProxy. There is no Java VM here: the
// objects can be made, but calling into Java throws PlatformNotSupportedException.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            // The constructor only keeps the class name and ignores args, whereas Unity's creates
            // the Java object at once.
            m_ClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            throw NoJava(methodName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            throw NoJava(methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            throw NoJava(methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            throw NoJava(fieldName);
        }

        Exception NoJava(string member)
        {
            return new PlatformNotSupportedException("No Android Java runtime: " + m_ClassName + "." + member);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }
    }
}
