/*
 * Exposes the inspector-set button sound through a static field, set in Awake.
 */
using UnityEngine;

public class BasicUISounds : MonoBehaviour
{
    [SerializeField]
    private AudioSource buttonSound;

    public static AudioSource ButtonSound;


    private void Awake()
    {
        ButtonSound = buttonSound;
    }
}
