// Stand-in for the Unity engine: an object of the scene, with its components and children.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (Engine.building || was == activeInHierarchy)
            {
                return;
            }
            if (was)
            {
                Deactivate();
            }
            else
            {
                Activate();
            }
        }

        internal void Activate()
        {
            foreach (Component c in components.ToArray())
            {
                (c as MonoBehaviour)?.Enable();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    child.gameObject.Activate();
                }
            }
        }

        void Deactivate()
        {
            foreach (Component c in components.ToArray())
            {
                (c as MonoBehaviour)?.Disable();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Deactivate();
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (!Engine.building && activeInHierarchy)
            {
                (c as MonoBehaviour)?.Enable();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// A tag that no object has gives an empty array here, while Unity throws for a tag not
        /// defined in its tag list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// Only this object's components are cloned, not its children; Unity's Instantiate copies
        /// the whole hierarchy.
        /// </summary>
        internal GameObject Clone()
        {
            GameObject clone = new GameObject(name + "(Clone)") { tag = tag, active = active };
            clone.transform.localScale = transform.localScale;
            foreach (Component c in components)
            {
                clone.components.Add(c.Copy(clone));
            }
            if (!Engine.building && clone.activeInHierarchy)
            {
                clone.Activate();
            }
            return clone;
        }

        /// <summary>
        /// Destruction takes effect at once, whereas Unity's Destroy waits until the end of the
        /// current frame.
        /// </summary>
        internal void Destroy()
        {
            if (!this)
            {
                return;
            }
            if (activeInHierarchy)
            {
                Deactivate();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Destroy();
            }
            transform.parent = null;
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            Engine.objects.Remove(this);
        }
    }
}
