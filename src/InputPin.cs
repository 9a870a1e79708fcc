/// <summary>
/// Holds one device command's latest reading. A device or the on-screen joystick writes Value, and
/// axis and event sources read it.
/// </summary>
public class InputPin
{
    private InputDevice device;
    private string command;
    private float value;
    
    public InputPin(InputDevice device, string deviceCommand)
    {
        command = deviceCommand;
        this.device = device;
    }
    
    public InputDevice Device
    {
        get { return device; }
    }
    
    public string Command
    {
        get { return command; }
    }
	
    public float Value
    {
        get { return value; }
        set { this.value = value; }
    }
}
