/*
 * Detects press and release edges of four gamepad buttons for player one. Each Update first copies
 * the current table into the previous-frame table, then samples the pad, and the static queries
 * compare the two tables. Without a connected pad, button A follows the left mouse button instead.
 */
using UnityEngine;
using XInputDotNetPure;
using System.Collections.Generic;

public class GamePadHelper : MonoBehaviour
{
    public enum Button
    {
        A,
        X,
        Y,
        B,
    }

    /// <summary>
    /// Static, so every instance and caller shares these tables.
    /// </summary>
    private static Dictionary<Button, bool> isPressed = new Dictionary<Button, bool>();
    private static Dictionary<Button, bool> wasPressed = new Dictionary<Button, bool>();

    public static bool GetButtonDown (Button button)
    {
        // A button counts only once it is in both tables, which takes two Update calls; until then
        // both queries return false.
        if (!isPressed.ContainsKey(button) || !wasPressed.ContainsKey(button))
        {
            return false;
        }

        return isPressed[button] && !wasPressed[button];
    }

    public static bool GetButtonUp (Button button)
    {
        if (!isPressed.ContainsKey(button) || !wasPressed.ContainsKey(button))
        {
            return false;
        }

        return !isPressed[button] && wasPressed[button];
    }

    private void Update ()
    {
        // Copying before sampling makes wasPressed the previous frame's values; for example, a
        // button held through frames 1 and 2 reads true in both tables on frame 2, so no new down
        // edge.
        wasPressed = new Dictionary<Button, bool>(isPressed);

        GamePadState state = GamePad.GetState(PlayerIndex.One);

        if (state.IsConnected)
        {
            UpdateIsPressed(Button.A, state.Buttons.A == ButtonState.Pressed);
            UpdateIsPressed(Button.X, state.Buttons.X == ButtonState.Pressed);
            UpdateIsPressed(Button.Y, state.Buttons.Y == ButtonState.Pressed);
            UpdateIsPressed(Button.B, state.Buttons.B == ButtonState.Pressed);
        }
        else
        {
            // GetMouseButtonDown is true only on the click frame, so A reads pressed for one
            // frame; X, Y and B keep their last sampled values while disconnected.
            UpdateIsPressed(Button.A, Input.GetMouseButtonDown(0));
        }
    }

    private void UpdateIsPressed(Button button, bool pressed)
    {
        if (!isPressed.ContainsKey(button))
        {
            isPressed.Add(button, pressed);
        }
        else
        {
            isPressed[button] = pressed;
        }
    }
}
