/*
 * Feeds a virtual axis from one continuous input pin, scaled by the inherited multiplier and
 * zeroed inside a dead zone. Load resolves the "Device.Command" string to a pin once, and Update
 * reads that pin each frame.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class AnalogicAxisSource : AxisSource
{
    [SerializeField]
    private string input;
    
    [SerializeField]
    private float dead;

    private InputDevice.InputData inputData;
    private InputPin inputPin;
    
    [XmlAttribute("input")]
    public string Input
    {
        get { return input; }
        set { input = value; }
    }
    [XmlAttribute("dead")]
    public float Dead
    {
        get { return dead; }
        set { dead = value; }
    }
    
    public override void Load()
    {
        if (!String.IsNullOrEmpty(input))
        {
            inputData = InputDevice.ParseInput(input);
            inputPin = InputDeviceManager.GetPin(inputData);
            if (inputPin == null)
            {
                Debug.LogWarning("Input Pin not found: '" + input + "'");
            }
        }
        else
            Debug.LogError("There is no input defined for an Analogic Axis Source");
    }
    
    public override void Update(bool active = true)
    {
        // Without a resolved pin, value is left as it was.
        if (inputPin != null)
        {
            value = active ? inputPin.Value * Multiplier : 0;
        
            // The dead zone applies after scaling: pin 0.05 with multiplier 2 gives 0.1, and with
            // dead 0.1 that becomes 0.
            value = Mathf.Abs (value) <= dead ? 0 : value;
        }
    }
    

}
