// Stand-in for the Unity engine: a Java class on Android; only reached there, so it does nothing here.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return default(T);
        }
    }
}
