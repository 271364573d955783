// Stand-in for the Unity engine: a sound; Play marks it playing at its volume.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
