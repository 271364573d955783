// Stand-in for the Unity engine: a UI scrollbar, from 0 to 1.
namespace UnityEngine.UI
{
    public class Scrollbar : MonoBehaviour
    {
        float position;

        public float value
        {
            get { return position; }
            set { position = System.Math.Clamp(value, 0f, 1f); }
        }
    }
}
