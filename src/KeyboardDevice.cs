using System;
using UnityEngine;

/// <summary>
/// One pin a KeyCode name ("Keyboard.Space"), 1 while the key is held, else 0.
/// </summary>
public class KeyboardDevice : InputDevice
{
    private KeyCode[] keys = (KeyCode[])Enum.GetValues(typeof(KeyCode));

    public KeyboardDevice() : base("Keyboard")
    {
        foreach (var key in keys)
            CreatePin(key.ToString());
    }

    public override void Update()
    {
        foreach (var key in keys)
            inputPins[key.ToString()].Value = Input.GetKey(key) ? 1 : 0;
    }
}
