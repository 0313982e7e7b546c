// A plain stand-in for the Unity engine, which doesn't run here: only the members the game's scripts call, and
// the hooks a host needs (Application.scenes, Load, RunFrame and objects; Input.horizontal and keyDown;
// GUI.clicked, typed and lines) to register scenes, set input, run a frame and read what was drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 left => new Vector3(-1, 0, 0);

    public static Vector3 right => new Vector3(1, 0, 0);

    public static Vector3 up => new Vector3(0, 1, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
}

public struct Quaternion
{
    public float x, y, z, w;

    public static Quaternion identity => new Quaternion { w = 1 };
}

// Where a call draws is not kept: nothing is drawn.
public struct Rect
{
    public Rect(float x, float y, float width, float height)
    {
    }
}

public class Object
{
    public string name;

    // The original is a component of a prefab; its GameObject is copied into the running scene.
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        // Only a component can be passed here, while Unity also clones a GameObject; a GameObject
        // as original fails this cast.
        GameObject source = ((Component)original).gameObject;
        GameObject copy = new GameObject(source.name);
        copy.tag = source.tag;
        foreach (Component part in source.components)
        {
            Component made = part is Transform ? copy.transform : copy.AddComponent(part.GetType());
            // Only public instance fields are copied, as they stand, while Unity also copies
            // SerializeField fields and repoints references to the original's own parts at the
            // copy.
            foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                field.SetValue(made, field.GetValue(part));
            }
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy.components[source.components.IndexOf((Component)original)];
    }

    /// <summary>
    /// Destroying a component here marks its whole GameObject destroyed, while Unity removes only
    /// that component.
    /// </summary>
    public static void Destroy(Object obj)
    {
        (obj as GameObject ?? ((Component)obj).gameObject).destroyed = true;
    }
}

public class Material : Object
{
    public Material(string name)
    {
        this.name = name;
    }
}

public class GUISkin : Object
{
    public GUISkin(string name)
    {
        this.name = name;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";

    public Transform transform;

    public List<Component> components = new List<Component>();

    internal bool destroyed;

    // Like Unity, a new GameObject enters the running scene.
    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Application.objects.Add(this);
    }

    public Renderer renderer => components.OfType<Renderer>().FirstOrDefault();

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    internal Component AddComponent(Type type)
    {
        Component component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public Renderer renderer => gameObject.renderer;

    public Rigidbody rigidbody => gameObject.components.OfType<Rigidbody>().FirstOrDefault();

    public string tag => gameObject.tag;
}

public class Transform : Component
{
    public Vector3 position;

    public Vector3 localScale = new Vector3(1, 1, 1);

    public Quaternion rotation = Quaternion.identity;

    // Moves along the object's own axes: the translation is turned by the normalised rotation.
    public void Translate(Vector3 translation)
    {
        Quaternion q = rotation;
        float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        Vector3 axis = new Vector3(q.x / n, q.y / n, q.z / n);
        Vector3 t = Vector3.Cross(axis, translation) * 2;
        position = position + translation + t * (q.w / n) + Vector3.Cross(axis, t);
    }
}

public class Renderer : Component
{
    public Material material;
}

// A sphere of radius half of localScale.x.
public class Collider : Component
{
}

// Mass 1; velocity += (force + gravity) * deltaTime in each physics step.
public class Rigidbody : Component
{
    public bool useGravity = true;

    internal Vector3 velocity, force;

    public void AddForce(Vector3 force)
    {
        this.force = this.force + force;
    }
}

public class Camera : Component
{
    public float orthographicSize;

    /// <summary>
    /// The first live camera is taken whatever its tag, while Unity gives the first enabled camera
    /// tagged MainCamera.
    /// </summary>
    public static Camera main => Application.Live<Camera>().FirstOrDefault();

    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        // The camera is taken as orthographic and unturned, and z is returned unchanged, while
        // Unity puts the point z units in front of the camera.
        float halfWidth = orthographicSize * Screen.width / Screen.height;
        return new Vector3(transform.position.x + (position.x * 2 / Screen.width - 1) * halfWidth,
            transform.position.y + (position.y * 2 / Screen.height - 1) * orthographicSize, position.z);
    }
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        Application.repeats.Add(new Repeat { behaviour = this, method = methodName, due = Time.time + time, rate = repeatRate });
    }

    public void CancelInvoke(string methodName)
    {
        Application.repeats.RemoveAll(repeat => repeat.behaviour == this && repeat.method == methodName);
    }

    // Unity finds the scripts' methods by name; a destroyed object gets no more calls.
    internal void Call(string method, params object[] args)
    {
        // GetMethod finds public methods only, while Unity also calls message methods that are
        // private.
        MethodInfo info = GetType().GetMethod(method);
        if (info != null && !gameObject.destroyed)
        {
            info.Invoke(this, args);
        }
    }
}

class Repeat
{
    public MonoBehaviour behaviour;

    public string method;

    public float due, rate;
}

public static class Time
{
    public static float deltaTime = 0.02f;

    public static float time;
}

public static class Screen
{
    public static int width = 800, height = 600;
}

public static class Input
{
    // Set by the host for one frame: -1 while left is held, 1 while right is, and the key pressed.
    public static float horizontal;

    public static string keyDown;

    /// <summary>
    /// The axis jumps straight to the set value and an unknown axis name gives 0, while Unity
    /// smooths keyboard axes and throws for an axis not set up.
    /// </summary>
    public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;

    public static bool GetKeyDown(string name) => name == keyDown;
}

