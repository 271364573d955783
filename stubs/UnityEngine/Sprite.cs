// Stand-in for the Unity engine: a picture; here a named blank placeholder.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }
}
