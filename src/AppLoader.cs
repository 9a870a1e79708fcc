/*
 * Startup runs as a fixed chain: Config loads from resources, then the locale texts from
 * "xml/texts", and only after both report completion is AppLogic enabled. Each handler
 * unsubscribes itself, so a repeated completion event cannot restart the chain.
 */
using UnityEngine;

public class AppLoader : MonoBehaviour
{
    private static AppLoader instance;
    
    public static AppLoader Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Config.OnCompleted += Config_OnCompleted;
        Config.LoadFromResources();
    }

    void Config_OnCompleted ()
    {
        Config.OnCompleted -= Config_OnCompleted;
        LocaleManager.OnTextLoaded += LocaleManager_OnTextLoaded;
        LocaleManager.LoadFromResources("xml/texts");
    }

   void LocaleManager_OnTextLoaded ()
   {
       LocaleManager.OnTextLoaded -= LocaleManager_OnTextLoaded;
        AppLogic.Instance.enabled = true;
   }
}
