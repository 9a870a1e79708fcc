/*
 * Drives an InputManager through keys, touches, mouse and an on-screen joystick, and checks the
 * events and axes it reports. Configurations come from the built-in resources or from the Keys
 * XML. Each test sets the fake Input state, then runs Engine.Frame so the manager updates before
 * the checks. The joystick is built under a UIRoot with an orthographic camera, and drags are
 * given relative to the world origin's screen point.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;
using Xunit;

public class InputTests : EngineTest
{
    /// <summary>
    /// The and, or and seq events combine A and B, and pinch needs two touches. Axis x is D minus
    /// A, with Mouse.X times 0.5 once it is past a 0.3 dead zone, and it only counts while
    /// LeftShift reads 0.
    /// </summary>
    private const string Keys = "<inputconfig><events>"
        + "<event name='and'><operator_and><event_source input='Keyboard.A'/><event_source input='Keyboard.B'/></operator_and></event>"
        + "<event name='or'><operator_or><event_source input='Keyboard.A'/><event_source input='Keyboard.B'/></operator_or></event>"
        + "<event name='seq'><operator_seq><event_source input='Keyboard.A'/><event_source input='Keyboard.B'/></operator_seq></event>"
        + "<event name='pinch'><event_source input='Multitouch.Count' value='2'/></event>"
        + "</events><axes>"
        + "<axis name='x' sensitivity='3' gravity='6' snap='true'><event_source input='Keyboard.LeftShift' value='0'/>"
        + "<digital_source positive='Keyboard.D' negative='Keyboard.A'/><analogic_source input='Mouse.X' multiplier='0.5' dead='0.3'/></axis>"
        + "</axes></inputconfig>";

    private static InputManager Manager()
    {
        return new GameObject("Input").AddComponent<InputManager>();
    }

    private static void Frame(params KeyCode[] held)
    {
        // All four keys are set on every call, so a key that is not passed is released rather than
        // left held from the previous frame.
        foreach (KeyCode key in new[] { KeyCode.A, KeyCode.B, KeyCode.D, KeyCode.LeftShift })
            Input.SetKey(key, Array.IndexOf(held, key) >= 0);
        Engine.Frame();
    }

    private static ScreenJoystickUI Joystick()
    {
        var root = new GameObject("UI");
        // The root stays inactive until background and draggable are assigned, so the components
        // first wake with them in place; the frame after activation runs their Start.
        root.SetActive(false);
        root.AddComponent<UIRoot>();
        root.AddComponent<Camera>().isOrthoGraphic = true;
        var ui = new GameObject("Joystick");
        ui.transform.parent = root.transform;
        var joystick = ui.AddComponent<ScreenJoystickUI>();
        joystick.background = Widget(ui, 200);
        joystick.draggable = Widget(ui, 50);
        root.SetActive(true);
        Engine.Frame();
        return joystick;
    }

    private static UIWidget Widget(GameObject parent, float size)
    {
        var go = new GameObject("Widget");
        go.transform.parent = parent.transform;
        go.transform.localScale = new Vector3(size, size, 1);
        return go.AddComponent<UISprite>();
    }

    private static void Drag(ScreenJoystickUI joystick, float x, float y)
    {
        // The drag position is an offset in screen pixels from where the world origin lands on
        // screen.
        var pressed = UICamera.currentCamera.WorldToScreenPoint(Vector3.zero);
        UICamera.Drag(joystick.background.gameObject, new Vector2(pressed.x + x, pressed.y + y));
    }

    [Fact]
    public void DefaultConfigTurnsKeysIntoEventsAndAxes()
    {
        var input = Manager();
        input.LoadFromResources();
        Input.SetKey(KeyCode.Space, true);
        Input.SetKey(KeyCode.LeftArrow, true);
        Engine.Frame();
        Assert.True(input.CheckEvent("Fire"));
        Assert.Equal(-1f, input.GetAxisRaw("Horizontal"));
        Input.SetKey(KeyCode.Space, false);
        Engine.Frame();
        Assert.False(input.CheckEvent("Fire"));
    }

    [Fact]
    public void DraggedJoystickMovesTheDefaultAxesAndReleaseStopsThem()
    {
        var input = Manager();
        input.LoadFromResources();
        Screen.SetResolution(1280, 720, false);
        var joystick = Joystick();
        UICamera.Press(joystick.background.gameObject, true);
        Drag(joystick, 30, -45);
        Engine.Frame();
        // At 1280 pixels wide, 30 and -45 pixels give 0.4 and -0.6, so full deflection here is 75
        // pixels.
        Assert.Equal(0.4f, input.GetAxisRaw("Horizontal"), 4);
        Assert.Equal(-0.6f, input.GetAxisRaw("Vertical"), 4);
        UICamera.Press(joystick.background.gameObject, false);
        Engine.Frame();
        Assert.Equal(0f, input.GetAxisRaw("Horizontal"));
        Assert.Equal(0f, input.GetAxisRaw("Vertical"));
    }

    [Fact]
    public void JoystickScalesScreenPixelsClampsToItsRadiusAndFollowsOnlyItsTouch()
    {
        Manager().LoadFromResources();
        // At twice the resolution, the same deflection takes twice the pixels. 600 clamps to 1,
        // with the knob stopped at 75 local units, and 60, -90 give 0.4, -0.6.
        Screen.SetResolution(2560, 1440, false);
        var joystick = Joystick();
        var device = InputDeviceManager.GetDevice("ScreenJoystick1");
        UICamera.Press(joystick.background.gameObject, true);
        Assert.Equal(1f, device.GetDevicePin("Pressed").Value);
        Drag(joystick, 600, 0);
        Assert.Equal(1f, device.GetDevicePin("X").Value, 4);
        Assert.Equal(new Vector3(75, 0, 0), joystick.draggable.transform.localPosition);
        Drag(joystick, 60, -90);
        Assert.Equal(0.4f, device.GetDevicePin("X").Value, 4);
        Assert.Equal(-0.6f, device.GetDevicePin("Y").Value, 4);
        // A drag from another touch id leaves the values where the pressing touch put them.
        UICamera.currentTouchID = 3;
        Drag(joystick, 0, 0);
        Assert.Equal(0.4f, device.GetDevicePin("X").Value, 4);
        UICamera.Press(joystick.background.gameObject, false);
        Assert.Equal(0f, device.GetDevicePin("Pressed").Value);
    }

    [Fact]
    public void LoadsFromEveryRouteAndSavesWhatLoadsBack()
    {
        var file = Path.GetTempFileName();
        var loaded = 0;
        var input = Manager();
        input.OnLoaded += () => loaded++;
        // Bytes, a stream and an XmlDocument are loaded, then the missing resource, the file URL
        // and the http save are tried without throwing; OnLoaded has fired three times by the
        // check.
        input.Load(Encoding.UTF8.GetBytes(Keys));
        input.Save(file);
        input.Load(new MemoryStream(File.ReadAllBytes(file)));
        var doc = new XmlDocument();
        doc.Load(file);
        input.Load(doc);
        input.LoadFromResources("xml/none");
        input.Load("file://" + file);
        input.Save("http://localhost/input.xml");
        Assert.Equal(3, loaded);
        var copy = Manager();
        // A fresh manager loads the saved file by path, so the events and the axis survived the
        // save: A with B fires and, and x reads -1.
        copy.Load(file);
        Frame(KeyCode.A, KeyCode.B);
        Assert.True(copy.CheckEvent("and"));
        Assert.Equal(-1f, copy.GetAxisRaw("x"));
        File.Delete(file);
    }

    [Fact]
    public void OperatorsAndSourcesCombineKeysAndTouches()
    {
        var input = Manager();
        input.Load(Encoding.UTF8.GetBytes(Keys));
        Func<string> state = () => string.Join(",", input.CheckEvent("and"), input.CheckEvent("or"), input.CheckEvent("seq"));
        // B alone fires only or, and A with B adds and. B again after that frame completes seq,
        // and releasing everything clears all three.
        Frame(KeyCode.B);
        Assert.Equal("False,True,False", state());
        Frame(KeyCode.A, KeyCode.B);
        Assert.Equal("True,True,False", state());
        Frame(KeyCode.B);
        Assert.Equal("False,True,True", state());
        Frame();
        Assert.Equal("False,False,False", state());
        Input.SetTouches(new Touch { fingerId = 0 }, new Touch { fingerId = 1 });
        Frame();
        Assert.True(input.CheckEvent("pinch"));
    }

    [Fact]
    public void AxisSmoothsSnapsKeepsTheLargerSourceAndObeysItsCondition()
    {
        var input = Manager();
        input.Load(Encoding.UTF8.GetBytes(Keys));
        var axis = input.GetAxis("x");
        // Value is divided by deltaTime so the checks read the step per frame, which rises by 0.1
        // each frame while D is held.
        Func<float> smooth = () => axis.Value / Time.deltaTime;
        Frame(KeyCode.D);
        Assert.Equal(0.1f, smooth(), 4);
        for (int i = 0; i < 9; i++)
            Frame(KeyCode.D);
        Assert.Equal(1f, smooth(), 4);
        // Released, it falls 0.2 per frame, twice the rise. With snap, the opposite key A restarts
        // it from 0 and gives -0.1.
        Frame();
        Assert.Equal(0.8f, smooth(), 4);
        Frame(KeyCode.A);
        Assert.Equal(-0.1f, smooth(), 4);
        // Mouse 0.5 times 0.5 is 0.25, inside the 0.3 dead zone, so x reads 0. At 3 the analog 1.5
        // beats D's 1 and is kept, and LeftShift breaks the value 0 condition.
        Input.SetMousePosition(new Vector3(0.5f, 0, 0));
        Frame();
        Assert.Equal(0f, input.GetAxisRaw("x"));
        Input.SetMousePosition(new Vector3(3, 0, 0));
        Frame(KeyCode.D);
        Assert.Equal(1.5f, input.GetAxisRaw("x"));
        Frame(KeyCode.D, KeyCode.LeftShift);
        Assert.Equal(0f, input.GetAxisRaw("x"));
    }

    [Fact]
    public void ListenersHearEachFrameUntilRemovedAndUnknownNamesOnlyWarn()
    {
        var input = Manager();
        // An event whose input has no pin comes first: it never fires and the others still update.
        input.Load(Encoding.UTF8.GetBytes(Keys.Replace("<events>", "<events><event name='ghost'><event_source input='Keyboard.Nothing'/></event>")));
        var heard = "";
        Action onOr = () => heard += "or ";
        // The log shows 0.1 on D's frame. On the B frame or is heard before the axis, which
        // gravity has brought to 0, and after removal the third frame adds nothing.
        Action<float> onAxis = v => heard += Math.Round(v / Time.deltaTime, 3) + " ";
        input.AddEventListener("or", onOr);
        input.AddAxisListener("x", onAxis);
        // Names with no event or axis are accepted without an exception and change nothing.
        input.AddEventListener("missing", onOr);
        input.RemoveAxisListener("missing", onAxis);
        Frame(KeyCode.D);
        Frame(KeyCode.B);
        input.RemoveEventListener("or", onOr);
        input.RemoveAxisListener("x", onAxis);
        Frame(KeyCode.B);
        Assert.Equal("0.1 or 0 ", heard);
        Assert.False(input.CheckEvent("ghost"));
    }
}