// Draws nothing: each call adds a line to what the frame drew.
public static class GUI
{
    public static GUISkin skin;

    public static List<string> lines = new List<string>();

    // Set by the host for one frame: the label of the button clicked and the text typed.
    public static string clicked, typed;

    public static void Box(Rect position, string text) => lines.Add(text);

    public static void Label(Rect position, string text) => lines.Add(text);

    public static bool Button(Rect position, string text)
    {
        lines.Add("[" + text + "]");
        return text == clicked;
    }

    public static string TextField(Rect position, string text, int maxLength)
    {
        if (typed != null)
        {
            text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
        }
        lines.Add("[" + text + "]");
        return text;
    }
}

// Keeps its keys in a plain text file, a line each: the key, a tab, the value.
public static class PlayerPrefs
{
    public static string path = "PlayerPrefs.txt";

    public static bool HasKey(string key) => Read().ContainsKey(key);

    public static int GetInt(string key)
    {
        int value;
        int.TryParse(GetString(key), out value);
        return value;
    }

    public static string GetString(string key) => Read().GetValueOrDefault(key, "");

    public static void SetInt(string key, int value) => SetString(key, value.ToString());

    public static void SetString(string key, string value)
    {
        Dictionary<string, string> keys = Read();
        keys[key] = value;
        File.WriteAllLines(path, keys.Select(pair => pair.Key + "\t" + pair.Value));
    }

    static Dictionary<string, string> Read()
    {
        if (!File.Exists(path))
        {
            return new Dictionary<string, string>();
        }
        return File.ReadAllLines(path).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1]);
    }
}

public static class Application
{
    // The host's scenes by build index, each building its objects in code.
    public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();

    // The running scene.
    public static List<GameObject> objects = new List<GameObject>();

    public static int loadedLevel = -1;

    internal static List<Repeat> repeats = new List<Repeat>();

    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    static HashSet<Renderer> seen = new HashSet<Renderer>();

    static int asked = -1;

    public static void LoadLevel(int index)
    {
        asked = index;
    }

    // Empties the running scene and builds the host's scene of that index.
    public static void Load(int index)
    {
        objects.Clear();
        repeats.Clear();
        touching.Clear();
        seen.Clear();
        loadedLevel = index;
        scenes[index]();
    }

    // Runs one frame in Unity's order, then clears the input.
    public static void RunFrame()
    {
        MonoBehaviour[] behaviours = Live<MonoBehaviour>();
        foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started))
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        Send(behaviours, "Update");
        // FixedUpdate runs once per frame here, while Unity runs it as many times as its fixed
        // step needs, possibly none.
        Send(behaviours, "FixedUpdate");
        foreach (Rigidbody body in Live<Rigidbody>())
        {
            body.velocity = body.velocity + (body.force + new Vector3(0, body.useGravity ? -9.81f : 0, 0)) * Time.deltaTime;
            body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            body.force = new Vector3(0, 0, 0);
        }
        foreach (Repeat repeat in repeats.Where(repeat => repeat.due <= Time.time + Time.deltaTime / 2).ToArray())
        {
            repeat.due += repeat.rate;
            repeat.behaviour.Call(repeat.method);
        }
        Collider[] colliders = Live<Collider>();
        for (int i = 0; i < colliders.Length; i++)
        {
            for (int j = i + 1; j < colliders.Length; j++)
            {
                Collider a = colliders[i], b = colliders[j];
                Vector3 d = a.transform.position + b.transform.position * -1;
                float reach = (a.transform.localScale.x + b.transform.localScale.x) / 2;
                if (d.x * d.x + d.y * d.y + d.z * d.z >= reach * reach)
                {
                    touching.Remove((a, b));
                }
                else if (!a.gameObject.destroyed && !b.gameObject.destroyed && touching.Add((a, b)))
                {
                    // Any two overlapping colliders get OnTriggerEnter here, while Unity needs one
                    // of them to be a trigger and one to have a Rigidbody.
                    Send(Behaviours(a), "OnTriggerEnter", b);
                    Send(Behaviours(b), "OnTriggerEnter", a);
                }
            }
        }
        Camera camera = Camera.main;
        if (camera != null)
        {
            Vector3 low = camera.ScreenToWorldPoint(new Vector3(0, 0, 0));
            Vector3 high = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
            foreach (Renderer renderer in Live<Renderer>())
            {
                Vector3 p = renderer.transform.position;
                if (p.x >= low.x && p.x <= high.x && p.y >= low.y && p.y <= high.y)
                {
                    seen.Add(renderer);
                }
                else if (seen.Remove(renderer))
                {
                    Send(Behaviours(renderer), "OnBecameInvisible");
                }
            }
        }
        GUI.lines.Clear();
        Send(behaviours, "OnGUI");
        objects.RemoveAll(gameObject => gameObject.destroyed);
        Time.time += Time.deltaTime;
        Input.horizontal = 0;
        Input.keyDown = GUI.clicked = GUI.typed = null;
        if (asked >= 0)
        {
            int index = asked;
            asked = -1;
            Load(index);
        }
    }

    internal static T[] Live<T>() => objects.Where(gameObject => !gameObject.destroyed).SelectMany(gameObject => gameObject.components).OfType<T>().ToArray();

    static MonoBehaviour[] Behaviours(Component component) => component.gameObject.components.OfType<MonoBehaviour>().ToArray();

    static void Send(MonoBehaviour[] behaviours, string method, params object[] args)
    {
        foreach (MonoBehaviour behaviour in behaviours)
        {
            behaviour.Call(method, args);
        }
    }
}
