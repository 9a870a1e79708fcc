// Stand-in for the iTween tween kit (MoveTo, ValueTo, Stop), written from the callers in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class iTween
{
    private const float Eps = 1e-4f;

    private class Tween
    {
        public GameObject go;
        public Hashtable args;
        public bool move, local, unscaled, started;
        public float time, delay, elapsed;
        public object from, to;
    }

    private static readonly List<Tween> tweens = new List<Tween>();

    // Keys: "position", "islocal", "time", "delay", "ignoretimescale", "oncomplete"(+"target", "params").
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Add(target, args, true);
    }

    // Keys: "from", "to" (float, Vector3 or Color), "onupdate"(+"target") gets the value, and MoveTo's timing ones.
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Add(target, args, false);
    }

    public static void Stop(GameObject target)
    {
        tweens.RemoveAll(t => t.go == target);
    }

    private static void Add(GameObject go, Hashtable raw, bool move)
    {
        Engine.OnTweenUpdate -= Update;
        Engine.OnTweenUpdate += Update;
        Engine.OnReset -= tweens.Clear;
        Engine.OnReset += tweens.Clear;
        // Keys are read whatever their case ("isLocal" works as "islocal").
        var a = new Hashtable();
        foreach (DictionaryEntry e in raw)
            a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        tweens.Add(new Tween { go = go, args = a, move = move, local = a["islocal"] is true, unscaled = a["ignoretimescale"] is true,
                               time = a["time"] == null ? 1f : Convert.ToSingle(a["time"]), delay = a["delay"] == null ? 0f : Convert.ToSingle(a["delay"]) });
    }

    private static void Update()
    {
        foreach (Tween t in tweens.ToArray())
        {
            if (!tweens.Contains(t))
                continue;
            if (t.go == null)
            {
                tweens.Remove(t);
                continue;
            }
            // A tween waits while its object is inactive.
            if (!t.go.activeInHierarchy)
                continue;
            t.elapsed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (t.elapsed < t.delay - Eps)
                continue;
            if (!t.started)
                Start(t);
            float run = t.elapsed - t.delay;
            bool done = run >= t.time - Eps;
            object v = done ? t.to : Lerp(t.from, t.to, run / t.time);
            if (!t.move)
                Send(t, "onupdate", v);
            else if (t.local)
                t.go.transform.localPosition = (Vector3)v;
            else
                t.go.transform.position = (Vector3)v;
            if (done)
            {
                tweens.Remove(t);
                Send(t, "oncomplete", t.args["oncompleteparams"]);
            }
        }
    }

    // Start values are read when the delay is over.
    private static void Start(Tween t)
    {
        t.started = true;
        if (t.move)
        {
            t.from = t.local ? t.go.transform.localPosition : t.go.transform.position;
            t.to = t.args["position"];
        }
        else if (t.args["from"] is Vector3 || t.args["from"] is Color)
        {
            t.from = t.args["from"];
            t.to = t.args["to"];
        }
        else
        {
            t.from = Convert.ToSingle(t.args["from"]);
            t.to = Convert.ToSingle(t.args["to"]);
        }
    }

    private static object Lerp(object a, object b, float t)
    {
        if (a is Vector3 v)
            return Vector3.Lerp(v, (Vector3)b, t);
        if (a is Color c)
            return Color.Lerp(c, (Color)b, t);
        return (float)a + ((float)b - (float)a) * t;
    }

    // The named method is sent as a message to the "<key>target" object, else to the tweened one.
    private static void Send(Tween t, string key, object arg)
    {
        string method = t.args[key] as string;
        if (method == null)
            return;
        GameObject target = t.args[key + "target"] as GameObject ?? t.go;
        if (arg == null)
            target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        else
            target.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
    }
}
