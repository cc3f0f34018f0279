using System;
using UnityEngine;

/// <summary>
/// A stick, trigger or dpad axis, read by its axis name, from -1 to 1.
/// </summary>
[Serializable]
public class GPInputAxis : GPInputObject
{
    public string axisName;

    public GPInputAxis(string axisName) {
        this.axisName = axisName;
    }

    public float value { get { return Input.GetAxis(axisName); } }
}
