// Stand-in for the Unity engine's coroutine yield instructions (UnityEngine): WaitForSeconds, WaitForEndOfFrame, Coroutine.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // A running routine: what it waits for (null: the next frame), the frame it yielded in, the routine waiting on it.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
        internal Coroutine waiter;
        internal Coroutine() { }
    }
}
