// Stand-in for Unity's physics (UnityEngine), plain: bodies, box colliders, joints, and the step
// that sends the trigger and collision messages between overlapping colliders. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        public void AddForce(float x, float y, float z) => velocity += new Vector3(x, y, z) * Physics.step;

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            var away = transform.position - explosionPosition;
            if (away.magnitude <= explosionRadius)
                velocity += away.normalized * (explosionForce * (1 - away.magnitude / explosionRadius) * Physics.step);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        // Its own body, else the nearest in its parents.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>()) return t.GetComponent<Rigidbody>();
                return null;
            }
        }

        internal virtual Vector3 extent => Vector3.one;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 extent => size;
    }

    public class FixedJoint : Component { }

    public class ConfigurableJoint : Component { }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    static class Physics
    {
        internal const float step = 0.02f;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<Transform, Vector3> lastPositions = new Dictionary<Transform, Vector3>();

        internal static void Reset()
        {
            touching.Clear();
            lastPositions.Clear();
        }

        internal static void Step(float deltaTime)
        {
            var active = Engine.objects.Where(o => o.activeInHierarchy).ToList();
            var colliders = active.SelectMany(o => o.components.OfType<Collider>()).ToList();
            var positions = new Dictionary<Transform, Vector3>();
            Vector3 Moved(Transform t)
            {
                positions[t] = t.position;
                return lastPositions.TryGetValue(t, out var last) ? t.position - last : Vector3.zero;
            }

            // A body moved through its transform, or through a collider of its own that has no
            // body, gets the velocity of that motion; a free body moves with its velocity.
            foreach (var body in active.SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
            {
                var moved = Moved(body.transform);
                foreach (var c in colliders.Where(c => c.gameObject != body.gameObject && c.attachedRigidbody == body))
                {
                    var colliderMoved = Moved(c.transform);
                    if (moved == Vector3.zero) moved = colliderMoved;
                }
                // Bodies have no gravity, drag or mass here, unlike Unity, where a body uses
                // gravity by default; a free body keeps its velocity.
                if (moved != Vector3.zero || body.isKinematic) body.velocity = moved / deltaTime;
                else body.transform.position += body.velocity * deltaTime;
                positions[body.transform] = body.transform.position;
            }
            lastPositions = positions;

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (colliders[i].attachedRigidbody == colliders[j].attachedRigidbody || !Overlap(colliders[i], colliders[j])) continue;
                    now.Add(pair);
                    Notify(pair, touching.Contains(pair) ? "Stay" : "Enter");
                }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Notify(pair, "Exit");
            touching = now;
        }

        /// <summary>
        /// Boxes are compared axis-aligned at their transform positions, with no center, scale or
        /// rotation, unlike Unity's BoxCollider, which honours all three.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            var apart = a.transform.position - b.transform.position;
            var reach = (a.extent + b.extent) * 0.5f;
            return Math.Abs(apart.x) < reach.x && Math.Abs(apart.y) < reach.y && Math.Abs(apart.z) < reach.z;
        }

        static void Notify((Collider a, Collider b) pair, string phase)
        {
            Send(pair.a, pair.b, phase);
            Send(pair.b, pair.a, phase);
        }

        // To the collider's own object and to the object of the body it belongs to.
        static void Send(Collider self, Collider other, string phase)
        {
            bool trigger = self.isTrigger || other.isTrigger;
            // Colliders that are not triggers get only the Enter message here and are never pushed
            // apart, whereas Unity also sends OnCollisionStay and OnCollisionExit and resolves the
            // contact.
            if (!self || !other || !trigger && phase != "Enter") return;
            var body = self.attachedRigidbody;
            var otherBody = other.attachedRigidbody;
            object argument = trigger ? other : new Collision { gameObject = otherBody ? otherBody.gameObject : other.gameObject };
            foreach (var target in new[] { self.gameObject, body ? body.gameObject : null }.Where(g => g).Distinct().ToList())
                if (self && other) target.Send((trigger ? "OnTrigger" : "OnCollision") + phase, argument, false);
        }
    }
}
