/*
 * Shows score progress as a fill sprite plus stars. Stars unlock as the score passes each
 * threshold, and the fill tweens toward the score divided by the third threshold.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Score bar.
/// </summary>
public class ScoreBar : MonoBehaviour
{
    [SerializeField]
    private UISprite filledSprite;
    [SerializeField]
    private ScoreStar[] stars;
    [SerializeField]
    private float fillSpeed = 1f;

    public void Reset()
    {
        filledSprite.fillAmount = 0f;
        foreach(var star in stars)
        {
            star.Lock();
        }
    }

    public void UpdateScore(float amount, int[] starScores)
    {
        for(int i=0; i<starScores.Length; i++)
        {
            // Stars are matched to thresholds by index, so stars needs at least as many entries as
            // starScores. Unlock is called again on stars that are already unlocked, which replays
            // their tween.
            if(amount >= starScores[i])
            {
                stars[i].Unlock();
            }
        }

        // starScores needs at least three entries. For example, a score of 150 with a top
        // threshold of 300 fills to 0.5. The tween is speed-based, so fillSpeed acts as a rate
        // rather than a duration.
        var filledAmount = amount/starScores[2];

        // Show fill animation
        HOTween.To(filledSprite, fillSpeed, new TweenParms().Prop("fillAmount", filledAmount).SpeedBased());
    }
}
