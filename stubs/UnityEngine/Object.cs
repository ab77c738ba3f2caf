// Stand-in for the Unity engine: objects, components, behaviours and their messages, found by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // Set by Destroy; the object goes at the end of the frame and then equals null.
        internal bool pendingDestroy;
        internal bool destroyed;

        public virtual string name { get; set; }

        internal bool Live { get { return !pendingDestroy && !destroyed; } }

        public static void Destroy(Object obj)
        {
            if (!(obj is null))
            {
                obj.pendingDestroy = true;
                Engine.pending.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject owner = target as GameObject ?? ((Component)target).gameObject;
            owner.kept = true;
        }

        /// <summary>
        /// This stub ignores the rotation argument and copies component fields shallowly with
        /// MemberwiseClone, so lists and references stay shared with the original. Unity applies
        /// the rotation and remaps references inside the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.activeSelf = false;
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
            {
                copy.Attach(component.CloneFor());
            }
            copy.SetActive(original.activeSelf);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Active<T>().FirstOrDefault();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;

        // A new object joins the open scene, active.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            if (component is Canvas)
            {
                transform = new RectTransform { gameObject = this, position = transform.position };
            }
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (activeSelf && component is MonoBehaviour behaviour)
            {
                behaviour.Wake();
            }
        }

        /// <summary>
        /// Components marked by Destroy are skipped at once here, while in Unity they can still be
        /// found until the end of the frame.
        /// </summary>
        public T GetComponent<T>()
        {
            return components.Where(c => c.Live).OfType<T>().FirstOrDefault();
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        // Deactivating stops the object's coroutines; the first activation wakes its behaviours.
        public void SetActive(bool value)
        {
            activeSelf = value;
            // Only Awake and the clearing of coroutines happen here: this stub never sends
            // OnEnable or OnDisable, which Unity sends on activation and deactivation.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (value)
                {
                    behaviour.Wake();
                }
                else
                {
                    behaviour.routines.Clear();
                }
            }
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.LiveObjects().FirstOrDefault(o => o.activeSelf && o.CompareTag(tag));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }

        internal virtual Component CloneFor() { return (Component)MemberwiseClone(); }
    }

    /// <summary>
    /// Behaviour has no enabled flag here, so a behaviour runs whenever its object is active, while
    /// Unity also skips a disabled one.
    /// </summary>
    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Routine> routines = new List<Routine>();
        internal bool awoken;
        internal bool started;

        internal bool Runs { get { return Live && gameObject.Live && gameObject.activeSelf; } }

        public void StartCoroutine(IEnumerator routine)
        {
            Routine running = new Routine { body = routine };
            routines.Add(running);
            Advance(running);
        }

        internal void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.frame = Engine.frame;
            routine.resumeAt = Engine.time + (wait == null ? 0 : wait.seconds);
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
        }

        // Calls the named message, private or public, when this behaviour's class has one.
        internal void Send(string message, params object[] arguments)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : arguments, null);
            }
        }

        internal override Component CloneFor()
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneFor();
            copy.routines = new List<Routine>();
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }

    internal sealed class Routine
    {
        public IEnumerator body;
        public int frame;
        public double resumeAt;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        /// <summary>
        /// Only position and localScale enter this stub's TransformPoint; Unity also applies
        /// rotation and parents.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point)
        {
            return position + Vector3.Scale(localScale, point);
        }
    }

    public class RectTransform : Transform
    {
    }

    /// <summary>
    /// The host's side of the engine: runs frames and clears the world between runs.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pending = new List<Object>();
        internal static int frame;
        internal static double time;

        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(o => o.Live); }

        // A snapshot of the live components of type T on active objects.
        internal static List<T> Active<T>()
        {
            return LiveObjects().Where(o => o.activeSelf).SelectMany(o => o.components).Where(c => c.Live).OfType<T>().ToList();
        }

        // One frame: Start where due, trigger contacts, Update, coroutines, then removal of what was destroyed.
        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            frame++;
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
            {
                if (!behaviour.started && behaviour.Runs)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            Physics2D.SendContacts();
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
            {
                if (behaviour.Runs)
                {
                    behaviour.Send("Update");
                }
            }
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
            {
                foreach (Routine routine in behaviour.routines.ToList())
                {
                    if (behaviour.Runs && behaviour.routines.Contains(routine) && routine.frame < frame && routine.resumeAt <= time)
                    {
                        behaviour.Advance(routine);
                    }
                }
            }
            RemoveDestroyed();
        }

        internal static void RemoveDestroyed()
        {
            foreach (Object obj in pending.ToList())
            {
                obj.destroyed = true;
                GameObject owner = obj as GameObject ?? ((Component)obj).gameObject;
                IEnumerable<Component> gone = obj is GameObject ? owner.components.ToList() : new[] { (Component)obj };
                foreach (Component component in gone)
                {
                    component.destroyed = true;
                    owner.components.Remove(component);
                    (component as MonoBehaviour)?.routines.Clear();
                }
                if (obj is GameObject)
                {
                    objects.Remove(owner);
                }
            }
            pending.Clear();
        }

        /// <summary>
        /// Destroys every object and sets time, input, saved values and the scene back to a new start.
        /// </summary>
        public static void Reset()
        {
            pending.AddRange(objects);
            RemoveDestroyed();
            Physics2D.contacts.Clear();
            Time.timeScale = 1;
            Time.deltaTime = 0;
            time = 0;
            PlayerPrefs.DeleteAll();
            Input.Clear();
            SceneManagement.SceneManager.active = "";
        }
    }
}
