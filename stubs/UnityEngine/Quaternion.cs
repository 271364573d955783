// Stand-in for the Unity engine: a rotation; the scripts use only the identity.
namespace UnityEngine
{
    public struct Quaternion
    {
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }
}
