// Stand-in for the Unity engine: a component that can take part in the player loop.
namespace UnityEngine
{
    public class Behaviour : Component
    {
    }
}
