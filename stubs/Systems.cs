// A stand-in for the Unity engine, not the engine: GUI, input, screen, resources, preferences,
// application, audio, camera and physics, plain but working from their input. Only what src/ and
// example/ call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture2D : Object
    {
    }

    [Serializable]
    public class GUIStyleState
    {
        public Texture2D background;
    }

    [Serializable]
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
    }

    /// <summary>
    /// No renderer: DrawTexture records the texture's name for the frame. A click, at its GUI
    /// point (y from the top), hits a rect offset by the open groups.
    /// </summary>
    public static class GUI
    {
        public static readonly List<string> drawn = new List<string>();
        public static bool enabled = true;
        static readonly Stack<Vector2> groups = new Stack<Vector2>();

        static Vector2 offset => groups.Count > 0 ? groups.Peek() : default;

        public static void DrawTexture(Rect position, Texture2D image) => drawn.Add(image ? image.name : "null");
        public static void BeginGroup(Rect position) => groups.Push(new Vector2(offset.x + position.x, offset.y + position.y));
        public static void EndGroup() => groups.Pop();
        public static bool Button(Rect position, string text, GUIStyle style) => Clicked(position);
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) => Clicked(position) ? !value : value;

        static bool Clicked(Rect rect)
        {
            float x = Input.mousePosition.x - offset.x - rect.x, y = Screen.height - Input.mousePosition.y - offset.y - rect.y;
            return enabled && Input.mouseButtonDown && x >= 0 && x < rect.width && y >= 0 && y < rect.height;
        }
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
    }

    /// <summary>
    /// Held by the host: keys down and the click for one frame, axes, the mouse and touches.
    /// </summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static bool mouseButtonDown;
        public static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public static class Resources
    {
        /// <summary>
        /// A texture named path where Resources/path.png ships beside the program, else null.
        /// </summary>
        public static Object Load(string path) =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = path } : null;
    }

    /// <summary>
    /// String values in a file per user, read at the first Get and written at Save.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", "playerprefs.txt");
        static Dictionary<string, string> values;

        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadLines(file).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out string value) ? value : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, Values.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }

    /// <summary>
    /// Prints what was asked; the host ends after Quit.
    /// </summary>
    public static class Application
    {
        public static string loadedLevelName;
        public static bool isQuitting;

        public static void LoadLevel(string name)
        {
            Console.WriteLine("LoadLevel " + name);
            loadedLevelName = name;
        }

        public static void LoadLevel(int index) => LoadLevel(index.ToString());
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            Console.WriteLine("Quit");
            isQuitting = true;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Component
    {
        public float pitch = 1;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    /// <summary>
    /// Orthographic, looking along its transform's forward.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return transform.position + transform.right * ((position.x - Screen.width / 2f) * unit)
                + transform.up * ((position.y - Screen.height / 2f) * unit) + transform.forward * position.z;
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward);
    }

    /// <summary>
    /// A box of the size and centre that the scene sets.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1), center;

        public Bounds bounds => new Bounds { center = transform.position + center, size = size };
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, centerOfMass;
        public float drag, mass = 1;
    }

    public class WheelCollider : Component
    {
        public float radius = 0.5f, rpm, steerAngle, motorTorque;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest collider box that the ray enters within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (var collider in Engine.objects.SelectMany(o => o.components).OfType<Collider>())
            {
                Bounds box = collider.bounds;
                float enter = 0, exit = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    float origin = ray.origin[axis], direction = ray.direction[axis];
                    if (Mathf.Abs(direction) < 1e-6f)
                    {
                        if (origin < box.min[axis] || origin > box.max[axis])
                            exit = -1;
                        continue;
                    }
                    float near = (box.min[axis] - origin) / direction, far = (box.max[axis] - origin) / direction;
                    enter = Math.Max(enter, Math.Min(near, far));
                    exit = Math.Min(exit, Math.Max(near, far));
                }
                if (enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.transform = collider.transform;
                    hitInfo.point = ray.origin + ray.direction * enter;
                }
            }
            return hitInfo.transform;
        }

        /// <summary>
        /// Drives each body along its forward axis by its wheels' motor torque, slows it by its
        /// drag, moves it, and turns the wheels with its forward speed. No gravity, no steering.
        /// </summary>
        internal static void Step()
        {
            foreach (var body in Engine.objects.Select(o => o.GetComponent<Rigidbody>()).Where(b => b))
            {
                Vector3 forward = body.transform.forward;
                var wheels = body.gameObject.components.OfType<WheelCollider>().ToList();
                foreach (var wheel in wheels)
                    body.velocity += forward * (wheel.motorTorque / (wheel.radius * body.mass) * Time.deltaTime);
                body.velocity = body.velocity * (1 - body.drag * Time.deltaTime);
                body.transform.position += body.velocity * Time.deltaTime;
                foreach (var wheel in wheels)
                    wheel.rpm = Vector3.Dot(body.velocity, forward) / (2 * Mathf.PI * wheel.radius) * 60;
            }
        }
    }
}
