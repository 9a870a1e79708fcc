/*
 * Wraps Unity's level-loading calls and turns their streaming progress into events. Each public
 * load method records which level it is loading (by index or by name), raises OnInit and clears
 * the loaded flag, then hands off to Application. Update then polls GetStreamProgress once per
 * frame, raising OnProgress until the level is fully streamed and OnLoadCompleted once per load.
 * The single shared instance is reached through Instance.
 */
using System;
using UnityEngine;

using Random = UnityEngine.Random;

public class LevelLoader : MonoBehaviour
{
    public delegate void InitHandler();

    public event InitHandler OnInit;

    public delegate void ProgressHandler(float percent);

    /// <summary>
    /// Handlers receive a percentage from 0 to 100, not a 0–1 fraction.
    /// </summary>
    public event ProgressHandler OnProgress;

    public delegate void CompleteHandler();

    public event CompleteHandler OnLoadCompleted;

    public static LevelLoader Instance
    {
        get
        {
            // AddComponent runs Awake at once, which stores the new component through the setter
            // before this assignment repeats it.
            if (instance == null)
            {
                instance = new GameObject("LevelLoader").AddComponent<LevelLoader>();
                // Only a loader created here survives scene changes; one placed in a scene is not
                // marked this way.
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }

        set
        {
            // A second LevelLoader reaching Awake is refused with a logged error, and the first
            // stays in place.
            if (instance != null)
            {
                Debug.LogError("LevelLoader AppData");
                return;
            }
            instance = value;
        }
    }

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (Application.isLoadingLevel && !assetLoaded)
        {
            // Completion needs progress to equal exactly 1; any lower value only reports progress.
            if (GetStreamProgress() == 1)
            {
                if (OnLoadCompleted != null)
                    OnLoadCompleted();
                assetLoaded = true;
            }
            else
                CallProgressHandler();
        }
        else if (!assetLoaded)
        {
            // Once loading has ended without completion being seen, the last progress value and
            // completion are both reported. Because assetLoaded starts false, this also runs on
            // the first frame before any load, using index 0.
            CallProgressHandler();
            CallCompleteHandler();
        }
    }

    public void LoadLevel(int index)
    {
        loadingLevelIndex = index;
        loadingType = LoadingType.Index;
        CallInitHandler();
        Application.LoadLevel(index);
    }

    public void LoadLevel(string name)
    {
        loadingLevelName = name;
        loadingType = LoadingType.Name;
        CallInitHandler();
        Application.LoadLevel(name);
    }

    public void LoadLevelAdditive(int index)
    {
        loadingLevelIndex = index;
        loadingType = LoadingType.Index;
        CallInitHandler();
        Application.LoadLevelAdditive(index);
    }

    public void LoadLevelAdditive(string name)
    {
        loadingLevelName = name;
        loadingType = LoadingType.Name;
        CallInitHandler();
        Application.LoadLevelAdditive(name);
    }

    public void LoadLevelAsync(int index)
    {
        loadingLevelIndex = index;
        loadingType = LoadingType.Index;
        CallInitHandler();
        Application.LoadLevelAsync(index);
    }

    public void LoadLevelAsync(string levelName)
    {
        loadingLevelName = levelName;
        loadingType = LoadingType.Name;
        CallInitHandler();
        Application.LoadLevelAsync(levelName);
    }

    public void LoadLevelAdditiveAsync(int index)
    {
        loadingLevelIndex = index;
        loadingType = LoadingType.Index;
        CallInitHandler();
        Application.LoadLevelAdditiveAsync(index);
    }

    public void LoadLevelAdditiveAsync(string levelName)
    {
        loadingLevelName = levelName;
        loadingType = LoadingType.Name;
        CallInitHandler();
        Application.LoadLevelAdditiveAsync(levelName);
    }

    void CallInitHandler()
    {
        // Clearing the flag reopens reporting in Update for this load.
        assetLoaded = false;
        if (OnInit != null)
            OnInit();
    }

    void CallProgressHandler()
    {
        // A stream progress of 0.25 becomes 25.
        float progress = 100 * GetStreamProgress();
        if (OnProgress != null)
            OnProgress(progress);
    }

    void CallCompleteHandler()
    {
        if (OnLoadCompleted != null)
            OnLoadCompleted();
        assetLoaded = true;
    }

    float GetStreamProgress()
    {
        // Whichever overload ran last decides whether the index or the name is queried.
        return (loadingType == LoadingType.Index)
            ? Application.GetStreamProgressForLevel(loadingLevelIndex)
            : Application.GetStreamProgressForLevel(loadingLevelName);
    }

    enum LoadingType { Index, Name }

    LoadingType loadingType;
    int loadingLevelIndex;
    string loadingLevelName;
    bool assetLoaded;

    private static LevelLoader instance = null;
}
