/*
 * Wraps InControl input devices in XInput-style gamepad structs so the rest of the game can read
 * sticks and buttons by player slot. Initialize must run before GetState, because GetState indexes
 * the static GamePadStates array that Initialize creates. Initialize makes four slots and gives
 * slot i the i-th entry of InputManager.Devices when one exists. A slot without a device reads 0
 * on the stick and Released on every button. GetState returns a copy of the struct, but each
 * property reads the live device when it is read, so a copy still reports current input.
 */
using UnityEngine;
using InControl;

namespace FakeXInput
{
    public struct GamePadVector
    {
        public InputDevice device;
        public float X
        {
            get
            {
                // A missing device reads as a centred stick rather than throwing.
                return device == null ? 0f : device.LeftStickX.Value;
            }
        }

        public float Y
        {
            get
            {
                return device == null ? 0f : device.LeftStickY.Value;
            }
        }
    }

    public struct ButtonStates
    {
        public InputDevice device;

        /// <summary>
        /// Face buttons A, B, X and Y map to InControl's Action1 to Action4, and Start maps to
        /// Command.
        /// </summary>
        public ButtonState A { get { return ((device != null && device.Action1.IsPressed) ? ButtonState.Pressed : ButtonState.Released); } }
        public ButtonState B { get { return ((device != null && device.Action2.IsPressed) ? ButtonState.Pressed : ButtonState.Released); } }
        public ButtonState X { get { return ((device != null && device.Action3.IsPressed) ? ButtonState.Pressed : ButtonState.Released); } }
        public ButtonState Y { get { return ((device != null && device.Action4.IsPressed) ? ButtonState.Pressed : ButtonState.Released); } }
        public ButtonState Start { get { return ((device != null && device.Command.IsPressed) ? ButtonState.Pressed : ButtonState.Released); } }
    }

    public struct GamePadState
    {
        public PlayerIndex Index;
        public InputDevice device;

        public struct TSticks
        {
            public GamePadVector Left;
        }
        /// <summary>
        /// The nested stick and button structs are value types with their own device field, so each
        /// one is set here. Assigning only this struct's device would leave them reading null and
        /// reporting idle input.
        /// </summary>
        public void SetDevice(InputDevice dev)
        {
            device = dev;

            ThumbSticks.Left.device = dev;
            Buttons.device = dev;
        }

        public TSticks ThumbSticks;
        public ButtonStates Buttons;

        public bool IsConnected {get {return device.IsAttached; }}
    }
    public class GamePad
    {
        public static GamePadState[] GamePadStates;

        public static GamePadState GetState(PlayerIndex index)
        {
            return GamePadStates[(int)index];
        }

        public static void Initialize()
        {
            GamePadStates = new GamePadState[4];

            for(int i = 0; i<4; i++)
            {
                if (i < InputManager.Devices.Count)
                {
                    // SetDevice runs on the array element itself, not on a copy, so the assignment
                    // stays in GamePadStates. With two devices attached, slots 0 and 1 get devices
                    // and slots 2 and 3 stay empty.
                    GamePadStates[i].SetDevice(InputManager.Devices[i]);
                }
                GamePadStates[i].Index = (PlayerIndex)i;
            }
        }
    }
}
