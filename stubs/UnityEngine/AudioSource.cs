// Stand-in for the Unity engine: a sound; Play marks it playing at its volume, and the speaker it
// stands in for is one line on standard output.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound " + name + " at " + volume.ToString(CultureInfo.InvariantCulture));
        }
    }
}
