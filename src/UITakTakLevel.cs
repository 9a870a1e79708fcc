/*
 * A level button in the selector. It shows the level number, one active star per earned point, and
 * either a locked or an unlocked look. Clicking a locked level plays the lock animation; otherwise
 * it makes the level current and opens the game and pause views.
 */
using UnityEngine;

/// <summary>
/// U.i. tak tak level.
/// </summary>
public class UITakTakLevel : UILevel<Level> {
    [SerializeField]
    private UILabel levelLabel;
    [SerializeField]
    private GameObject goLock;
    [SerializeField]
    private Animation lockAnim;
    [SerializeField]
    private GameObject unlockedGameObject;
    [SerializeField]
    private GameObject[] stars;

    /// <summary>
    /// The label shows the zero-based Data.Index plus one, so the first level reads "1".
    /// OnPointsChange sets both the stars and the lock state.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        // Set the level label text
        levelLabel.text = (Data.Index+1).ToString();

        // Check the stars
        OnPointsChange(Data);
    }

    void OnClick()
    {
        if(Data.IsLocked)
        {
            // Play the lock animation
            lockAnim.Play();
        }
        else if(!InterfaceManager.Instance.Game.Loading)
        {
            // Clicks reach this branch only when the game view is not loading. The as cast yields
            // null if Data is not a TakTakLevel.
            AppLogic.Instance.Game.CurrentLevel = Data as TakTakLevel;
            InterfaceManager.Instance.LevelSelector.Hide();
            InterfaceManager.Instance.Pause.Show();
            InterfaceManager.Instance.Game.Show();
        }
    }

    protected override void OnPointsChange(Level level)
    {
        for(int i=0; i<stars.Length; i++)
        {
            // Star i is shown while i < EarnedPoints. For example, 2 points with 3 star objects
            // shows the first two.
            stars[i].gameObject.SetActive(i < Data.EarnedPoints);
        }

        OnStateChanged(Data, Data.IsLocked);
    }

    protected override void OnStateChanged(Lockable sender, bool locked)
    {
        unlockedGameObject.gameObject.SetActive(!locked);
        goLock.gameObject.SetActive(locked);
    }
}
