using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the downloads: fetches a file path or URL with WWW, then hands the result to
/// DownloadCompleted. Run Load() as a coroutine.
/// </summary>
public abstract class Download
{
    /// <summary>Thread priority of the fetch.</summary>
    public enum PriorityType { Low, Normal, High }

    /// <summary>File path or URL to fetch.</summary>
    protected string path;
    protected PriorityType priority;
    /// <summary>The fetch; null before Load and after Dispose.</summary>
    protected WWW www;

    /// <summary>Downloaded content.</summary>
    public byte[] Bytes { get { return www.bytes; } }

    protected Download (string path, PriorityType priority)
    {
        this.path = path;
        this.priority = priority;
    }

    /// <summary>Fetches the path; an error is logged and DownloadCompleted is not called.</summary>
    public IEnumerator Load ()
    {
        www = new WWW(path);
        www.threadPriority = priority == PriorityType.Low ? ThreadPriority.Low : priority == PriorityType.High ? ThreadPriority.High : ThreadPriority.Normal;
        while (!www.isDone) {
            yield return null;
        }
        if (!string.IsNullOrEmpty(www.error)) {
            Debug.LogError("Download of " + path + " failed: " + www.error);
            yield break;
        }
        DownloadCompleted();
    }

    /// <summary>Called once the content is fetched without error.</summary>
    protected virtual void DownloadCompleted ()
    {
    }

    /// <summary>Frees the fetch; Bytes is unusable after this.</summary>
    public void Dispose ()
    {
        if (www != null) {
            www.Dispose();
            www = null;
        }
    }

    /// <summary>Clears all resources used. After this, it's unusable!</summary>
    public virtual void Destroy ()
    {
        Dispose();
    }
}
