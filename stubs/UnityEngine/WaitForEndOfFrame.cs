// Stand-in for the Unity engine: resumes a coroutine at the end of the current frame.
namespace UnityEngine
{
    public class WaitForEndOfFrame
    {
    }
}
