// Stand-in for the Unity engine's Resources, TextAsset and Texture2D (UnityEngine), written from the callers in src/: assets are files in a Resources folder.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (string ext in new[] { ".xml", ".txt" })
                if (File.Exists(file + ext)) return new TextAsset(File.ReadAllBytes(file + ext)) { name = Path.GetFileName(path) };
            if (!File.Exists(file + ".png")) return null;
            var tex = new Texture2D(8, 8) { name = Path.GetFileName(path) };
            tex.SetSize(File.ReadAllBytes(file + ".png"));
            return tex;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        // Text as the engine decodes it: UTF-8, without a byte order mark.
        internal static string Decode(byte[] bytes) => bytes == null ? "" : Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
    }

    public class TextAsset : Object
    {
        public TextAsset(byte[] bytes) { this.bytes = bytes; }
        public byte[] bytes { get; }
        public string text => Resources.Decode(bytes);
    }

    public enum TextureFormat { ARGB32, RGBA32, DXT5 }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipmap = true) { this.width = width; this.height = height; }

        // Takes the size from a PNG's IHDR header (big-endian width and height at bytes 16 and 20).
        internal bool SetSize(byte[] png)
        {
            if (png == null || png.Length < 24 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G') return false;
            width = (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];
            height = (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23];
            return true;
        }
    }
}
