// Stand-in for the Unity engine's Camera (UnityEngine), written from the callers in src/: an unrotated camera looking along +z with a plain projection.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool isOrthoGraphic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public int cullingMask { get; set; } = -1;

        public static Camera main
        {
            get
            {
                Camera[] all = Object.FindObjectsOfType<Camera>().Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy).ToArray();
                // Falls back to the first enabled camera when none is tagged MainCamera, whereas
                // Unity returns null then.
                return all.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? all.FirstOrDefault();
            }
        }

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        // World units per pixel at a depth in front of the camera.
        private float UnitsPerPixel(float depth) => 2f * (isOrthoGraphic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f)) / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float k = UnitsPerPixel(d.z);
            return new Vector3(Screen.width / 2f + d.x / k, Screen.height / 2f + d.y / k, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float k = UnitsPerPixel(position.z);
            return transform.position + new Vector3((position.x - Screen.width / 2f) * k, (position.y - Screen.height / 2f) * k, position.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) => ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));

        public Ray ScreenPointToRay(Vector3 position)
        {
            if (isOrthoGraphic) return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), Vector3.forward);
            return new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1f)) - transform.position);
        }
    }
}
