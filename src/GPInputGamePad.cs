/*
 * Abstract gamepad description: each subclass supplies a GPInputJoystick, GPInputAxis or
 * GPInputButton for every physical control, and callers reach controls through these getters. The
 * only state kept here is the player number given at construction.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public abstract class GPInputGamePad : GPInputObject
{
    /// <summary>
    /// Player index taken from the constructor; it is public and can be reassigned later.
    /// </summary>
    public int player;
    abstract public GPInputJoystick getLeftAnalog();
    abstract public GPInputJoystick getRightAnalog();

    abstract public GPInputAxis getRightTrigger();
    abstract public GPInputAxis getLeftTrigger();
    abstract public GPInputButton getAButton();
    abstract public GPInputButton getBButton();
    abstract public GPInputButton getXButton();
    abstract public GPInputButton getYButton();
    abstract public GPInputButton getRbButton();
    abstract public GPInputButton getLbButton();
    abstract public GPInputButton getRightMenuButton();
    abstract public GPInputButton getLeftMenuButton();
    abstract public GPInputButton getLeftAnalogButton();
    abstract public GPInputButton getRightAnalogButton();
    abstract public GPInputButton getDpadUpButton();
    abstract public GPInputButton getDpadDownButton();
    abstract public GPInputButton getDpadRightButton();
    abstract public GPInputButton getDpadLeftButton();
    /// <summary>
    /// The d-pad is exposed both as four buttons and as two axes, so subclasses provide both views.
    /// </summary>
    abstract public GPInputAxis getDpadHorizontalButton();
    abstract public GPInputAxis getDpadVerticalButton();
    
    /// <summary>
    /// Derived classes must pass a player number, as no parameterless constructor exists.
    /// </summary>
    public GPInputGamePad(int player) {
        this.player = player;
    }
}
