using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Base of the operators: children under the same element names as InputEvent.Evaluation.
/// </summary>
[Serializable]
public abstract class Operator : IEvaluable
{
    [SerializeField]
    protected List<IEvaluable> children = new List<IEvaluable>();

    [XmlElement("event_source", Type = typeof(InputEventSource))]
    [XmlElement("operator_or", Type = typeof(OperatorOR))]
    [XmlElement("operator_and", Type = typeof(OperatorAND))]
    [XmlElement("operator_seq", Type = typeof(OperatorSEQ))]
    public List<IEvaluable> Children
    {
        get { return children; }
        set { children = value; }
    }

    public override void Load()
    {
        foreach (var child in children)
            child.Load();
    }
}
