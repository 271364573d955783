// Stand-in for the Unity engine: a UI text.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = new Color(0, 0, 0);
    }
}
