// Stand-in for the XInputDotNetPure gamepad library: no device is read. A pad is disconnected until
// the host reports one with Report; SetVibration keeps the last values.
namespace XInputDotNetPure
{
    public enum PlayerIndex
    {
        One,
        Two,
        Three,
        Four,
    }

    public enum ButtonState
    {
        Released,
        Pressed,
    }

    public struct GamePadButtons
    {
        public ButtonState A { get; set; }
        public ButtonState B { get; set; }
        public ButtonState X { get; set; }
        public ButtonState Y { get; set; }
    }

    public struct GamePadTriggers
    {
        public float Left { get; set; }
        public float Right { get; set; }
    }

    public struct GamePadState
    {
        public bool IsConnected { get; set; }
        public GamePadButtons Buttons { get; set; }
        public GamePadTriggers Triggers { get; set; }
    }

    public static class GamePad
    {
        private static readonly GamePadState[] states = new GamePadState[4];

        public static (float left, float right) Vibration { get; private set; }

        /// <summary>
        /// The host's side: what the pad of that player shows from now on.
        /// </summary>
        public static void Report(PlayerIndex playerIndex, GamePadState state)
        {
            states[(int)playerIndex] = state;
        }

        public static GamePadState GetState(PlayerIndex playerIndex) => states[(int)playerIndex];

        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            Vibration = (leftMotor, rightMotor);
        }
    }
}
