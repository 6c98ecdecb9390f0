// A stand-in for the Unity engine, not the engine: the scene's objects and components, and the
// frame loop that the host (example/) runs. Only what src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static implicit operator bool(Object o) => (object)o != null;
    }

    public class GameObject : Object
    {
        public readonly List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Fills the null public fields of serializable non-Object classes, as Unity's serializer
        /// does, then calls Awake.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            foreach (var field in typeof(T).GetFields())
            {
                Type type = field.FieldType;
                if (!field.IsStatic && field.GetValue(component) == null && type.IsDefined(typeof(SerializableAttribute), false)
                    && type.GetConstructor(Type.EmptyTypes) != null && !type.IsSubclassOf(typeof(Object)))
                    field.SetValue(component, Activator.CreateInstance(type));
            }
            Engine.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * new Vector3(0, 1, 0);

        public Vector3 InverseTransformPoint(Vector3 position) => rotation.Undo(position - this.position);
    }

    /// <summary>
    /// The frame loop: the host resets the scene, builds it, then calls Frame once a frame.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        static GameObject hovered;

        public static void Reset(int width, int height)
        {
            objects.Clear();
            hovered = null;
            Screen.width = width;
            Screen.height = height;
            Input.mousePosition = default;
            AudioListener.pause = false;
            Application.isQuitting = false;
        }

        public static void Frame()
        {
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            SendMouseMessages();
            foreach (var behaviour in behaviours)
                Send(behaviour, "Update");
            Physics.Step();
            GUI.drawn.Clear();
            foreach (var behaviour in behaviours)
                Send(behaviour, "OnGUI");
            Input.keysDown.Clear();
            Input.mouseButtonDown = false;
        }

        internal static void Send(Component component, string message) =>
            component.GetType().GetMethod(message, Type.EmptyTypes)?.Invoke(component, null);

        static void Send(GameObject target, string message)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>())
                Send(behaviour, message);
        }

        /// <summary>
        /// A ray from the main camera through the mouse: OnMouseExit and OnMouseEnter when the
        /// object under it changes, OnMouseDown when the button goes down over one.
        /// </summary>
        static void SendMouseMessages()
        {
            Camera camera = Camera.main;
            if (!camera)
                return;
            RaycastHit hit;
            GameObject over = Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity) ? hit.transform.gameObject : null;
            if (over != hovered)
            {
                if (hovered)
                    Send(hovered, "OnMouseExit");
                if (over)
                    Send(over, "OnMouseEnter");
                hovered = over;
            }
            if (over && Input.mouseButtonDown)
                Send(over, "OnMouseDown");
        }
    }
}
