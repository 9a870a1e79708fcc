/*
 * Base for input devices. Each device keeps named pins keyed by command, which subclasses create
 * through CreatePin, and refreshes them in Update, driven by InputDeviceManager.Update. ParseInput
 * splits a "Device.Command" string into an InputData pair and makes sure the device is registered
 * first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class InputDevice
{
	protected string name;
    protected Dictionary<String, InputPin> inputPins = new Dictionary<String, InputPin>();

    public InputDevice(string name)
    {
        this.name = name;
    }
    
    public string Name
    {
        get { return name; }
    }

    public abstract void Update();

    public virtual InputPin GetDevicePin(string deviceCommand)
    {
        if (inputPins.ContainsKey(deviceCommand))
            return inputPins[deviceCommand];
        
        return null;
    }
    
    protected void CreatePin(string deviceCommand)
    {
        // Assigning through the indexer replaces any pin already stored under that command, and
        // sources that fetched the earlier pin keep reading it.
        inputPins[deviceCommand] = new InputPin(this, deviceCommand);
	}
    
	public static InputData ParseInput(string input)
	{
		// Split with count 2 cuts only at the first dot: "Mouse.Axis.X" gives device "Mouse" and
		// command "Axis.X". Input with no dot is rejected with a warning.
		var args = input.Split(".".ToCharArray(), 2);
		if (args.Length != 2)
		{
			Debug.LogWarning("'"+input+"' with incorrect format");
			return null;
		}
        
        var name = args[0];
        var command = args[1];

        if (InputDeviceManager.GetDevice(name) == null)
        {
            InputDeviceManager.LoadDevice(name);
        }
        
        return new InputData(name,command);
	}
    
    public class InputData
    {
        private string name;
        private string command;
        
        public InputData(string name, string command)
        {
            this.name = name;
            this.command = command;
        }
        
        public string Name
        {
            get { return name; }
        }
        
        public string Command
        {
            get { return command; }
        }
    }
}
