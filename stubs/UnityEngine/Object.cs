// Stand-in for the Unity engine: scene objects, components and the frame loop that runs their
// messages. Only what the scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Clones the object and its components, field values copied; the clone starts active.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.tag = original.tag;
            clone.layer = original.layer;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            // MemberwiseClone copies fields shallowly and no child is cloned, so a field pointing
            // at one of the original's own components keeps pointing there. Unity clones the whole
            // hierarchy and remaps such references to the copies.
            foreach (Component component in original.components)
            {
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                copy.started = false;
                clone.components.Add(copy);
            }
            foreach (Component component in clone.components.ToList())
            {
                Engine.Send(component, "Awake");
            }
            return clone;
        }

        /// <summary>
        /// Destruction takes effect at once, so the object equals null on the very next line. Unity
        /// waits until after the current frame's update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject gameObject = (GameObject)obj;
            Engine.scene.Remove(gameObject);
            gameObject.transform.destroyed = true;
            foreach (Component each in gameObject.components)
            {
                each.destroyed = true;
            }
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                Destroy(child.gameObject);
            }
            gameObject.transform.SetParent(null);
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Engine.scene.Add(this);
        }

        public void SetActive(bool value)
        {
            // This only sets the flag, so no Awake or OnEnable runs when it turns true. Unity runs
            // them on activation.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            // The transform is not in this list, so asking for Transform gives null here, while
            // Unity returns the transform.
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public override string ToString()
        {
            return gameObject.name;
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(new Engine.Routine { owner = this, steps = routine });
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        private Vector3 worldPosition;
        private Quaternion worldRotation = Quaternion.identity;
        private Transform parent;
        internal List<Transform> children = new List<Transform>();

        /// <summary>
        /// Moving a transform carries its children along.
        /// </summary>
        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 delta = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children)
                {
                    child.position += delta;
                }
            }
        }

        /// <summary>
        /// Stored normalised, as Unity does with the quaternions it is given.
        /// </summary>
        public Quaternion rotation
        {
            get { return worldRotation; }
            // Children are neither turned nor moved by a new rotation, unlike Unity, where they
            // rotate with their parent.
            set
            {
                float length = (float)Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
                worldRotation = new Quaternion(value.x / length, value.y / length, value.z / length, value.w / length);
            }
        }

        public Vector3 up
        {
            get { return worldRotation * Vector3.up; }
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return worldRotation * direction;
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float fixedDeltaTime { get; internal set; } = 0.02f;
    }

    /// <summary>
    /// The host's part: what Unity's player loop does each frame.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
        }

        internal static List<GameObject> scene = new List<GameObject>();
        private static List<Routine> routines = new List<Routine>();

        /// <summary>
        /// One frame of 0.02 s: Start, FixedUpdate, the physics step, Update, then coroutines.
        /// </summary>
        public static void Step()
        {
            foreach (Component component in Live())
            {
                if (!component.started)
                {
                    component.started = true;
                    Send(component, "Start");
                }
            }
            foreach (Component component in Live())
            {
                Send(component, "FixedUpdate");
            }
            Physics2D.Step();
            foreach (Component component in Live())
            {
                Send(component, "Update");
            }
            foreach (Routine routine in routines.ToList())
            {
                // Only a destroyed owner ends a coroutine here. Unity also stops an object's
                // coroutines when it is deactivated.
                if (routine.owner == null)
                {
                    routines.Remove(routine);
                }
                else if (Time.time >= routine.resumeAt)
                {
                    routines.Remove(routine);
                    Resume(routine);
                }
            }
            Time.time += Time.deltaTime;
        }

        public static void Reset()
        {
            scene.Clear();
            routines.Clear();
            Physics2D.touching.Clear();
            Time.time = 0f;
        }

        internal static void Resume(Routine routine)
        {
            if (routine.steps.MoveNext())
            {
                routine.resumeAt = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0f);
                routines.Add(routine);
            }
        }

        internal static List<Component> Live()
        {
            return scene.Where(gameObject => gameObject.active).SelectMany(gameObject => gameObject.components).ToList();
        }

        /// <summary>
        /// Calls the component's method of that name, public or not, if it has one and still lives.
        /// </summary>
        internal static void Send(Component component, string message, params object[] arguments)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && !component.destroyed && component.gameObject.active)
            {
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Nothing reads this attribute, so AddComponent adds no required component, whereas Unity
        /// adds it too.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Unity draws rays and lines in its editor only; here they draw nothing.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 direction, Color color, float duration = 0f)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }
}
