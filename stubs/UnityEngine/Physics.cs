// Stand-in for the Unity engine: box physics, contacts, raycasts and the orthographic camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box around transform.position, sized by localScale.</summary>
    public class Collider : Component
    {
        public bool isTrigger;

        /// <summary>
        /// The box stays on the world axes whatever the transform's rotation, where Unity's box
        /// collider turns with its transform.
        /// </summary>
        internal bool Overlaps(Vector3 at, Collider other)
        {
            Vector3 size = transform.localScale, otherSize = other.transform.localScale, otherAt = other.transform.position;
            for (int i = 0; i < 3; i++)
                if (Math.Abs(at[i] - otherAt[i]) >= (Math.Abs(size[i]) + Math.Abs(otherSize[i])) / 2 - 0.0001f) return false;
            return true;
        }
    }

    public sealed class BoxCollider : Collider { }

    /// <summary>
    /// A sphere is tested as the same box as any other collider here, not as a sphere as in Unity.
    /// </summary>
    public sealed class SphereCollider : Collider { }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1;

        /// <summary>Adds force / mass over one 0.02 s step to the velocity.</summary>
        public void AddForce(Vector3 force) { velocity = velocity + force * (Engine.FrameTime / mass); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
    }

    public sealed class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> contacts = Pairs(), triggers = Pairs();

        static List<Collider> Colliders() { return Engine.Live().Select(o => o.collider).Where(c => c != null).ToList(); }

        /// <summary>
        /// One frame: each moving body gets gravity and moves axis by axis; a move into a solid
        /// collider is not made and stops that axis. New contacts and trigger entries are sent to
        /// both objects.
        /// </summary>
        internal static void Step()
        {
            List<Collider> all = Colliders();
            var nowContacts = Pairs();
            var nowTriggers = Pairs();
            foreach (Rigidbody body in Engine.Live().Select(o => o.rigidbody).Where(b => b != null && !b.isKinematic).ToList())
            {
                body.velocity = body.velocity + gravity * Engine.FrameTime;
                Collider own = body.collider;
                Vector3 v = body.velocity;
                for (int axis = 0; axis < 3; axis++)
                {
                    if (v[axis] == 0) continue;
                    Vector3 next = body.transform.position;
                    next[axis] += v[axis] * Engine.FrameTime;
                    List<Collider> blocking = own == null || own.isTrigger ? new List<Collider>()
                        : all.Where(c => c.gameObject != own.gameObject && !c.isTrigger && own.Overlaps(next, c)).ToList();
                    if (blocking.Count == 0) { body.transform.position = next; continue; }
                    // The body moves up to the nearest blocker, so that it rests touching it.
                    Vector3 at = body.transform.position;
                    float direction = Math.Sign(v[axis]);
                    float touching = blocking.Select(c => c.transform.position[axis] - direction * (Math.Abs(c.transform.localScale[axis]) + Math.Abs(own.transform.localScale[axis])) / 2)
                        .OrderBy(t => t * direction).First();
                    if ((touching - at[axis]) * direction > 0) { at[axis] = touching; body.transform.position = at; }
                    v[axis] = 0;
                    foreach (Collider c in blocking) nowContacts.Add((own, c));
                }
                body.velocity = v;
                if (own != null)
                    foreach (Collider c in all.Where(c => c.gameObject != own.gameObject && (c.isTrigger || own.isTrigger) && own.Overlaps(own.transform.position, c)))
                        nowTriggers.Add((own, c));
            }
            // Only entry messages are sent; Unity also sends the Stay and Exit messages for
            // collisions and triggers.
            Enter(nowContacts, contacts, "OnCollisionEnter", other => new Collision { gameObject = other.gameObject });
            Enter(nowTriggers, triggers, "OnTriggerEnter", other => other);
            contacts = nowContacts;
            triggers = nowTriggers;
        }

        /// <summary>Sends the message to both objects of each pair that was not in touch in the last frame.</summary>
        static void Enter(HashSet<(Collider, Collider)> now, HashSet<(Collider, Collider)> before, string message, Func<Collider, object> about)
        {
            foreach (var (a, b) in now.Where(p => !before.Contains(p)))
            {
                Send(a, message, about(b));
                Send(b, message, about(a));
            }
        }

        /// <summary>A set in which (a, b) and (b, a) are one pair.</summary>
        static HashSet<(Collider, Collider)> Pairs() { return new HashSet<(Collider, Collider)>(new EitherOrder()); }

        sealed class EitherOrder : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) p, (Collider, Collider) q)
            {
                return ReferenceEquals(p.Item1, q.Item1) && ReferenceEquals(p.Item2, q.Item2) || ReferenceEquals(p.Item1, q.Item2) && ReferenceEquals(p.Item2, q.Item1);
            }

            public int GetHashCode((Collider, Collider) p) { return p.Item1.GetHashCode() ^ p.Item2.GetHashCode(); }
        }

        static void Send(Collider to, string message, object arg)
        {
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, message, arg);
        }

        /// <summary>The nearest collider, triggers included, that the ray along z crosses.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                Vector3 at = c.transform.position, size = c.transform.localScale;
                float distance = (at.z - Math.Abs(size.z) / 2 - ray.origin.z) * Math.Sign(ray.direction.z);
                if (Math.Abs(ray.origin.x - at.x) > Math.Abs(size.x) / 2 || Math.Abs(ray.origin.y - at.y) > Math.Abs(size.y) / 2) continue;
                if (distance < 0 || distance > maxDistance || distance >= best) continue;
                best = distance;
                hit.collider = c;
            }
            return hit.collider != null;
        }
    }

    /// <summary>An orthographic camera looking along +z.</summary>
    public sealed class Camera : Component
    {
        public float orthographicSize = 10;

        public static Camera main
        {
            get
            {
                GameObject o = GameObject.FindWithTag("MainCamera");
                return o == null ? null : o.GetComponent<Camera>();
            }
        }

        public static Camera mainCamera { get { return main; } }

        float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 at = transform.position;
            // The camera's rotation is ignored and the ray always points along +z, where Unity
            // turns it with the camera.
            return new Ray(new Vector3(at.x + (p.x - Screen.width / 2f) / PixelsPerUnit, at.y + (p.y - Screen.height / 2f) / PixelsPerUnit, at.z), new Vector3(0, 0, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 at = transform.position;
            return new Vector3((p.x - at.x) * PixelsPerUnit + Screen.width / 2f, (p.y - at.y) * PixelsPerUnit + Screen.height / 2f, p.z - at.z);
        }
    }
}
