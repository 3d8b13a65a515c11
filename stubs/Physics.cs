// Stand-in for the game engine's physics (UnityEngine), done plainly: colliders are boxes along the
// world axes, raycasts test them, overlaps send the trigger and collision messages each frame, a
// CharacterController moves flat and reports the colliders it overlaps, and a non-kinematic
// Rigidbody drifts at its velocity. No gravity, no blocking, no solver.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        /// <summary>
        /// Finds only this object's Rigidbody; Unity also finds one on a parent.
        /// </summary>
        public Rigidbody attachedRigidbody => gameObject.GetComponent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        /// <summary>
        /// The box stays on the world axes and ignores scale; Unity's box turns and scales with its
        /// transform.
        /// </summary>
        internal Vector3 min => transform.position + center - size / 2;
        internal Vector3 max => transform.position + center + size / 2;
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float height { get; set; } = 2;

        /// <summary>
        /// Moves by the flat speed for this frame, while enabled, then sends OnControllerColliderHit
        /// for each solid collider of another object that the controller's box overlaps.
        /// </summary>
        public bool SimpleMove(Vector3 speed)
        {
            if (!enabled) return false;
            // Unlike Unity's SimpleMove, this adds no gravity and lets no collider stop the move,
            // and it returns true for enabled rather than grounded.
            var move = new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
            transform.position += move;
            var mid = transform.position + center;
            var half = new Vector3(0.5f, height / 2, 0.5f);
            foreach (var box in Physics.Boxes().Where(b => b.gameObject != gameObject && !b.isTrigger && Physics.Overlap(mid - half, mid + half, b.min, b.max)).ToList())
            {
                gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = box, controller = this, moveDirection = move.normalized });
            }
            return true;
        }
    }

    public class ControllerColliderHit
    {
        public CharacterController controller { get; internal set; }
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Vector3 moveDirection { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 velocity { get; set; }
        /// <summary>
        /// Ignores mass and uses deltaTime; Unity's default force mode divides by mass and uses the
        /// fixed step.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
    }

    /// <summary>A cloth simulation that does nothing.</summary>
    public class Cloth : Component { }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        internal static readonly HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        internal static IEnumerable<BoxCollider> Boxes() => Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled);

        internal static bool Overlap(Vector3 minA, Vector3 maxA, Vector3 minB, Vector3 maxB) =>
            minA.x < maxB.x && minB.x < maxA.x && minA.y < maxB.y && minB.y < maxA.y && minA.z < maxB.z && minB.z < maxA.z;

        /// <summary>The nearest box within the distance, leaving out a box that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction.normalized;
            float nearest = maxDistance;
            bool found = false;
            foreach (var box in Boxes())
            {
                Vector3 lo = box.min, hi = box.max;
                if (Overlap(origin, origin, lo, hi)) continue;
                float near = 0, far = float.MaxValue;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (d[i] == 0)
                    {
                        if (origin[i] < lo[i] || origin[i] > hi[i]) far = -1;
                        continue;
                    }
                    float t1 = (lo[i] - origin[i]) / d[i], t2 = (hi[i] - origin[i]) / d[i];
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (near <= far && near <= nearest)
                {
                    nearest = near;
                    hitInfo = new RaycastHit { collider = box, point = origin + d * near, distance = near };
                    found = true;
                }
            }
            return found;
        }

        /// <summary>One physics step: moves the free bodies, then sends Enter, Stay and Exit to both sides.</summary>
        internal static void Step()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>().Where(r => !r.isKinematic))
            {
                body.transform.position += body.velocity * Time.deltaTime;
            }
            var boxes = Boxes().ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    // Any two overlapping boxes count here, while Unity sends these messages only
                    // when one side has a Rigidbody.
                    if (boxes[i].gameObject != boxes[j].gameObject && Overlap(boxes[i].min, boxes[i].max, boxes[j].min, boxes[j].max)) now.Add((boxes[i], boxes[j]));
                }
            }
            var gone = contacts.Where(p => !now.Contains(p)).ToList();
            foreach (var pair in now) Send(pair, contacts.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in gone) Send(pair, "Exit");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Send((BoxCollider a, BoxCollider b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            Deliver(pair.a, pair.b);
            Deliver(pair.b, pair.a);

            void Deliver(BoxCollider to, BoxCollider other)
            {
                if (!to.gameObject.destroyed) to.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? other : new Collision { collider = other });
            }
        }
    }
}
