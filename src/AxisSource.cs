/*
 * Base for the axis inputs that VirtualAxis compares each frame. Subclasses resolve pins in Load
 * and set value in Update, scaled by multiplier (default 1), and the XmlInclude attributes let the
 * serializer read either subclass.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[XmlInclude(typeof(DigitalAxisSource))]
[XmlInclude(typeof(AnalogicAxisSource))]
public class AxisSource
{
    
    [SerializeField]
    protected float value;
    
    [SerializeField]
    protected float multiplier = 1;
    
	public float Value { get { return value; } }
	
	[XmlAttribute("multiplier")]
	public float Multiplier
	{
		get { return multiplier; }
		set { multiplier = value; }
	}
    
    public virtual void Load ()
    {
    }
    
    public virtual void Update (bool active = true)
    {
    }
    
}
