using UnityEngine;

/// <summary>
/// Follows the device used last, and gives the pointer: the main press follows mouse button 0 and
/// point the mouse position on screen.
/// </summary>
public class InputController : MonoBehaviour
{
	public enum InputType
	{
		Keyboard, Controller
	}

	public class Press
	{
		public bool onDown { get { return Input.GetMouseButtonDown(0); } }
		public bool held { get { return Input.GetMouseButton(0); } }
		public bool onUp { get { return Input.GetMouseButtonUp(0); } }
	}

	public class DisplayInput
	{
		public Press main = new Press();
		public Vector3 point { get { return Input.mousePosition; } }
	}

	public static InputController instance;
	static InputType input = InputType.Keyboard;

	public DisplayInput displayInput = new DisplayInput();
	public float deadZone = 0.3f;

	// The pad's buttons and axes, gathered once; each reads Input when asked.
	GPInputButton[] buttons;
	GPInputAxis[] axes;

	void Awake()
	{
		instance = this;
		GPInputGamePad pad = GPInputController.getInstance().getSoloGamePad();
		buttons = new GPInputButton[] {
			pad.getAButton(), pad.getBButton(), pad.getXButton(), pad.getYButton(), pad.getLbButton(), pad.getRbButton(),
			pad.getLeftMenuButton(), pad.getRightMenuButton(), pad.getLeftAnalogButton(), pad.getRightAnalogButton(),
			pad.getDpadUpButton(), pad.getDpadDownButton(), pad.getDpadLeftButton(), pad.getDpadRightButton()
		};
		axes = new GPInputAxis[] {
			pad.getLeftAnalog().xAxis, pad.getLeftAnalog().yAxis, pad.getRightAnalog().xAxis, pad.getRightAnalog().yAxis,
			pad.getDpadHorizontalButton(), pad.getDpadVerticalButton()
		};
	}

	void Update()
	{
		bool padUsed = false;
		foreach (GPInputButton b in buttons)
		{
			padUsed |= b.down;
		}
		foreach (GPInputAxis a in axes)
		{
			padUsed |= Mathf.Abs(a.value) > deadZone;
		}
		if (padUsed)
		{
			input = InputType.Controller;
		}
		else if (Input.anyKeyDown)
		{
			input = InputType.Keyboard;
		}
	}

	public static InputType getInput()
	{
		return input;
	}
}
