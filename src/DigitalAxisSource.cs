/*
 * Builds an axis value from two button-like pins, one pushing positive and one pushing negative.
 * Load resolves both "Device.Command" strings once, and Update subtracts the negative reading from
 * the positive one and applies the multiplier.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class DigitalAxisSource : AxisSource
{

    [SerializeField]
    private string positive;
    
    [SerializeField]
    private string negative;
    
    private InputDevice.InputData positiveInputData;
    private InputDevice.InputData negativeInputData;
    private InputPin positivePin;
    private InputPin negativePin;

    [XmlAttribute("positive")]
    public string Positive
    {
		get { return positive; }
		set { positive = value; }
    }
    
    [XmlAttribute("negative")]
    public string Negative
    {
		get { return negative; }
		set { negative = value; }
    }
    
    public override void Load()
    {
        if (!String.IsNullOrEmpty(positive))
        {
            positiveInputData = InputDevice.ParseInput(positive);
            positivePin = InputDeviceManager.GetPin(positiveInputData);
            if (positivePin == null)
            {
                Debug.LogWarning("Null input pin. Pin not found: '" + positive + "'");
            }
        }

        if (!String.IsNullOrEmpty(negative))
        {
            negativeInputData = InputDevice.ParseInput(negative);
            negativePin = InputDeviceManager.GetPin(negativeInputData);
            if (negativePin == null)
            {
                Debug.LogWarning("Null input pin. Pin not found: '" + negative + "'");
            }
        }
        
        // This is reported only when neither side resolved, so an axis with just one direction is
        // accepted.
        if (positivePin == null && negativePin == null)
        {
            Debug.LogError("There is no positive or negative input defined for a Digital Axis Source.");
        }
    }
    
    public override void Update(bool active=true)
    {
        // An unresolved side counts as 0, so a one-sided source still works.
        var v1 = positivePin != null ? positivePin.Value : 0f;
        var v2 = negativePin != null ? negativePin.Value : 0f;
        
        // Positive 1, negative 0 and multiplier 2 give 2, and holding both gives 0. When active is
        // false, the result is 0 whatever the pins read.
        value = active ? (v1 - v2) * Multiplier : 0f;
    }
}
