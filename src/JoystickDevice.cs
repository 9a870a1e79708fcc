/*
 * Registers under the name Joystick and has no pins.
 */
using UnityEngine;

public class JoystickDevice : InputDevice
{
    public JoystickDevice() : base("Joystick")
    {
    }

    public override void Update()
    {
    }
}
