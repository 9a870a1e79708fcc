// Stand-in for the HOTween tween kit's plugins (PlugColor, PlugVector3Y and their base), written from the callers in src/.
using UnityEngine;

namespace Holoville.HOTween.Plugins.Core
{
    public abstract class ABSTweenPlugin
    {
        internal abstract object EndValue(object start);

        // Combines the member's current value with the tweened one.
        internal virtual object Merge(object current, object tweened)
        {
            return tweened;
        }
    }
}

namespace Holoville.HOTween.Plugins
{
    public class PlugColor : Core.ABSTweenPlugin
    {
        private readonly Color end;

        public PlugColor(Color endValue)
        {
            end = endValue;
        }

        internal override object EndValue(object start)
        {
            return end;
        }
    }

}

// UIPauseMenu reaches this plug with only `using Holoville.HOTween;`.
namespace Holoville.HOTween
{
    // Tweens only the y of a Vector3.
    public class PlugVector3Y : Plugins.Core.ABSTweenPlugin
    {
        private readonly float end;

        public PlugVector3Y(float endY)
        {
            end = endY;
        }

        internal override object EndValue(object start)
        {
            Vector3 v = (Vector3)start;
            v.y = end;
            return v;
        }

        internal override object Merge(object current, object tweened)
        {
            Vector3 v = (Vector3)current;
            v.y = ((Vector3)tweened).y;
            return v;
        }
    }
}
