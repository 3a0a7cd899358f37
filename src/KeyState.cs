/*
 * Names three states a key can be in: down, up or held.
 */
using UnityEngine;

public enum KeyState
{
    Down, Up, Hold
}
