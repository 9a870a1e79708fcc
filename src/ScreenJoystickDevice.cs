/// <summary>
/// Pins Pressed, X and Y, written by ScreenJoystickUI; Update reads nothing.
/// </summary>
public class ScreenJoystickDevice : InputDevice
{
    public ScreenJoystickDevice(int number) : base("ScreenJoystick" + number)
    {
        CreatePin("Pressed");
        CreatePin("X");
        CreatePin("Y");
    }

    public override void Update()
    {
    }
}
