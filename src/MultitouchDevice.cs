using UnityEngine;

/// <summary>
/// Pin Count (touches on the screen) and Touch0.X, Touch0.Y ... Touch4.Y (positions in pixels
/// in touch order; 0 for a touch that is not there).
/// </summary>
public class MultitouchDevice : InputDevice
{
    private const int MaxTouches = 5;

    public MultitouchDevice() : base("Multitouch")
    {
        CreatePin("Count");
        for (int i = 0; i < MaxTouches; i++)
        {
            CreatePin("Touch" + i + ".X");
            CreatePin("Touch" + i + ".Y");
        }
    }

    public override void Update()
    {
        inputPins["Count"].Value = Input.touchCount;
        for (int i = 0; i < MaxTouches; i++)
        {
            var position = i < Input.touchCount ? Input.GetTouch(i).position : Vector2.zero;
            inputPins["Touch" + i + ".X"].Value = position.x;
            inputPins["Touch" + i + ".Y"].Value = position.y;
        }
    }
}
