// Stand-in for the Unity engine's ScriptableObject (UnityEngine), written from the callers in src/.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
