// Stand-in for the Unity engine: a toy physics of axis-aligned boxes, bodies that fall and land,
// and the contact messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public enum QueryTriggerInteraction
    {
        UseGlobal,
        Ignore,
        Collide
    }

    public class Collider : Component
    {
        private static int count;
        internal readonly int id = ++count;

        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 Half => Vector3.zero;
        internal virtual Vector3 Offset => Vector3.zero;
        internal Vector3 Center => transform.position + Offset;
        internal Vector3 Min => Center - Half;
        internal Vector3 Max => Center + Half;
        internal bool Live => !ended && enabled && gameObject.activeInHierarchy;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Boxes here stay axis-aligned and ignore the object's rotation and scale, unlike Unity's
        /// box colliders, which turn with their object.
        /// </summary>
        internal bool Overlaps(Collider other)
        {
            Vector3 a0 = Min, a1 = Max, b0 = other.Min, b1 = other.Max;
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 Half => size / 2f;
        internal override Vector3 Offset => center;
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// The size is fixed here at a 1 × 2 × 1 box, while Unity's CharacterController is a
        /// capsule set by its height and radius.
        /// </summary>
        internal override Vector3 Half => new Vector3(0.5f, 1f, 0.5f);

        public bool isGrounded { get; private set; }

        // Moves by motion and stands on a solid collider below.
        public void Move(Vector3 motion)
        {
            // Unity's Move slides along walls and ceilings, but this one only lifts the controller
            // onto a top it sinks into and passes through everything else.
            transform.position += motion;
            isGrounded = false;
            foreach (Collider other in Physics.Live())
            {
                if (other != this && !other.isTrigger && Overlaps(other) && Center.y > other.Max.y)
                {
                    transform.position += new Vector3(0, other.Max.y - Min.y, 0);
                    isGrounded = true;
                }
            }
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool useGravity = true;
        public float drag;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void MovePosition(Vector3 target)
        {
            // The body jumps to the target at once here, while Unity moves it during the next
            // physics step.
            transform.position = target;
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Impulse:
                    velocity += force / mass;
                    break;
                case ForceMode.VelocityChange:
                    velocity += force;
                    break;
                case ForceMode.Force:
                    velocity += force / mass * Time.fixedDeltaTime;
                    break;
                default:
                    velocity += force * Time.fixedDeltaTime;
                    break;
            }
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            AddForce(transform.rotation * force, mode);
        }

        public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddRelativeForce(new Vector3(x, y, z), mode);
        }

        internal bool Frozen(RigidbodyConstraints axis) => (constraints & axis) != 0;

        internal void Integrate(float dt)
        {
            if (useGravity)
            {
                velocity += Physics.gravity * dt;
            }
            velocity *= Math.Max(0f, 1f - drag * dt);
            Vector3 p = transform.position;
            Vector3 next = p + velocity * dt;
            transform.position = new Vector3(
                Frozen(RigidbodyConstraints.FreezePositionX) ? p.x : next.x,
                Frozen(RigidbodyConstraints.FreezePositionY) ? p.y : next.y,
                Frozen(RigidbodyConstraints.FreezePositionZ) ? p.z : next.z);
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        /// <summary>
        /// Only gameObject is given here, while Unity's Collision also carries contacts, the other
        /// collider and the relative velocity.
        /// </summary>
        internal Collision(Collider other)
        {
            Rigidbody rb = other.attachedRigidbody;
            gameObject = rb != null ? rb.gameObject : other.gameObject;
        }
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Gravity is fixed here, whereas Unity lets Physics.gravity be set.
        /// </summary>
        public static Vector3 gravity => new Vector3(0, -9.81f, 0);

        public static bool CheckSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore))
                {
                    continue;
                }
                Vector3 min = c.Min, max = c.Max;
                Vector3 d = position - new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
                if (d.magnitude <= radius)
                {
                    return true;
                }
            }
            return false;
        }

        internal static void Reset()
        {
            touching.Clear();
        }

        internal static List<Collider> Live()
        {
            var found = new List<Collider>();
            foreach (GameObject root in Host.roots.ToArray())
            {
                Collect(root.transform, found);
            }
            return found;
        }

        private static void Collect(Transform t, List<Collider> found)
        {
            if (!t.gameObject.activeSelf)
            {
                return;
            }
            foreach (Component c in t.gameObject.components)
            {
                if (c is Collider col && col.Live)
                {
                    found.Add(col);
                }
            }
            foreach (Transform child in t.children)
            {
                Collect(child, found);
            }
        }

        internal static void Step(float dt)
        {
            List<Collider> live = Live();
            foreach (GameObject root in Host.roots.ToArray())
            {
                foreach (Rigidbody rb in Bodies(root.transform))
                {
                    rb.Integrate(dt);
                }
            }

            // A body that meets a solid collider without a Rigidbody from above lands on its top.
            foreach (Collider c in live)
            {
                Rigidbody rb = c.attachedRigidbody;
                // Bodies here only land on colliders that have no Rigidbody and never push each
                // other, unlike Unity's rigidbodies, which collide with one another.
                if (rb == null || c.isTrigger || rb.Frozen(RigidbodyConstraints.FreezePositionY))
                {
                    continue;
                }
                foreach (Collider floor in live)
                {
                    if (!floor.isTrigger && floor.attachedRigidbody == null && c.Overlaps(floor) && c.Center.y > floor.Max.y)
                    {
                        rb.transform.position += new Vector3(0, floor.Max.y - c.Min.y, 0);
                        if (rb.velocity.y < 0f)
                        {
                            rb.velocity = new Vector3(rb.velocity.x, 0f, rb.velocity.z);
                        }
                    }
                }
            }

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || (ra != null && ra == rb) || !a.Overlaps(b))
                    {
                        continue;
                    }
                    var pair = a.id < b.id ? (a, b) : (b, a);
                    now.Add(pair);
                    Contact(pair, touching.Contains(pair) ? "Stay" : "Enter");
                }
            }
            foreach (var pair in touching)
            {
                if (!now.Contains(pair) && pair.Item1.Live && pair.Item2.Live)
                {
                    Contact(pair, "Exit");
                }
            }
            touching = now;
        }

        private static IEnumerable<Rigidbody> Bodies(Transform t)
        {
            if (!t.gameObject.activeSelf)
            {
                yield break;
            }
            Rigidbody rb = t.GetComponent<Rigidbody>();
            if (rb != null)
            {
                yield return rb;
            }
            foreach (Transform child in t.children.ToArray())
            {
                foreach (Rigidbody inner in Bodies(child))
                {
                    yield return inner;
                }
            }
        }

        private static void Contact((Collider a, Collider b) pair, string phase)
        {
            if (pair.a.isTrigger || pair.b.isTrigger)
            {
                Deliver(pair.a, "OnTrigger" + phase, pair.b);
                Deliver(pair.b, "OnTrigger" + phase, pair.a);
            }
            else
            {
                Deliver(pair.a, "OnCollision" + phase, new Collision(pair.b));
                Deliver(pair.b, "OnCollision" + phase, new Collision(pair.a));
            }
        }

        // To the collider's object and, where different, its Rigidbody's object.
        private static void Deliver(Collider c, string message, object arg)
        {
            var targets = new List<GameObject> { c.gameObject };
            Rigidbody rb = c.attachedRigidbody;
            if (rb != null && rb.gameObject != c.gameObject)
            {
                targets.Add(rb.gameObject);
            }
            foreach (GameObject go in targets)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    // Only started, enabled behaviours hear contacts here, while Unity sends
                    // collision and trigger events to disabled MonoBehaviours too.
                    if (mb.started && mb.enabled && !mb.ended)
                    {
                        Host.Send(mb, message, arg);
                    }
                }
            }
        }
    }
}
