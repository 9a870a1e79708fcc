/*
 * A named boolean event driven by an evaluation tree read from XML. InputManager calls Evaluate
 * every frame, after Load has resolved the tree's pins.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class InputEvent
{

    [SerializeField]
    private string name;
    
    [SerializeField]
    private bool value;
    [SerializeField]
    private IEvaluable evaluation;
    
    public event Action OnTrigger;
    
    [XmlAttribute("name")]
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    
    public bool Value
    {
        get { return value; }
    }

    [XmlElement("event_source", Type = typeof(InputEventSource))]
    [XmlElement("operator_or", Type = typeof(OperatorOR))]
    [XmlElement("operator_and", Type = typeof(OperatorAND))]
    [XmlElement("operator_seq", Type = typeof(OperatorSEQ))]
    public IEvaluable Evaluation
    {
        get { return evaluation; }
        set { evaluation = value; }
    }
    
    public void Load()
    {
        evaluation.Load();
    }
    
    public void Evaluate()
    {
        value = evaluation.Evaluate();
        
        // This is level-triggered: OnTrigger fires on every Evaluate call while the tree is true,
        // not only on the frame it becomes true.
        if (value && OnTrigger != null)
            OnTrigger();
    }
}
