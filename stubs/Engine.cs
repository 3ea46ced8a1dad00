// Stand-in for the Unity engine's core (UnityEngine.dll), which runs only inside Unity's editor and player and
// can't run here. It keeps the loaded scene, and Engine is the player loop that the start drives: Awake, Start,
// FixedUpdate on scaled time, Update, then invokes and animations on scaled game time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Only the object's own components are copied and the rotation is ignored; Unity also
        /// copies child objects and applies the given rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.tag = original.tag;
            clone.transform.position = position;
            clone.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                clone.Bind(component.Clone());
            }
            return clone;
        }

        /// <summary>
        /// Acts at once and only on a GameObject: given a component it removes nothing, while Unity
        /// destroys just that component, and Unity destroys either at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.scene.Remove(obj as GameObject);
            Engine.invokes.RemoveAll(p => p.script.gameObject == obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.scene.FirstOrDefault(go => go.activeSelf && go.name == name);
        }

        /// <summary>
        /// Only the flag changes, unlike Unity: no OnEnable or OnDisable is sent, and an object
        /// under an inactive parent still counts as active.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            foreach (RequireComponent required in typeof(T).GetCustomAttributes<RequireComponent>())
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    Bind((Component)Activator.CreateInstance(required.type));
                }
            }
            return (T)Bind(new T());
        }

        internal Component Bind(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                found = found ?? child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>
        /// Reaches scripts on an inactive object too, which Unity does not; a missing receiver
        /// prints a line where Unity logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                received |= Engine.Call(script, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        public override string ToString()
        {
            return name + (activeSelf ? "" : " (inactive)") + ", tag " + tag + string.Concat(components.Select(c => "\n  " + c));
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }

        public override string ToString()
        {
            return GetType().Name;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public override string ToString()
        {
            return GetType().Name + (enabled ? "" : " (disabled)");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoke;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Pending { script = this, method = methodName, due = Engine.gameTime + time, rate = repeatRate });
        }

        internal override Component Clone()
        {
            MonoBehaviour clone = (MonoBehaviour)base.Clone();
            clone.awoke = clone.started = false;
            return clone;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Fixed world axes that ignore rotation, unlike Unity, where they turn with the transform.
        /// </summary>
        public Vector3 right => new Vector3(1, 0, 0);
        public Vector3 up => new Vector3(0, 1, 0);
        public Vector3 forward => new Vector3(0, 0, 1);

        /// <summary>
        /// Only adds to the parent's list; unlike Unity, the child is not taken out of an earlier
        /// parent's list.
        /// </summary>
        public void SetParent(Transform parent)
        {
            parent.children.Add(this);
        }

        public override string ToString()
        {
            return "position " + position + ", scale " + localScale;
        }
    }

    /// <summary>
    /// The player loop: one Frame is 0.02 s of real time.
    /// </summary>
    public static class Engine
    {
        const double frame = 0.02;
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static double gameTime;
        static double fixedTime;

        internal class Pending
        {
            public MonoBehaviour script;
            public string method;
            public double due;
            public double rate;
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return scene.Where(go => go.activeSelf).SelectMany(go => go.components.OfType<MonoBehaviour>());
        }

        /// <summary>
        /// Calls the named method, public or private, if the script has it; an exception is printed, as Unity logs it.
        /// </summary>
        internal static bool Call(MonoBehaviour script, string method, object value)
        {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
            {
                return false;
            }
            try
            {
                info.Invoke(script, info.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + " in " + script.GetType().Name + "." + method + ": " + e.InnerException.Message);
            }
            return true;
        }

        /// <summary>
        /// Awake on active objects not yet awake, including those made meanwhile, then Start on enabled scripts.
        /// </summary>
        public static void Settle()
        {
            MonoBehaviour next;
            while ((next = Scripts().FirstOrDefault(s => !s.awoke)) != null)
            {
                next.awoke = true;
                Call(next, "Awake", null);
            }
            while ((next = Scripts().FirstOrDefault(s => s.enabled && !s.started)) != null)
            {
                next.started = true;
                Call(next, "Start", null);
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour script in Scripts().ToArray())
            {
                if (scene.Contains(script.gameObject) && script.gameObject.activeSelf && script.enabled)
                {
                    Call(script, message, null);
                }
            }
        }

        public static void Frame()
        {
            Settle();
            double step = frame * Time.timeScale;
            Time.deltaTime = (float)step;
            for (fixedTime += step; fixedTime >= Time.fixedDeltaTime - 1e-6; fixedTime -= Time.fixedDeltaTime)
            {
                Send("FixedUpdate");
            }
            Send("Update");
            foreach (Animation animation in scene.SelectMany(go => go.components).OfType<Animation>())
            {
                animation.left -= step;
            }
            gameTime += step;
            Pending due;
            while ((due = invokes.Where(p => p.due <= gameTime + 1e-6).OrderBy(p => p.due).FirstOrDefault()) != null)
            {
                due.due += due.rate;
                if (due.rate <= 0)
                {
                    invokes.Remove(due);
                }
                Call(due.script, due.method, null);
            }
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frame); i++)
            {
                Frame();
            }
        }
    }
}
