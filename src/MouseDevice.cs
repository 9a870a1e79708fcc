using UnityEngine;

/// <summary>
/// Pins X and Y (screen position in pixels) and Button0 to Button2 (1 while held).
/// </summary>
public class MouseDevice : InputDevice
{
    private const int Buttons = 3;

    public MouseDevice() : base("Mouse")
    {
        CreatePin("X");
        CreatePin("Y");
        for (int i = 0; i < Buttons; i++)
            CreatePin("Button" + i);
    }

    public override void Update()
    {
        inputPins["X"].Value = Input.mousePosition.x;
        inputPins["Y"].Value = Input.mousePosition.y;
        for (int i = 0; i < Buttons; i++)
            inputPins["Button" + i].Value = Input.GetMouseButton(i) ? 1 : 0;
    }
}
