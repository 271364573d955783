// Stand-in for the Unity engine: keys pressed through Engine.Press are down for one frame.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }
    }
}
