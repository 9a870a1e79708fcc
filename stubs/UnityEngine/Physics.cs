// Stand-in for the Unity engine's Physics raycasts and colliders (UnityEngine), written from the callers in src/: rays against box colliders only.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = -1)
        {
            RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layerMask = -1)
        {
            // Hits come back sorted nearest first here, whereas Unity gives RaycastAll results in
            // no set order.
            return Object.FindObjectsOfType<BoxCollider>()
                .Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0)
                .Select(c => (c, t: Hit(ray, c))).Where(h => !float.IsInfinity(h.t) && h.t <= distance)
                .OrderBy(h => h.t).Select(h => new RaycastHit { collider = h.c, distance = h.t, point = ray.GetPoint(h.t) }).ToArray();
        }

        // Slab test against the collider's axis-aligned world box; infinity when missed.
        private static float Hit(Ray ray, BoxCollider c)
        {
            Vector3 scale = c.transform.lossyScale, centre = c.transform.position + Vector3.Scale(c.center, scale);
            Vector3 half = Vector3.Scale(c.size, scale) * 0.5f;
            float near = 0f, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
                float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
                float m = i == 0 ? centre.x : i == 1 ? centre.y : centre.z, h = Math.Abs(i == 0 ? half.x : i == 1 ? half.y : half.z);
                if (d == 0f) { if (o < m - h || o > m + h) return float.PositiveInfinity; continue; }
                float t1 = (m - h - o) / d, t2 = (m + h - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            // A ray that starts inside a box hits it at distance 0 here, whereas Unity's raycasts
            // do not detect colliders that contain the ray's origin.
            return near <= far ? near : float.PositiveInfinity;
        }
    }
}
