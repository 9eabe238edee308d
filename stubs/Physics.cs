// A plain stand-in for the Unity engine: rays against the boxes of colliders, and bodies whose
// positions the host moves.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public Collider collider { get; set; }
    }

    public enum ForceMode
    {
        Force
    }

    /// <summary>
    /// In this stub AddForce changes velocity at once, assumes a mass of 1 and ignores the mode,
    /// whereas Unity applies ForceMode.Force at the next physics step, scaled by the body's mass.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // A force acts for one physics step of 0.02 s on a mass of 1.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += force * 0.02f;
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force, relativeForce;
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        // Nearest first. A collider that the ray starts inside is never hit.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 d = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject o in Engine.objects)
            {
                if (!o.activeInHierarchy || (layerMask & (1 << o.layer)) == 0)
                {
                    continue;
                }
                foreach (Component c in o.components)
                {
                    // This stub places each box by position plus center only and ignores the
                    // transform's rotation and scale, which Unity's BoxCollider follows.
                    if (c is BoxCollider box && Enter(origin - (o.transform.position + box.center), d, box.size / 2, out float t) && t <= maxDistance)
                    {
                        hits.Add(new RaycastHit { point = origin + d * t, distance = t, collider = box });
                    }
                }
            }
            // Unity's RaycastAll gives hits in no set order; this stub sorts them, which lets
            // Raycast take hits[0] as the nearest.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        // Slab test of a ray from o (relative to the box's centre) against the half extents h.
        static bool Enter(Vector3 o, Vector3 d, Vector3 h, out float enter)
        {
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { h.x, h.y, h.z };
            enter = 0;
            float exit = float.MaxValue;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                inside &= Math.Abs(os[i]) < hs[i];
                if (ds[i] == 0)
                {
                    if (Math.Abs(os[i]) > hs[i]) return false;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return !inside && enter <= exit;
        }
    }
}
