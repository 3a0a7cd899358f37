/*
 * Every frame, reloads the scene at build index 0 when both gamepad triggers are pressed to at
 * least 0.9 or Escape was pressed this frame.
 */
using UnityEngine;
using XInputDotNetPure;
using UnityEngine.SceneManagement;

public class LevelRestarter : MonoBehaviour
{
  private void Update()
  {
    GamePadState state = GamePad.GetState(PlayerIndex.One);
    
    if (state.Triggers.Left >= 0.9f && state.Triggers.Right >= 0.9f)
        {
            SceneManager.LoadScene(0);
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(0);
        }
  }
}
