using System.Collections.Generic;
using UnityEngine;

public class Music : MonoBehaviour
{
    [SerializeField]
    private AudioSource musicSource;

    [SerializeField]
    private List<AudioClip> tracks;

    private static Music instance;

    private float fadeSeconds;

    /// <summary>
    /// Loops the track of that name. A track already playing goes on; a new one rises from silence
    /// over fadeSeconds, 0 meaning at once.
    /// </summary>
    public static void PlayMusic(string track, float fadeSeconds)
    {
        AudioClip clip = instance.tracks.Find(x => x.name == track);
        if (instance.musicSource.clip == clip && instance.musicSource.isPlaying)
        {
            return;
        }

        instance.fadeSeconds = fadeSeconds;
        instance.musicSource.clip = clip;
        instance.musicSource.loop = true;
        instance.musicSource.volume = fadeSeconds > 0 ? 0 : 1;
        instance.musicSource.Play();
    }

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (musicSource.volume < 1)
        {
            musicSource.volume = Mathf.Clamp01(musicSource.volume + Time.deltaTime / fadeSeconds);
        }
    }
}
