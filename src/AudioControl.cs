/*
 * ResetAudio sets Music's volume from the saved "music" preference, which is zero when unset.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour
{
    public AudioSource Music;

    public void ResetAudio()
    {
        Music.volume = PlayerPrefs.GetFloat("music");
    }
}
