/*
 * Keeps exactly one of two containers visible, depending on whether the player-one XInput gamepad
 * is connected, and rechecks on wake, on enable and every frame.
 */
using UnityEngine;
using XInputDotNetPure;

public class ControllerBasedEnabler : MonoBehaviour
{
  [SerializeField]
  private GameObject enabledContainer;

  [SerializeField]
  private GameObject disabledContainer;

  private void Awake()
  {
    UpdateEnable();
  }

  private void OnEnable()
  {
    UpdateEnable();
  }

  private void Update()
  {
    UpdateEnable();
  }

  private void UpdateEnable()
  {
    bool controllerEnabled = GamePad.GetState(PlayerIndex.One).IsConnected;

    enabledContainer.SetActive(controllerEnabled);
    disabledContainer.SetActive(!controllerEnabled);
  }
}
