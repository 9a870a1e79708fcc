using System;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Instrument note.
/// </summary>
[Serializable]
public class InstrumentNote
{
    [SerializeField]
    private string areaId = string.Empty;
    [SerializeField]
    private InstrumentArea.HitMode mode;
    /// <summary>
    /// Time is an absolute time in seconds from the start of the sequence, not the gap since the
    /// previous note.
    /// </summary>
    [SerializeField]
    private float time;

    /// <summary>
    /// Gets the area identifier.
    /// </summary>
    /// <value>The area identifier.</value>
    [XmlAttribute()]
    public string AreaId
    {
        get
        {
            return areaId;
        }
        set
        {
            areaId = value;
        }
    }
    /// <summary>
    /// Gets the mode.
    /// </summary>
    /// <value>The mode.</value>
    [XmlAttribute()]
    public InstrumentArea.HitMode Mode
    {
        get
        {
            return mode;
        }
        set
        {
            mode = value;
        }
    }
    /// <summary>
    /// Gets the time.
    /// </summary>
    /// <value>The time.</value>
    [XmlAttribute()]
    public float Time
    {
        get
        {
            return time;
        }
        set
        {
            time = value;
        }
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="InstrumentNote"/>.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="InstrumentNote"/>.</returns>
    public override string ToString ()
    {
        return string.Format("{0} - {1} - {2}", areaId, mode, time);
    }
}
