// Stand-in for the Unity engine: the base of every engine object.
namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal bool destroyed;

        // As in Unity, a missing or destroyed object tests false.
        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null) && !exists.destroyed;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = (original as GameObject).Clone();
            clone.transform.position = position;
            return clone as T;
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject g)
            {
                g.Destroy();
            }
            else if (obj is Component c && c)
            {
                (c as MonoBehaviour)?.Disable();
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }
    }
}
