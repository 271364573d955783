// Stand-in for the Unity engine: shows a sprite in the scene.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
