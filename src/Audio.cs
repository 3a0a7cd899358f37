using UnityEngine;

/// <summary>
/// Plays the scene's sound sources. Made on first use.
/// </summary>
public class Audio
{
    private static Audio instance;

    public static Audio Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Audio();
            }

            return instance;
        }
    }

    public void PlaySound(AudioSource sound)
    {
        sound.Play();
    }
}
