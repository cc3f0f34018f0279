using System;

/// <summary>
/// The serializable base of the gamepad types.
/// </summary>
[Serializable]
public abstract class GPInputObject
{
}
