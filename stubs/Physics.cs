// Stand-in for Unity's physics (part of the host engine, not rebuilt here): box colliders only,
// ray casts and box overlaps against them, and the trigger messages, with no simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Collider : Component {
        public bool isTrigger;
    }

    public class BoxCollider : Collider {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    /// <summary>
    /// This class is empty: an object with it never moves, unlike Unity, where a Rigidbody falls
    /// under gravity and is pushed by collisions. Here it only marks a body for Step.
    /// </summary>
    public class Rigidbody : Component { }

    public static class Physics {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // An oriented box in the world: its centre, its three axes and its half sizes along them.
        readonly struct Box {
            public readonly Vector3 center, half;
            public readonly Vector3[] axes;
            public readonly Quaternion rotation;
            public Box(Vector3 center, Vector3 half, Quaternion rotation) {
                this.center = center;
                this.half = half;
                this.rotation = rotation;
                axes = new[] { rotation * Vector3.right, rotation * Vector3.up, rotation * Vector3.forward };
            }
            public Box(BoxCollider c) : this(c.transform.position + c.transform.rotation * c.center, c.size / 2, c.transform.rotation) { }
            public float Reach(Vector3 axis) => MathF.Abs(half.x * Vector3.Dot(axes[0], axis)) + MathF.Abs(half.y * Vector3.Dot(axes[1], axis)) + MathF.Abs(half.z * Vector3.Dot(axes[2], axis));
            // Separating axis test: the boxes overlap unless some face or edge axis separates them.
            public bool Overlaps(Box other) {
                List<Vector3> tests = axes.Concat(other.axes).ToList();
                foreach (Vector3 a in axes) {
                    tests.AddRange(other.axes.Select(b => Vector3.Cross(a, b)));
                }
                foreach (Vector3 axis in tests.Where(t => Vector3.Dot(t, t) > 1e-6f)) {
                    if (MathF.Abs(Vector3.Dot(other.center - center, axis)) >= Reach(axis) + other.Reach(axis)) {
                        return false;
                    }
                }
                return true;
            }
        }

        static IEnumerable<BoxCollider> Boxes() => Engine.Objects.SelectMany(g => g.GetComponents(typeof(BoxCollider)).Cast<BoxCollider>()).ToList();

        // Nearest box on the mask's layers that the ray enters within maxDistance; triggers count.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (BoxCollider c in Boxes().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0)) {
                Box box = new Box(c);
                Quaternion inverse = Quaternion.Inverse(box.rotation);
                Vector3 o = inverse * (ray.origin - box.center), d = inverse * ray.direction;
                // Enter starts at 0, so a ray that starts inside a box hits it at distance 0,
                // unlike Unity, whose ray casts miss colliders that contain the ray's origin.
                float enter = 0, exit = maxDistance;
                float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { box.half.x, box.half.y, box.half.z };
                for (int i = 0; i < 3 && enter <= exit; i++) {
                    if (MathF.Abs(ds[i]) < 1e-9f) {
                        if (MathF.Abs(os[i]) > hs[i]) {
                            exit = -1;
                        }
                        continue;
                    }
                    float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                    enter = MathF.Max(enter, MathF.Min(t1, t2));
                    exit = MathF.Min(exit, MathF.Max(t1, t2));
                }
                if (enter <= exit && enter < hitInfo.distance) {
                    hitInfo = new RaycastHit { transform = c.transform, distance = enter };
                }
            }
            return hitInfo.transform != null;
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation) {
            Box box = new Box(center, halfExtents, orientation);
            return Boxes().Where(c => box.Overlaps(new Box(c))).ToArray();
        }

        static bool HasBody(Collider c) {
            for (Transform t = c.transform; t != null; t = t.parent) {
                if (t.GetComponent<Rigidbody>()) {
                    return true;
                }
            }
            return false;
        }

        // Unity's rule: boxes of different objects, one a trigger and one with a Rigidbody, send
        // OnTriggerEnter when they start to overlap and OnTriggerExit when they stop, to both sides.
        internal static void Step() {
            List<BoxCollider> boxes = Boxes().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++) {
                for (int j = i + 1; j < boxes.Count; j++) {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (a.transform.root != b.transform.root && (a.isTrigger || b.isTrigger) && (HasBody(a) || HasBody(b)) && new Box(a).Overlaps(new Box(b))) {
                        now.Add((a, b));
                    }
                }
            }
            // Only enter and exit messages are sent, unlike Unity, which also sends OnTriggerStay
            // on each frame the overlap lasts.
            foreach (var (a, b) in now.Where(p => !touching.Contains(p))) {
                Engine.Send(a.gameObject, "OnTriggerEnter", new object[] { b }, false);
                Engine.Send(b.gameObject, "OnTriggerEnter", new object[] { a }, false);
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2)) {
                Engine.Send(a.gameObject, "OnTriggerExit", new object[] { b }, false);
                Engine.Send(b.gameObject, "OnTriggerExit", new object[] { a }, false);
            }
            touching = now;
        }
    }
}
