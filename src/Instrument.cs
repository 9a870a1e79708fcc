using System.Linq;
using UnityEngine;

/// <summary>
/// An instrument: the areas under it, and the event that tells the game when one is hit.
/// </summary>
public class Instrument : MonoBehaviour
{
    public delegate void AreaHitHandler(InstrumentArea area, InstrumentArea.HitMode mode);

    public event AreaHitHandler OnAreaHit;
    private InstrumentArea[] areas;

    void Awake()
    {
        areas = GetComponentsInChildren<InstrumentArea>(true);
        foreach (var area in areas)
        {
            area.OnHit += Area_OnHit;
        }
    }

    public InstrumentArea GetArea(string id)
    {
        return areas.FirstOrDefault(a => a.Id == id);
    }

    private void Area_OnHit(InstrumentArea area, InstrumentArea.HitMode mode)
    {
        if (OnAreaHit != null)
        {
            OnAreaHit(area, mode);
        }
    }
}
