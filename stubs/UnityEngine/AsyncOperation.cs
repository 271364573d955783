// Stand-in for the Unity engine: a scene load in progress.
namespace UnityEngine
{
    public class AsyncOperation
    {
        internal readonly string scene;

        internal AsyncOperation(string scene)
        {
            this.scene = scene;
        }

        public float progress { get; internal set; }

        public bool isDone { get; internal set; }
    }
}
