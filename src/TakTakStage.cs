using UnityEngine;

/// <summary>
/// A stage and the instrument its levels are played on.
/// </summary>
public class TakTakStage : Stage<TakTakLevel>
{
    [SerializeField]
    private Instrument instrument;

    public Instrument Instrument
    {
        get
        {
            return instrument;
        }
    }
}
