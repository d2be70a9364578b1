// Stands in for the Unity engine's cameras, rays, box colliders, raycasts, layers and screen size.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray (Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collider : Component { }

    /// <summary>A box of the given size around the object's origin, in its local space.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>Distance along the ray to the box (slab test in local space), or -1 when it misses.</summary>
        internal float Intersect (Ray ray)
        {
            Vector3 o = transform.InverseTransformPoint (ray.origin);
            Vector3 d = transform.InverseTransformPoint (ray.origin + ray.direction) - o;
            float[] lo = { -size.x / 2, -size.y / 2, -size.z / 2 };
            float[] hi = { size.x / 2, size.y / 2, size.z / 2 };
            float[] oo = { o.x, o.y, o.z };
            float[] dd = { d.x, d.y, d.z };
            float tMin = 0f, tMax = float.MaxValue;
            for (int i = 0; i < 3; i++) {
                if (Math.Abs (dd[i]) < 1e-9f) {
                    if (oo[i] < lo[i] || oo[i] > hi[i]) {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
                tMin = Math.Max (tMin, Math.Min (t1, t2));
                tMax = Math.Min (tMax, Math.Max (t1, t2));
                if (tMin > tMax) {
                    return -1f;
                }
            }
            return tMin;
        }
    }

    public static class Physics
    {
        /// <summary>The nearest box collider of an active object that the ray crosses.</summary>
        public static bool Raycast (Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (BoxCollider box in EngineHost.objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components).OfType<BoxCollider> ().ToList ()) {
                float t = box.Intersect (ray);
                if (t >= 0f && t < best) {
                    best = t;
                    hitInfo = new RaycastHit { collider = box };
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>Screen size in pixels.</summary>
    public static class Screen
    {
        public static int width { get; } = 720;
        public static int height { get; } = 1280;
    }

    /// <summary>
    /// An orthographic camera: the screen's height spans twice orthographicSize world units
    /// around the camera's position, and rays go along the camera's forward axis.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public RenderTexture targetTexture { get; set; }

        /// <summary>The first enabled camera of an active object tagged MainCamera.</summary>
        public static Camera main => EngineHost.objects.Where (go => go.tag == "MainCamera").Select (go => go.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.isActiveAndEnabled);

        public Ray ScreenPointToRay (Vector3 pos)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Quaternion rot = transform.rotation;
            Vector3 origin = transform.position
                + rot * Vector3.right * ((pos.x - Screen.width / 2f) * unitsPerPixel)
                + rot * Vector3.up * ((pos.y - Screen.height / 2f) * unitsPerPixel);
            return new Ray (origin, rot * Vector3.forward);
        }
    }

    public struct LayerMask
    {
        static readonly List<string> builtIn = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>The layer's index, or -1 for a name the project does not define.</summary>
        public static int NameToLayer (string layerName) => string.IsNullOrEmpty (layerName) ? -1 : builtIn.IndexOf (layerName);
    }
}
