/*
 * A leaf of an event or axis condition tree. It resolves one "Device.Command" pin in Load and
 * reports true when that pin's reading matches the configured value.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class InputEventSource : IEvaluable
{

    [SerializeField]
    private string input;

    private InputDevice.InputData inputData;
    private InputPin inputPin;

    [SerializeField]
    private float value = 1;

    [XmlAttribute("input")]
    public string Input
    {
        get { return input; }
        set { input = value; }
    }
    
    [XmlAttribute("value")]
    public float Value
    {
        get { return value; }
        set { this.value = value; }
    }

    public override void Load()
    {
        // Empty input is skipped silently here, whereas the analogic axis source logs an error for
        // it.
        if (!String.IsNullOrEmpty(input))
        {
            inputData = InputDevice.ParseInput(input);
            inputPin = InputDeviceManager.GetPin(inputData);
            if (inputPin == null)
            {
                Debug.LogWarning("Null input pin. Pin not found: '" + input + "'");
            }
        }
    }
    
    public override bool Evaluate()
    {
        // Compares to the configured value, 1 by default; with no pin found in Load it is never true.
        return inputPin != null && Mathf.Approximately(inputPin.Value, value);
    }
}
