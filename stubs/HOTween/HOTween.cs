// Stand-in for the HOTween tween kit (Holoville.HOTween), written from the callers in src/.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Plugins.Core;

namespace Holoville.HOTween
{
    public enum EaseType { Linear, EaseOutElastic }

    public enum UpdateType { Update, TimeScaleIndependentUpdate }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal float delay;
        internal bool speedBased;
        internal UpdateType updateType;
        internal Action onComplete;

        public TweenParms Prop(string name, object endValue) { props.Add(new KeyValuePair<string, object>(name, endValue)); return this; }
        public TweenParms Delay(float seconds) { delay = seconds; return this; }
        public TweenParms SpeedBased() { speedBased = true; return this; }
        public TweenParms UpdateType(UpdateType type) { updateType = type; return this; }
        public TweenParms OnComplete(Action callback) { onComplete = callback; return this; }
        // Easing is linear for every type.
        public TweenParms Ease(EaseType ease) { return this; }
    }

    public static class HOTween
    {
        private const float Eps = 1e-4f;

        private class Prop
        {
            public MemberInfo member;
            public object value, start, end;
        }

        private class Tween
        {
            public object target;
            public float time, delay, elapsed;
            public bool speedBased, unscaled, started;
            public Action onComplete;
            public List<Prop> props = new List<Prop>();
        }

        private static readonly List<Tween> tweens = new List<Tween>();

        // time is seconds, or units per second when the parms are SpeedBased.
        public static void To(object target, float time, TweenParms parms)
        {
            Engine.OnTweenUpdate -= Update;
            Engine.OnTweenUpdate += Update;
            Engine.OnReset -= Clear;
            Engine.OnReset += Clear;
            var t = new Tween { target = target, time = time, delay = parms.delay, speedBased = parms.speedBased, onComplete = parms.onComplete,
                                unscaled = parms.updateType == UpdateType.TimeScaleIndependentUpdate };
            foreach (var p in parms.props)
            {
                MemberInfo m = Find(target.GetType(), p.Key);
                if (m == null)
                    Debug.LogError("HOTween: " + target.GetType().Name + " has no field or property " + p.Key);
                else
                    t.props.Add(new Prop { member = m, value = p.Value });
            }
            tweens.Add(t);
        }

        public static void Kill(object target)
        {
            tweens.RemoveAll(t => t.target == target);
        }

        private static void Clear()
        {
            tweens.Clear();
        }

        private static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!tweens.Contains(t))
                    continue;
                if (t.target is UnityEngine.Object o && o == null)
                {
                    tweens.Remove(t);
                    continue;
                }
                t.elapsed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                if (t.elapsed < t.delay - Eps)
                    continue;
                if (!t.started)
                    Start(t);
                float run = t.elapsed - t.delay;
                bool done = run >= t.time - Eps;
                foreach (Prop p in t.props)
                {
                    // Values move linearly from start to end, whereas HOTween applies the tween's
                    // ease type.
                    object v = done ? p.end : Lerp(p.start, p.end, run / t.time);
                    if (p.value is ABSTweenPlugin plug)
                        v = plug.Merge(Get(t.target, p.member), v);
                    Set(t.target, p.member, v);
                }
                if (done)
                {
                    tweens.Remove(t);
                    if (t.onComplete != null)
                        t.onComplete();
                }
            }
        }

        // Start values are read when the delay is over.
        private static void Start(Tween t)
        {
            t.started = true;
            float distance = 0f;
            foreach (Prop p in t.props)
            {
                p.start = Get(t.target, p.member);
                Type type = p.member is PropertyInfo pi ? pi.PropertyType : ((FieldInfo)p.member).FieldType;
                p.end = p.value is ABSTweenPlugin plug ? plug.EndValue(p.start)
                      : p.value is Color || p.value is Vector3 ? p.value : Convert.ChangeType(p.value, type);
                distance = Math.Max(distance, Distance(p.start, p.end));
            }
            if (t.speedBased)
                t.time = t.time > 0f ? distance / t.time : 0f;
        }

        private static MemberInfo Find(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (; type != null; type = type.BaseType)
            {
                MemberInfo m = (MemberInfo)type.GetProperty(name, flags) ?? type.GetField(name, flags);
                if (m != null)
                    return m;
            }
            return null;
        }

        private static object Get(object target, MemberInfo m)
        {
            return m is PropertyInfo p ? p.GetValue(target) : ((FieldInfo)m).GetValue(target);
        }

        private static void Set(object target, MemberInfo m, object value)
        {
            if (m is PropertyInfo p)
                p.SetValue(target, value);
            else
                ((FieldInfo)m).SetValue(target, value);
        }

        /// <summary>
        /// Only Vector3, Color, int and float are interpolated here; any other type fails the float
        /// cast, whereas HOTween also tweens types such as Vector2 and Quaternion.
        /// </summary>
        private static object Lerp(object a, object b, float t)
        {
            if (a is Vector3 v)
                return Vector3.Lerp(v, (Vector3)b, t);
            if (a is Color c)
                return Color.Lerp(c, (Color)b, t);
            if (a is int i)
                return (int)Math.Round(i + ((int)b - i) * t);
            return (float)a + ((float)b - (float)a) * t;
        }

        private static float Distance(object a, object b)
        {
            if (a is Vector3 v)
                return ((Vector3)b - v).magnitude;
            if (a is Color c)
            {
                Color d = (Color)b - c;
                return Mathf.Sqrt(d.r * d.r + d.g * d.g + d.b * d.b + d.a * d.a);
            }
            return Math.Abs(Convert.ToSingle(b) - Convert.ToSingle(a));
        }
    }
}
