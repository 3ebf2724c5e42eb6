// Stand-in for UnityEngine's colliders, Rigidbody and Physics (Unity 4), done plainly: every collider is
// a bounding sphere at its transform, the ground is the plane y = 0, and bodies move by their velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, VelocityChange }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center = Vector3.zero;

        internal virtual float Extent { get { return 0f; } }

        internal float Radius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return Extent * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal Vector3 Center { get { return transform.TransformPoint(center); } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Extent { get { return radius; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override float Extent { get { return Math.Max(size.x, Math.Max(size.y, size.z)) / 2f; } }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public bool detectCollisions = true;
        public bool isGrounded { get; private set; }

        internal override float Extent { get { return Math.Max(radius, height / 2f); } }

        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0f;
            if (isGrounded) p.y = 0f;
            transform.position = p;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public float mass = 1f;
        public bool isKinematic;
        public bool useGravity = true;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode.VelocityChange ? force : force * (Time.fixedDeltaTime / mass);
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance > explosionRadius) return;
            Vector3 direction = distance > 1e-4f ? away / distance : Vector3.up;
            AddForce(direction * (explosionForce * (1f - distance / explosionRadius)), ForceMode.Force);
        }

        internal void Step(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += new Vector3(0f, -9.81f, 0f) * dt;
            Vector3 p = transform.position + velocity * dt;
            if (p.y < 0f)
            {
                p.y = 0f;
                velocity.y = 0f;
            }
            transform.position = p;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
    }

    public static class Physics
    {
        static readonly HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        static IEnumerable<Collider> Colliders()
        {
            return Engine.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Collider>())
                .Where(c => c.enabled && !c.destroyed);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c => Vector3.Distance(c.Center, position) <= radius + c.Radius).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, Mathf.Infinity);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            bool found = false;
            foreach (Collider c in Colliders())
            {
                Vector3 oc = c.Center - origin;
                float r = c.Radius, along = Vector3.Dot(oc, d), off = oc.sqrMagnitude - along * along;
                if (oc.sqrMagnitude <= r * r || along < 0f || off > r * r) continue;
                float t = along - (float)Math.Sqrt(r * r - off);
                if (t > distance) continue;
                distance = t;
                found = true;
                hitInfo = new RaycastHit { collider = c };
            }
            return found;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
            ignored.Add(Tuple.Create(collider1, collider2));
            ignored.Add(Tuple.Create(collider2, collider1));
        }

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        // One physics step: bodies move, then pairs that begin, go on or stop touching get their messages.
        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Engine.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Rigidbody>()).ToArray())
                rb.Step(dt);
            Collider[] all = Colliders().ToArray();
            var now = new HashSet<Tuple<Collider, Collider>>();
            var messages = new List<System.Action>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || ignored.Contains(Tuple.Create(a, b))) continue;
                    // Overlapping solid colliders only raise messages here; they never push each
                    // other apart or change velocity. Unity resolves the contact.
                    if (Vector3.Distance(a.Center, b.Center) > a.Radius + b.Radius) continue;
                    var pair = Tuple.Create(a, b);
                    bool was = touching.Contains(pair);
                    // Trigger messages here need no Rigidbody or CharacterController on either
                    // collider. Unity sends them only when one side has one.
                    if (a.isTrigger || b.isTrigger)
                    {
                        now.Add(pair);
                        string message = was ? "OnTriggerStay" : "OnTriggerEnter";
                        messages.Add(() => { Send(a, message, b); Send(b, message, a); });
                    }
                    else if (a.rigidbody || b.rigidbody)
                    {
                        now.Add(pair);
                        // Only OnCollisionEnter is sent, never OnCollisionStay or OnCollisionExit,
                        // and a kinematic Rigidbody on either side is enough. Unity sends all
                        // three messages and needs a non-kinematic Rigidbody on at least one side.
                        if (!was) messages.Add(() => { Hit(a, b); Hit(b, a); });
                    }
                }
            }
            foreach (var pair in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
            {
                Collider a = pair.Item1, b = pair.Item2;
                messages.Add(() => { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); });
            }
            touching = now;
            foreach (System.Action m in messages) m();
        }

        static void Hit(Collider self, Collider other)
        {
            Send(self, "OnCollisionEnter", new Collision { gameObject = other.gameObject, collider = other });
        }

        // Physics messages reach disabled scripts too, as in the engine, but not destroyed or inactive ones.
        static void Send(Collider self, string message, object value)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour b in self.gameObject.GetComponents<MonoBehaviour>())
                if (b.awoken && !b.destroyed) Engine.Call(b, message, value);
        }
    }
}
