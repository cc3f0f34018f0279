/*
 * Pairs the horizontal and vertical axes of one analog stick as a GPInputObject.
 */
using System;

[Serializable]
public class GPInputJoystick : GPInputObject
{
    public GPInputAxis xAxis;
    public GPInputAxis yAxis;

    public GPInputJoystick(GPInputAxis xAxis, GPInputAxis yAxis) {
        this.xAxis = xAxis;
        this.yAxis = yAxis;
    }
}
