// Stand-in for the Unity engine: box colliders, their trigger contacts and raycasts in 2D.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual Vector2 Min { get { return transform.position; } }
        internal virtual Vector2 Max { get { return transform.position; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>
        /// The box ignores the transform's localScale here, while Unity scales a BoxCollider2D with
        /// its object.
        /// </summary>
        internal override Vector2 Min { get { return (Vector2)transform.position + offset - size / 2; } }
        internal override Vector2 Max { get { return (Vector2)transform.position + offset + size / 2; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static bool Overlap(Collider2D a, Collider2D b)
        {
            return a.Min.x < b.Max.x && b.Min.x < a.Max.x && a.Min.y < b.Max.y && b.Min.y < a.Max.y;
        }

        // Sends OnTriggerEnter2D to both objects of a pair that begins to overlap, and OnTriggerExit2D when it parts.
        internal static void SendContacts()
        {
            // Here every overlapping pair of colliders on different active objects gets trigger
            // messages, with no isTrigger or Rigidbody2D check and no OnTriggerStay2D. Unity sends
            // trigger messages only when a trigger collider and a Rigidbody2D are involved.
            List<Collider2D> colliders = Engine.Active<Collider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].gameObject != colliders[j].gameObject && Overlap(colliders[i], colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in contacts.Except(now).ToList())
            {
                contacts.Remove((a, b));
                Tell(a, b, "OnTriggerExit2D");
            }
            foreach ((Collider2D a, Collider2D b) in now.Except(contacts).ToList())
            {
                contacts.Add((a, b));
                Tell(a, b, "OnTriggerEnter2D");
            }
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.Runs) behaviour.Send(message, b);
            }
            foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.Runs) behaviour.Send(message, a);
            }
        }

        // The nearest collider that the segment meets; one that holds the origin is met at distance 0.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 unit = direction.normalized;
            Collider2D nearest = null;
            float nearestDistance = float.MaxValue;
            foreach (Collider2D collider in Engine.Active<Collider2D>())
            {
                float enter = 0;
                float exit = distance;
                for (int axis = 0; axis < 2 && enter <= exit; axis++)
                {
                    float start = axis == 0 ? origin.x : origin.y;
                    float step = axis == 0 ? unit.x : unit.y;
                    float min = axis == 0 ? collider.Min.x : collider.Min.y;
                    float max = axis == 0 ? collider.Max.x : collider.Max.y;
                    if (Math.Abs(step) < 1e-6f)
                    {
                        if (start < min || start > max) exit = -1;
                        continue;
                    }
                    float t1 = (min - start) / step;
                    float t2 = (max - start) / step;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter < nearestDistance)
                {
                    nearest = collider;
                    nearestDistance = enter;
                }
            }
            return new RaycastHit2D { collider = nearest };
        }
    }
}
