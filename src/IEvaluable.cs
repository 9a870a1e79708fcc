using System;

/// <summary>
/// A condition that events and axes evaluate each frame: an event source or an operator over
/// others. An abstract class rather than an interface, since XmlSerializer refuses members typed
/// as an interface.
/// </summary>
[Serializable]
public abstract class IEvaluable
{
    public abstract void Load();

    public abstract bool Evaluate();
}
