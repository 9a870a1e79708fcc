// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour (UnityEngine): lifecycle, coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Collider collider => GetComponent<Collider>();
        public Camera camera => GetComponent<Camera>();

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.activeInHierarchy ? t.GetComponent<T>() : default(T);
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        internal bool on = true;

        public bool enabled
        {
            get { return on; }
            set { if (on == value) return; on = value; (this as MonoBehaviour)?.Sync(); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        // Brings the script's messages in line with its state: Awake the first time the object is active,
        // OnEnable/OnDisable as "enabled and active" changes; coroutines stop while the object is inactive.
        internal void Sync()
        {
            if (destroyed) return;
            if (!gameObject.activeInHierarchy) StopAllCoroutines();
            else if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            bool now = enabled && !destroyed && gameObject.activeInHierarchy;
            if (now == live) return;
            live = now;
            Engine.Call(this, now ? "OnEnable" : "OnDisable");
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => Engine.StartRoutine(this, Engine.Call(this, methodName) as IEnumerator, methodName);
        public void StopCoroutine(string methodName) => Engine.StopRoutines(c => (object)c.owner == this && c.name == methodName);
        public void StopAllCoroutines() => Engine.StopRoutines(c => (object)c.owner == this);
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, 0f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => (object)i.owner == this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => (object)i.owner == this && i.name == methodName);
    }
}
