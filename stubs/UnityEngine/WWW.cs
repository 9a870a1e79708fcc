// Stand-in for the Unity engine's WWW download (UnityEngine), written from the callers in src/: files and loopback HTTP, read on a background task.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum ThreadPriority { Low, BelowNormal, Normal, High }

    public class WWW : IDisposable
    {
        private static readonly HttpClient http = new HttpClient();
        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private readonly Task<byte[]> task;

        public WWW(string url) { task = Task.Run(() => Fetch(url, cancel.Token)); }

        private static async Task<byte[]> Fetch(string url, CancellationToken token)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || uri.IsFile) return await File.ReadAllBytesAsync(uri?.LocalPath ?? url, token);
            if (uri.Scheme != "http" || !uri.IsLoopback) throw new InvalidOperationException("Only loopback http URLs can be reached: " + url);
            using HttpResponseMessage response = await http.GetAsync(uri, token);
            if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
            return await response.Content.ReadAsByteArrayAsync(token);
        }

        public ThreadPriority threadPriority { get; set; } = ThreadPriority.Normal;
        // Frames here are not real time: asking waits (up to 5 s) for the data to land, so a run takes the same frames each time.
        public bool isDone => Task.WaitAny(new Task[] { task }, 5000) >= 0;
        public float progress => isDone ? 1f : 0f;
        public string error => !isDone || task.IsCompletedSuccessfully ? null : task.Exception?.GetBaseException().Message ?? "Aborted";
        public byte[] bytes => isDone && task.IsCompletedSuccessfully ? task.Result : new byte[0];
        public string text => Resources.Decode(bytes);

        public void LoadImageIntoTexture(Texture2D tex) => tex.SetSize(bytes);

        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
        public void Dispose() => cancel.Cancel();
    }
}
