using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: the engine is global, so each test starts from an empty engine and its own
/// saved-preferences file.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
        PlayerPrefs.DeleteAll();
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        File.Delete(PlayerPrefs.FilePath);
    }
}
