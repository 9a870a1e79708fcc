/*
 * A star whose foreground is hidden and scaled to zero while locked, and pops in with an elastic
 * scale tween when unlocked. Awake locks it, so every star starts empty.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Score star.
/// </summary>
public class ScoreStar : MonoBehaviour
{
    [SerializeField]
    private UISprite foreground;

    void Awake()
    {
        Lock();
    }

    public void Lock()
    {
        // The scale is zeroed so that Unlock's tween grows the star from nothing.
        foreground.transform.localScale = Vector3.zero;
        foreground.gameObject.SetActive(false);
    }

    public void Unlock()
    {
        foreground.gameObject.SetActive(true);

        // Show unlock animation
        HOTween.To(foreground.transform, 0.5f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutElastic));
    }
}
