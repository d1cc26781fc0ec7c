// A plain stand-in for the game engine, so that the scripts in src/ run here: objects and components.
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

        // A destroyed object tests false, as in the engine.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// The stub only queues the object here. Destroying a component merely flags it: the
        /// component stays in its object's list, so GetComponent still finds it, unlike Unity,
        /// which removes it.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.doomed.Add((obj, Time.time + t));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // Adds what [RequireComponent] names first, when the object lacks it.
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Exists(required.type.IsInstanceOfType))
                    AddComponent(required.type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // Calls the method, whatever its visibility, on each enabled script of an active object.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeSelf)
                return;
            // A script without that method is skipped in silence here, whereas Unity by default
            // logs an error that the message has no receiver.
            foreach (var script in components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList())
                script.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        internal object Call(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var args = method?.GetParameters().Length > 0 ? new[] { value } : null;
            return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        Vector3 upAxis = new Vector3(0, 1, 0);

        // Setting up turns the object; it reads back as a unit vector.
        public Vector3 up
        {
            get => upAxis;
            set => upAxis = value * (1f / (float)Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z));
        }

        /// <summary>
        /// The stub adds the move to the position in world axes, ignoring rotation, unlike Unity,
        /// which by default moves along the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation) => position += translation;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type requiredComponent) => type = requiredComponent;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute { }
}
