// Stand-in for the Unity engine: the keys the scripts read.
namespace UnityEngine
{
    public enum KeyCode
    {
        A = 97,
        B = 98,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }
}
