using System;
using UnityEngine;

/// <summary>
/// A pad button, read by its joystick KeyCode.
/// </summary>
[Serializable]
public class GPInputButton : GPInputObject
{
    public KeyCode key;

    public GPInputButton(KeyCode key) {
        this.key = key;
    }

    public bool down { get { return Input.GetKeyDown(key); } }
    public bool up { get { return Input.GetKeyUp(key); } }
    public bool held { get { return Input.GetKey(key); } }
}
