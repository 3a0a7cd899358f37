/*
 * Plays the gong sound through the shared audio player and shakes the first ShakeEffect on this
 * object or its children.
 */
using UnityEngine;

public class Gong : MonoBehaviour
{
  [SerializeField]
  private AudioSource gongSound;

  public void RingBell()
  {
    Audio.Instance.PlaySound(gongSound);

    GetComponentInChildren<ShakeEffect>().Shake();
  }
}
