/*
 * Static wrappers over Unity input: a copy of the current touches, only the touches that began
 * this frame, and a check whether any listed key is in a requested state.
 */
using System.Collections.Generic;
using UnityEngine;

public static class InputHelper
{
  public static List<Touch> GetTouches()
    {
        return new List<Touch>(Input.touches);
    }

    public static List<Touch> GetTaps()
    {
        var touches = new List<Touch>(Input.touches);

        // Keeps only touches in the Began phase, i.e. taps that started this frame.
        touches.RemoveAll(x => x.phase != TouchPhase.Began);

        return touches;
    }

    /// <summary>
    /// Returns true at the first key that matches; returns false for an empty list. Down and Up are
    /// true only in the frame of the press or release, while Hold is true every frame the key is
    /// held.
    /// </summary>
    public static bool QueryAnyKeyState(List<KeyCode> keyCodes, KeyState keyState)
    {
        foreach (KeyCode keyCode in keyCodes)
        {
            switch (keyState)
            {
                case KeyState.Down:
                    if (Input.GetKeyDown(keyCode))
                    {
                        return true;
                    }
                    break;

                case KeyState.Up:
                    if (Input.GetKeyUp(keyCode))
                    {
                        return true;
                    }
                    break;

                case KeyState.Hold:
                    if (Input.GetKey(keyCode))
                    {
                        return true;
                    }
                    break;
            }
        }

        return false;
    }

}
