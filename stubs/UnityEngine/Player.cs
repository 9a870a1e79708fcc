// Stand-in for the engine's player: the run loop that steps frames and feeds typed commands to the scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Player
    {
        private const string Usage = "usage: click PATH | hold PATH SECONDS | key NAME[+NAME] | wait SECONDS | show | quit";
        private static List<string> shown = new List<string>();

        public static TextWriter Output = Console.Out;

        static Player()
        {
            Engine.OnReset += () => shown = new List<string>();
        }

        private static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        // Inactive objects count too; an active one wins over an inactive one of the same path.
        public static GameObject Find(string path)
        {
            GameObject found = null;
            foreach (GameObject go in Engine.AllGameObjects)
            {
                if (PathOf(go.transform) == path && (found == null || (!found.activeInHierarchy && go.activeInHierarchy))) found = go;
            }
            return found;
        }

        // What is on screen: enabled widgets with alpha over 0 on active objects, path then what they show.
        public static List<string> Show()
        {
            List<string> lines = new List<string>();
            foreach (GameObject go in Engine.AllGameObjects)
            {
                UIWidget w = go.activeInHierarchy ? go.GetComponent<UIWidget>() : null;
                if (w == null || !w.enabled || w.alpha <= 0f) continue;
                UILabel label = w as UILabel;
                UISprite sprite = w as UISprite;
                UITexture tex = w as UITexture;
                lines.Add(PathOf(go.transform) + (label != null ? " \"" + label.text.Replace("\n", "\\n") + "\""
                    : sprite != null ? " sprite " + sprite.spriteName
                    : tex != null && tex.mainTexture != null ? " texture " + tex.mainTexture.name : ""));
            }
            return lines;
        }

        private static void PrintChanges()
        {
            List<string> now = Show();
            string at = "[" + (Time.frameCount * Engine.FrameTime).ToString("0.00", CultureInfo.InvariantCulture) + "s] ";
            foreach (string line in shown.Except(now)) Output.WriteLine(at + "- " + line);
            foreach (string line in now.Except(shown)) Output.WriteLine(at + "+ " + line);
            shown = now;
        }

        // Steps frames, printing what comes on screen and what leaves it; stops early when the game quits.
        private static void Frames(float seconds)
        {
            Engine.OnFrameEnd += PrintChanges;
            try
            {
                for (int n = (int)Math.Ceiling(seconds / Engine.FrameTime - 0.001f); n > 0 && !Application.IsQuitRequested; n--) Engine.Frame();
            }
            finally
            {
                Engine.OnFrameEnd -= PrintChanges;
            }
        }

        private static bool Seconds(string text, out float seconds)
        {
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0f;
        }

        private static GameObject Reachable(string path)
        {
            GameObject go = Find(path);
            string why;
            if (go == null) Output.WriteLine("no object " + path);
            else if (!UICamera.CanReceive(go, out why)) Output.WriteLine("cannot click " + path + ": " + why);
            else return go;
            return null;
        }

        // One typed command, then one second of frames; false once the game quits.
        public static bool Execute(string line)
        {
            string cmd = (line ?? "").Trim(), arg = "";
            int space = cmd.IndexOf(' ');
            if (space > 0) { arg = cmd.Substring(space + 1).Trim(); cmd = cmd.Substring(0, space); }
            float seconds = 0f;
            if (cmd == "hold")
            {
                space = arg.LastIndexOf(' ');
                if (space < 0 || !Seconds(arg.Substring(space + 1), out seconds)) cmd = "?";
                else arg = arg.Substring(0, space).TrimEnd();
            }
            switch (cmd)
            {
                case "":
                    return !Application.IsQuitRequested;
                case "quit":
                    Application.Quit();
                    return false;
                case "show":
                    if (arg != "") goto default;
                    foreach (string s in Show()) Output.WriteLine(s);
                    break;
                case "wait":
                    if (!Seconds(arg, out seconds)) goto default;
                    Frames(seconds);
                    break;
                case "click":
                case "hold":
                    GameObject go = Reachable(arg);
                    if (go == null) return !Application.IsQuitRequested;
                    if (cmd == "click") UICamera.Click(go);
                    else
                    {
                        UICamera.Press(go, true);
                        Frames(seconds);
                        UICamera.Press(go, false);
                        if (go != null) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    }
                    break;
                case "key":
                    List<KeyCode> keys = new List<KeyCode>();
                    foreach (string name in arg.Split('+'))
                    {
                        KeyCode key;
                        if (!Enum.TryParse(name.Trim(), true, out key) || !Enum.IsDefined(typeof(KeyCode), key)) goto default;
                        keys.Add(key);
                    }
                    // Released one a frame, last first, as fingers let go of Ctrl+R.
                    keys.ForEach(k => Input.SetKey(k, true));
                    for (int i = keys.Count - 1; i >= 0; i--)
                    {
                        Frames(Engine.FrameTime);
                        Input.SetKey(keys[i], false);
                    }
                    break;
                default:
                    Output.WriteLine(Usage);
                    return !Application.IsQuitRequested;
            }
            Frames(1f);
            return !Application.IsQuitRequested;
        }

        public static void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null && Execute(line)) { }
        }
    }
}
