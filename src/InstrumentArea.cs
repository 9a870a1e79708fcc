using System.Collections;
using UnityEngine;

/// <summary>
/// A part of an instrument that the player hits (it needs a collider for NGUI's OnPress): a press
/// shorter than holdTime is a Tap, a longer one a Hold. Highlight shows the tap or hold widget.
/// </summary>
public class InstrumentArea : MonoBehaviour
{
    public enum HitMode
    {
        Tap,
        Hold
    }

    public event Instrument.AreaHitHandler OnHit;
    [SerializeField]
    private string id;
    [SerializeField]
    private float holdTime = 0.5f;
    [SerializeField]
    private GameObject tapHighlight;
    [SerializeField]
    private GameObject holdHighlight;
    private float pressTime;

    public string Id
    {
        get
        {
            return id;
        }
    }

    public void Highlight(HitMode mode)
    {
        tapHighlight.SetActive(mode == HitMode.Tap);
        holdHighlight.SetActive(mode == HitMode.Hold);
        // A new highlight restarts the wait, so the area stays lit for the whole highlight time.
        StopCoroutine("HideHighlight");
        StartCoroutine("HideHighlight");
    }

    private IEnumerator HideHighlight()
    {
        yield return new WaitForSeconds(AppLogic.Instance.Game.CurrentLevel.InstrumentAreaHighlightTime);
        OnDisable();
    }

    void OnDisable()
    {
        // Deactivating stops the wait, so the highlight is put out here too.
        tapHighlight.SetActive(false);
        holdHighlight.SetActive(false);
    }

    private void OnPress(bool pressed)
    {
        // Measured in scaled time, like the sequence and its highlights.
        if (pressed)
        {
            pressTime = Time.time;
        }
        else if (OnHit != null)
        {
            OnHit(this, Time.time - pressTime < holdTime ? HitMode.Tap : HitMode.Hold);
        }
    }
}
