// Stand-in for the Unity engine: a UI picture.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}
