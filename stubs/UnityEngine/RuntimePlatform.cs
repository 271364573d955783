// Stand-in for the Unity engine: the platforms the scripts tell apart.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        Android,
        LinuxPlayer
    }
}
