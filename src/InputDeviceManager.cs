/*
 * Keeps a static registry of active input devices, keyed by each device's Name. Devices are
 * created on demand from enum names when ParseInput first meets them, and pins are looked up
 * through the registry. Update refreshes every registered device, and InputManager calls it once
 * per frame before evaluating events and axes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

public static class InputDeviceManager
{
    public enum Device
    {
        [XmlEnum("Joystick")] Joystick,
        [XmlEnum("Keyboard")] Keyboard,
        [XmlEnum("Kinect")] Kinect,
        [XmlEnum("Mobile")] Mobile,
        [XmlEnum("Mouse")] Mouse,
        [XmlEnum("Multitouch")] Multitouch,
        [XmlEnum("ScreenJoystick1")] ScreenJoystick1,
        [XmlEnum("ScreenJoystick2")] ScreenJoystick2,
        [XmlEnum("Vuzix")] Vuzix
    }
    
    private static Dictionary<string, InputDevice> inputDevices;
    
    static InputDeviceManager()
    {
        inputDevices = new Dictionary<string, InputDevice>();
    }
    
    public static void LoadDevice(string name)
    {
        // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is not a
        // Device member.
        var id = (Device)Enum.Parse(typeof(Device), name);
        LoadDevice(id);
    }
    
    public static void LoadDevice(Device device)
    {
        InputDevice nativeDevice = null;

        // Joystick, Kinect, Mobile and Vuzix only log a warning and register nothing. GetDevice
        // therefore keeps returning null for them, and every later parse of that name tries again.
        switch (device)
        {
            case Device.Joystick:
                UnityEngine.Debug.LogWarning("Joystick device not implemented");
                break;
            case Device.Keyboard:
                nativeDevice = new KeyboardDevice();
                break;
            case Device.Kinect:
                UnityEngine.Debug.LogWarning("Kinect device not implemented");
                break;
            case Device.Mobile:
                UnityEngine.Debug.LogWarning("Mobile device not implemented");
                break;
            case Device.Mouse:
                nativeDevice = new MouseDevice();
                break;
            case Device.Multitouch:
                nativeDevice = new MultitouchDevice();
                break;
            case Device.ScreenJoystick1:
                nativeDevice = new ScreenJoystickDevice(1);
                break;
            case Device.ScreenJoystick2:
                nativeDevice = new ScreenJoystickDevice(2);
                break;
            case Device.Vuzix:
                UnityEngine.Debug.LogWarning("Vuzix device not implemented");
                break;
            default:
                break;
        }
        
        if (nativeDevice != null)
        {
            LoadDevice(nativeDevice);
        }
    }
    
    private static void LoadDevice(InputDevice device)
    {
        // Devices are keyed by the instance's own Name, not the enum text, and a second load under
        // the same Name replaces the earlier device.
        inputDevices[device.Name] = device;
    }
    
    public static InputDevice GetDevice(string name)
    {
        if (inputDevices.ContainsKey(name))
            return inputDevices[name];
        
        return null;
    }
    
    public static InputPin GetPin(InputDevice.InputData deviceData)
    {
        // Null data comes from a failed ParseInput. An unknown device or an unknown command also
        // returns null, which callers report as a missing pin.
        if (deviceData == null)
            return null;

        if (inputDevices.ContainsKey(deviceData.Name))
            return inputDevices[deviceData.Name].GetDevicePin(deviceData.Command);
        
        return null;
    }

    public static void Update()
    {
        foreach (var device in inputDevices.Values)
        {
            device.Update();
        }
    }
}
