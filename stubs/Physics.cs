// Stand-in for Unity's touch input and a plain physics: a touch that begins sends OnMouseDown to the
// collider its ray enters first, and boxes that begin or stop overlapping get the trigger messages.
// Colliders are boxes along the world axes; there is no physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { W }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        /// <summary>(host) The touches of the next frame.</summary>
        public static void SetTouches(params Touch[] next) => touches = next;

        /// <summary>(host) A key pressed in the next frame.</summary>
        public static void PressKey(KeyCode key) => keys.Add(key);

        internal static void Clear()
        {
            touches = new Touch[0];
            keys.Clear();
        }
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Half extents use only the box's own localScale and ignore the parents' scale, which
        /// Unity's lossy scale includes.
        /// </summary>
        internal float Half(int axis) => size[axis] * transform.localScale[axis] / 2;
    }

    static class Physics
    {
        internal static readonly HashSet<(BoxCollider, BoxCollider)> overlaps = new HashSet<(BoxCollider, BoxCollider)>();

        internal static void Step()
        {
            List<BoxCollider> boxes = GameObject.All.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.comps.OfType<BoxCollider>()).Where(b => b.enabled).ToList();
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase != TouchPhase.Began || Camera.main == null) continue;
                Vector3 from = Camera.main.transform.position;
                Vector3 ray = Camera.main.Ray(Input.GetTouch(i).position);
                BoxCollider hit = boxes.Where(b => Enter(b, from, ray) >= 0).OrderBy(b => Enter(b, from, ray)).FirstOrDefault();
                if (hit != null) Player.Send(hit.gameObject, "OnMouseDown");
            }
            // Any two overlapping enabled boxes on different objects get trigger messages, with no
            // isTrigger or Rigidbody needed; Unity needs a trigger collider and a Rigidbody on one
            // side.
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>(
                from a in boxes from b in boxes where a.gameObject != b.gameObject && Overlap(a, b) select (a, b));
            foreach ((BoxCollider a, BoxCollider b) in now.Except(overlaps).ToList()) Player.Send(a.gameObject, "OnTriggerEnter", b);
            foreach ((BoxCollider a, BoxCollider b) in overlaps.Except(now).ToList()) Player.Send(a.gameObject, "OnTriggerExit", b);
            overlaps.Clear();
            overlaps.UnionWith(now);
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(pa[i] - pb[i]) >= a.Half(i) + b.Half(i)) return false;
            }
            return true;
        }

        // The distance along the ray at which it enters the box, or -1 when it misses.
        static float Enter(BoxCollider box, Vector3 from, Vector3 ray)
        {
            float near = 0, far = float.MaxValue;
            Vector3 centre = box.transform.position;
            for (int i = 0; i < 3; i++)
            {
                float low = centre[i] - box.Half(i), high = centre[i] + box.Half(i);
                if (Math.Abs(ray[i]) < 1e-6f)
                {
                    if (from[i] < low || from[i] > high) return -1;
                    continue;
                }
                float t1 = (low - from[i]) / ray[i], t2 = (high - from[i]) / ray[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }
}
