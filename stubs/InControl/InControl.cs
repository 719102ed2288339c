// Stand-in for the InControl input add-on: the attached devices, with the sticks and buttons
// the game reads. The host attaches pads and sets their controls (UnityEngine.Host).
using System.Collections.Generic;

namespace InControl
{
	public static class InputManager
	{
		public static readonly List<InputDevice> Devices = new List<InputDevice>();
	}

	public class InputDevice
	{
		public readonly InputControl LeftStickX = new InputControl();
		public readonly InputControl LeftStickY = new InputControl();
		public readonly InputControl Action1 = new InputControl();
		public readonly InputControl Action2 = new InputControl();
		public readonly InputControl Action3 = new InputControl();
		public readonly InputControl Action4 = new InputControl();
		public readonly InputControl Command = new InputControl();

		public bool IsAttached { get { return InputManager.Devices.Contains(this); } }
	}

	public class InputControl
	{
		public float Value { get; internal set; }

		public bool IsPressed { get { return Value != 0; } }
	}

	public abstract class BindingSource { }

	public class BindingListenOptions { }
}
