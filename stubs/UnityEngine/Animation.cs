// Stand-in for the Unity engine's Animation component (UnityEngine), written from the callers in src/: no clips, it only records that it plays.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
    }
}
