/*
 * Combines several axis sources, under an optional condition, into one named axis. Each frame it
 * picks the strongest source and eases a smoothed value toward it. RawValue is the picked reading;
 * Value and OnUpdate give the smoothed value scaled by frame time.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class VirtualAxis
{
    [SerializeField]
    private string name;
    
    [SerializeField]
    private bool snap = false;
    
    /// <summary>
    /// float.MaxValue means no easing: the step grav * deltaTime exceeds any normal gap, so the
    /// value jumps straight to its target.
    /// </summary>
    [SerializeField]
    private float sensitivity = float.MaxValue;
    
    [SerializeField]
    private float gravity = float.MaxValue;

    [SerializeField]
    private IEvaluable condition;
    [SerializeField]
    private List<DigitalAxisSource> digitalSources;
    [SerializeField]
    private List<AnalogicAxisSource> analogicSources;
    
    [SerializeField]
    private float value;
    [SerializeField]
    private float rawValue;
    
    private List<AxisSource> axisSources = new List<AxisSource>();
    
    public event Action<float> OnUpdate;

	[XmlAttribute("name")]
	public string Name
	{
		get { return name; }
		set { name = value; }
	}
    
	[XmlAttribute("sensitivity")]
	public float Sensitivity
	{
		get { return sensitivity; }
		set { sensitivity = value; }
	}
    
	[XmlAttribute("gravity")]
	public float Gravity
	{
		get { return gravity; }
		set { gravity = value; }
	}
    
    [XmlAttribute("snap")]
    public bool Snap
    {
        get { return snap; }
        set { snap = value; }
    }

    [XmlElement("operator_and", Type = typeof(OperatorAND))]
    [XmlElement("operator_or", Type = typeof(OperatorOR))]
    [XmlElement("operator_seq", Type = typeof(OperatorSEQ))]
    [XmlElement("event_source", Type = typeof(InputEventSource))]
    public IEvaluable Condition
    {
        get { return condition; }
        set { condition = value; }
    }
    
    [XmlElement("digital_source", Type = typeof(DigitalAxisSource))]
    public List<DigitalAxisSource> DigitalSources
    {
        get { return digitalSources; }
        set { digitalSources = value; }
    }
    [XmlElement("analogic_source", Type = typeof(AnalogicAxisSource))]
    public List<AnalogicAxisSource> AnalogicSources
    {
        get { return analogicSources; }
        set { analogicSources = value; }
    }
    
    public float Value
    {
        get { return value * Time.deltaTime; }
    }
    public float RawValue
    {
        get { return rawValue; }
    }
    
    public void Load()
    {
        // An unset gravity copies sensitivity, so release eases at the same rate as press.
        if (gravity == float.MaxValue)
            gravity = sensitivity;
        
        // Digital sources come first in the list, which decides ties in Update.
        foreach (var digi in digitalSources)
            axisSources.Add(digi);
        foreach (var analogic in analogicSources)
            axisSources.Add(analogic);
        
        foreach (var source in axisSources)
            source.Load();
        
        if (condition != null)
            condition.Load();

    }
    
    public void Update()
    {
        // With no sources, nothing changes and OnUpdate is not raised.
        if (axisSources.Count == 0) return;
        
        var cond = true;
        if (condition != null)
            cond = condition.Evaluate();
        
        foreach (var source in axisSources)
            source.Update(cond);
        
        AxisSource axis = axisSources[0];
        
        // The largest magnitude wins under a strict comparison, so on a tie the earlier source
        // stays: digital 1 against analog -1 keeps 1.
        foreach (var source in axisSources)
            axis = Mathf.Abs(source.Value) > Mathf.Abs(axis.Value) ? source : axis;
        
        rawValue = cond ? axis.Value : 0;
        
        // Snap resets the smoothed value to 0 when the target reverses direction, so it does not
        // ease back through zero.
        if (snap && !Mathf.Approximately(rawValue, 0) && Mathf.Sign(rawValue) != Mathf.Sign(value))
        {
            value = 0;
        }
        
        if (value != rawValue)
        {
            // Sensitivity drives movement toward a nonzero target, and gravity drives the return
            // to 0.
            var grav = rawValue == 0 ? gravity : sensitivity;
            // Each frame moves one step of grav * deltaTime and lands exactly when the gap is
            // smaller. With sensitivity 3 and deltaTime 0.1, going from 0 to 1 passes 0.3, 0.6 and
            // 0.9, then reaches 1.
            if (Mathf.Abs(rawValue - value) >= grav * Time.deltaTime)
            {
				value += grav * Mathf.Sign(rawValue - value) * Time.deltaTime;
            }
            else
            {
                value = rawValue;
            }
        }
        
        if (OnUpdate != null)
            OnUpdate(value * Time.deltaTime);
    }
    
}
