/*
 * Maps every part of one player's Xbox pad to an input: buttons become KeyCode-based
 * GPInputButtons, and sticks, triggers and dpad axes become GPInputAxis objects found by name.
 * Each getter builds a new object on every call, and the dpad is offered both as four buttons and
 * as two axes.
 */
using System;
using UnityEngine;

/// <summary>
/// The Xbox layout: buttons are the player's joystick buttons 0 to 13, sticks, triggers and the
/// dpad's axes are named "Joystick" + player + part, for example "Joystick1RightX".
/// </summary>
[Serializable]
public class GPInputXboxGamePad : GPInputGamePad
{
    /// <summary>
    /// The player number is handed to the base class; button and axis read it back on every call.
    /// </summary>
    public GPInputXboxGamePad(int player) : base(player) {
    }

    /// <summary>
    /// For player 2 and number 3 this gives Joystick1Button0 plus 20 plus 3; a player below 1 would
    /// land before Joystick1Button0.
    /// </summary>
    GPInputButton button(int number) {
        // Each player has 20 joystick KeyCodes, starting with player 1 at Joystick1Button0.
        return new GPInputButton(KeyCode.Joystick1Button0 + (player - 1) * 20 + number);
    }

    /// <summary>
    /// Player 2 and "LeftX" give the axis name Joystick2LeftX.
    /// </summary>
    GPInputAxis axis(string part) {
        return new GPInputAxis("Joystick" + player + part);
    }

    public override GPInputJoystick getLeftAnalog() { return new GPInputJoystick(axis("LeftX"), axis("LeftY")); }
    public override GPInputJoystick getRightAnalog() { return new GPInputJoystick(axis("RightX"), axis("RightY")); }
    public override GPInputAxis getRightTrigger() { return axis("RightTrigger"); }
    public override GPInputAxis getLeftTrigger() { return axis("LeftTrigger"); }
    public override GPInputButton getAButton() { return button(0); }
    public override GPInputButton getBButton() { return button(1); }
    public override GPInputButton getXButton() { return button(2); }
    public override GPInputButton getYButton() { return button(3); }
    public override GPInputButton getLbButton() { return button(4); }
    public override GPInputButton getRbButton() { return button(5); }
    public override GPInputButton getLeftMenuButton() { return button(6); }
    public override GPInputButton getRightMenuButton() { return button(7); }
    /// <summary>
    /// Pressing a stick in is button 8 for the left and 9 for the right.
    /// </summary>
    public override GPInputButton getLeftAnalogButton() { return button(8); }
    public override GPInputButton getRightAnalogButton() { return button(9); }
    public override GPInputButton getDpadUpButton() { return button(10); }
    public override GPInputButton getDpadDownButton() { return button(11); }
    public override GPInputButton getDpadLeftButton() { return button(12); }
    public override GPInputButton getDpadRightButton() { return button(13); }
    /// <summary>
    /// These are the dpad as axes; the same dpad is also buttons 10 to 13 above.
    /// </summary>
    public override GPInputAxis getDpadHorizontalButton() { return axis("DpadX"); }
    public override GPInputAxis getDpadVerticalButton() { return axis("DpadY"); }
}
