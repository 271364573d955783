// Stand-in for the Unity engine: a Java object on Android; only reached there, so it does nothing here.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className)
        {
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public void Dispose()
        {
        }
    }
}
