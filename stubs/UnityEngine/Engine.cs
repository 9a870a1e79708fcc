// Stand-in for the Unity engine's player loop (UnityEngine): the frame, the live objects, coroutines, Invoke and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        private const double Epsilon = 1e-5;

        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string name;
            internal double at;
            internal float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly List<Object> pending = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        private static bool inFrame;

        public static event Action OnTweenUpdate;
        public static event Action OnFrameEnd;
        public static event Action OnReset;

        public static IEnumerable<GameObject> AllGameObjects => objects.ToArray();

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds / FrameTime - 0.001f); n > 0; n--) Frame();
        }

        public static void Frame()
        {
            inFrame = true;
            Time.Step();
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.live || mb.started) continue;
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
            }
            Each("Update");
            foreach (Coroutine c in routines.ToArray())
            {
                bool due = c.wait is WaitForSeconds ? Time.now >= c.until - Epsilon : !(c.wait is YieldInstruction);
                if (!c.done && due && c.frame < Time.frameCount) Step(c);
            }
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.now < i.at - Epsilon) continue;
                if (i.rate > 0f) i.at += i.rate;
                else invokes.Remove(i);
                Call(i.owner, i.name);
            }
            Safe(OnTweenUpdate);
            Each("LateUpdate");
            foreach (Coroutine c in routines.ToArray()) if (!c.done && c.wait is WaitForEndOfFrame) Step(c);
            while (pending.Count > 0)
            {
                Object o = pending[0];
                pending.RemoveAt(0);
                Kill(o);
            }
            inFrame = false;
            Input.EndFrame();
            Safe(OnFrameEnd);
        }

        public static void Reset()
        {
            inFrame = false;
            pending.Clear();
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null) Kill(go);
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            routines.Clear();
            Time.Reset();
            Input.Reset();
            OnReset?.Invoke();
        }

        private static void Each(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.live && mb.started) Call(mb, message);
        }

        private static void Safe(Action handlers)
        {
            try { handlers?.Invoke(); }
            catch (Exception e) { Debug.LogError(e); }
        }

        internal static void Refresh(GameObject root)
        {
            foreach (GameObject go in Subtree(root).ToList())
                foreach (Component c in go.components.ToArray()) (c as MonoBehaviour)?.Sync();
        }

        private static IEnumerable<GameObject> Subtree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.ToArray().SelectMany(t => Subtree(t.gameObject)));

        // Instance methods of that name, whatever their access, from the class down to MonoBehaviour (cached per type).
        private static MethodInfo[] Methods(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
            return methods[(type, name)] = list.ToArray();
        }

        internal static MethodInfo Receiver(Type type, string name, object value)
        {
            MethodInfo none = null;
            foreach (MethodInfo m in Methods(type, name))
            {
                ParameterInfo[] p = m.GetParameters();
                if (p.Length == 0 && value == null) return m;
                if (p.Length == 0) none = none ?? m;
                else if (p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value))) return m;
            }
            return none;
        }

        // A script method by name; an exception in it is logged and the engine goes on.
        internal static object Call(MonoBehaviour mb, string name) =>
            Invoke(mb, Methods(mb.GetType(), name).FirstOrDefault(m => m.GetParameters().Length == 0), null);

        internal static object Invoke(object target, MethodInfo method, object[] args)
        {
            if (method == null) return null;
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine " + name + " couldn't be started" + (routine == null ? "!" : " because the game object '" + owner.name + "' is inactive!"));
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            routines.Add(c);
            Step(c);
            return c;
        }

        // Runs a routine to its next yield; a finished one resumes the routine that waits on it.
        private static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (c.done) return;
            if (!more)
            {
                StopRoutines(r => r == c);
                if (c.waiter != null && !c.waiter.done) Step(c.waiter);
                return;
            }
            object y = c.routine.Current;
            if (y is IEnumerator inner) y = c.owner.StartCoroutine(inner);
            c.wait = y;
            c.frame = Time.frameCount;
            if (y is Coroutine sub && sub.done) c.wait = null;
            else if (y is Coroutine running) running.waiter = c;
            else if (y is WaitForSeconds w) c.until = Time.now + w.seconds;
        }

        internal static void StopRoutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in routines.FindAll(match))
            {
                c.done = true;
                routines.Remove(c);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate) =>
            invokes.Add(new Invocation { owner = owner, name = name, at = Time.now + time, rate = rate });

        internal static void Destroy(Object o)
        {
            // Outside a frame the object is destroyed at once, whereas Unity's Object.Destroy
            // always waits until after the current Update loop. Inside a frame it is queued once
            // and destroyed after LateUpdate and the end-of-frame coroutines.
            if (!inFrame) Kill(o);
            else if (!pending.Contains(o)) pending.Add(o);
        }

        // OnDisable for the live scripts, OnDestroy for the awoken ones, then the object and its subtree are gone.
        private static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is Transform) { Debug.LogError("Can't destroy Transform component of '" + o.name + "'."); return; }
            var go = o as GameObject;
            List<GameObject> tree = go == null ? new List<GameObject>() : Subtree(go).ToList();
            List<Component> parts = go == null ? new List<Component> { o as Component } : tree.SelectMany(g => g.components).ToList();
            if (parts[0] == null) { o.destroyed = true; return; }
            List<MonoBehaviour> scripts = parts.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour mb in scripts)
            {
                mb.StopAllCoroutines();
                mb.CancelInvoke();
                if (!mb.live) continue;
                mb.live = false;
                Call(mb, "OnDisable");
            }
            foreach (MonoBehaviour mb in scripts) if (mb.awoken) Call(mb, "OnDestroy");
            foreach (Component c in parts)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) behaviours.Remove(mb);
            }
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                objects.Remove(g);
            }
            if (go != null) go.transform.Attach(null);
            else parts[0].gameObject.components.Remove(parts[0]);
        }
    }
}
