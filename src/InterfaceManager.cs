/*
 * A singleton that holds the inspector-assigned screens and dialogs and exposes them to the rest
 * of the UI. It also offers navigation helpers that hide the current screen and show its parent.
 * Instance is set in Awake. Start runs only once AppLogic enables this component after the game
 * data loads, and only then are the screen objects activated.
 */
using UnityEngine;

public class InterfaceManager : MonoBehaviour
{
    private static InterfaceManager instance;
    [SerializeField]
    private UIIntro intro;
    [SerializeField]
    private UITakTakStageSelector stageSelector;
    [SerializeField]
    private UITakTakLevelSelector levelSelector;
    [SerializeField]
    private UIGame game;
    [SerializeField]
    private UIPauseMenu pause;
    [SerializeField]
    private DialogView dialog;
    [SerializeField]
    private FeedbackDialogView feedback;
    [SerializeField]
    private ImageDialogView imageDialog;

    public static InterfaceManager Instance
    {
        get
        {
            return instance;
        }
    }

    public UIIntro Intro
    {
        get
        {
            return intro;
        }
    }

    public UITakTakStageSelector StageSelector
    {
        get
        {
            return stageSelector;
        }
    }

    public UITakTakLevelSelector LevelSelector
    {
        get
        {
            return levelSelector;
        }
    }

    public UIGame Game
    {
        get
        {
            return game;
        }
    }

    public UIPauseMenu Pause
    {
        get
        {
            return pause;
        }
    }

    public DialogView Dialog
    {
        get
        {
            return dialog;
        }
    }

    public FeedbackDialogView Feedback
    {
        get
        {
            return feedback;
        }
    }

    public ImageDialogView ImageDialog
    {
        get
        {
            return imageDialog;
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Every view's GameObject is switched on here, so each view's own Awake and Start run only
        // after the game data exists.
        dialog.gameObject.SetActive(true);
        imageDialog.gameObject.SetActive(true);
        intro.gameObject.SetActive(true);
        stageSelector.gameObject.SetActive(true);
        levelSelector.gameObject.SetActive(true);
        game.gameObject.SetActive(true);
        feedback.gameObject.SetActive(true);
        pause.gameObject.SetActive(true);
    }

    public void GoBackToHome()
    {
        StageSelector.Hide();
        Intro.Show();
    }

    public void GoBackToStageSelector()
    {
        LevelSelector.Hide();
        // Passing false skips the info dialog that a selector shows when it opens for the first
        // time.
        StageSelector.Show(false);
    }

    public void GoBackToLevelSelector()
    {
        // The pause menu is hidden together with the game view. UIGame's hide handler then ends
        // the running game.
        Pause.Hide();
        Game.Hide();
        LevelSelector.Show(false);
    }

    public void ShowHelp()
    {
        Dialog.Show("ui_help", true);
    }

    public void ExitClicked()
    {
        // Application.Quit has no effect inside the editor.
        Application.Quit();
    }
}
