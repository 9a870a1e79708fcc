/*
 * Holds the scene's TakTakGame and enables InterfaceManager once the game data has loaded. Start
 * runs only after AppLoader enables this component, so the localized texts already exist when
 * InitSocial fills the SocialManager fields for the current platform. It also provides a coroutine
 * delay helper, builds Facebook share data from the current stage and level, and clears
 * PlayerPrefs on Ctrl+R.
 */
using UnityEngine;
using System.Collections;

public class AppLogic : MonoBehaviour
{
	private static AppLogic instance;
    [SerializeField]
    private TakTakGame game;

    public static AppLogic Instance
    {
        get
        {
            return instance;
        }
    }

    public TakTakGame Game
    {
        get
        {
            return game;
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // InitSocial reads localized strings, which is why it runs here rather than in Awake,
        // since Awake can run before AppLoader has finished loading the texts.
        InitSocial();

        // Data loaded?
        if(Instance.Game.Loaded)
        {
            // When the data is already loaded, the handler is called directly with a null sender.
            // The handler ignores the sender, so both paths end the same way.
            Instance_OnLoaded(null);
        }
        else
        {
            // Wait until loaded
            Instance.Game.OnLoaded += Instance_OnLoaded;
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.R))
        {
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
            {
                // Ctrl+R on key release deletes every PlayerPrefs key.
                PlayerPrefs.DeleteAll();
            }
        }
    }

    private void Instance_OnLoaded (Game<TakTakStage, TakTakLevel> sender)
    {
        // Removing a handler that was never added does nothing, so this line also works for the
        // direct call made from Start.
        Instance.Game.OnLoaded -= Instance_OnLoaded;
        InterfaceManager.Instance.enabled = true;
    }

    public void Delay(float time, System.Action callback)
    {
        // The coroutine belongs to this component. DoDelay invokes the callback without a null
        // check, so callback must not be null.
        StartCoroutine(DoDelay(time, callback));
    }

    private IEnumerator DoDelay(float time, System.Action callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }

    public void ShareFacebook()
    {
        // The URL template receives (stage index * 7 + 1) * (level index + 1). For example, stage
        // 1 and level 2 give (7 + 1) * 3 = 24. The image URL on the next line uses the same
        // number.
        SocialManager.fbproductWebPage = string.Format(LocaleManager.GetText("social_fbHtmlUrlBase"), 
            (Game.CurrentStage.Index * 7 + 1) * (Game.CurrentLevel.Index+1));
        SocialManager.productImage = string.Format(LocaleManager.GetText("social_productImageUrlBase"), 
            (Game.CurrentStage.Index * 7 + 1) * (Game.CurrentLevel.Index+1));
        // This replaces the general productContent set in InitSocial with the text for the current
        // painting, so later shares that read this field see the painting text.
        SocialManager.productContent = LocaleManager.GetText(string.Format("images_{0}_{1}", Game.CurrentStage.Index, Game.CurrentLevel.Index));
        SocialManager.ShareFacebook();
    }

    public void ShareTwitter()
    {
        SocialManager.ShareTwitter();
    }

    private void InitSocial()
    {
        SocialManager.productName = LocaleManager.GetText("social_productName");
        SocialManager.productContent = LocaleManager.GetText("social_productContent");
        SocialManager.twitterProductContent = LocaleManager.GetText("social_twitterProductContent");
        
        // The store page key is chosen by runtime platform. Every platform other than Android and
        // iPhone, including the editor, gets the PC page.
        if(Application.platform == RuntimePlatform.Android)
        {
            SocialManager.productWebPage = LocaleManager.GetText("social_android_productpage");
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            SocialManager.productWebPage = LocaleManager.GetText("social_ios_productpage");
        }
        else
        {
            SocialManager.productWebPage = LocaleManager.GetText("social_pc_productpage");
        }
    }
}
