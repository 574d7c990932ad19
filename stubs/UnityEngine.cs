// Stand-in for the Unity engine (UnityEngine), which cannot be had here: a plain engine with the
// members that the game's scripts call. A scene is the GameObjects made with new GameObject(name);
// Engine, at the end, is the host's side: it loads scenes and runs frames, as Unity's player would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum Space { World, Self }
public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
/// <summary>
/// Unity's SystemLanguage names dozens of languages; this stub has only these three, so
/// Enum.GetNames on it yields just English, French and Unknown.
/// </summary>
public enum SystemLanguage { English, French, Unknown }

public struct Vector2
{
    public float x, y;
    public static readonly Vector2 zero = new Vector2(0, 0);
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2})");
}

public struct Vector3
{
    public float x, y, z;
    public static readonly Vector3 zero = new Vector3(0, 0, 0), one = new Vector3(1, 1, 1);
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    /// <summary>
    /// Each coordinate is compared exactly here, unlike Unity, whose Vector3 == also counts vectors
    /// a tiny distance apart as equal.
    /// </summary>
    public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public override bool Equals(object o) => o is Vector3 v && v == this;
    public override int GetHashCode() => HashCode.Combine(x, y, z);
    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

public struct Quaternion
{
    public float x, y, z, w;
    public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    private static Quaternion Turn(float degrees, float ax, float ay, float az)
    {
        var s = MathF.Sin(degrees * MathF.PI / 360);
        return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(degrees * MathF.PI / 360));
    }

    /// <summary>Turns about z, then x, then y, as Unity does.</summary>
    public static Quaternion Euler(float x, float y, float z) => Turn(y, 0, 1, 0) * Turn(x, 1, 0, 0) * Turn(z, 0, 0, 1);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        var u = new Vector3(q.x, q.y, q.z);
        var t = Cross(u, v) * 2;
        return v + t * q.w + Cross(u, t);
    }

    public override string ToString() => FormattableString.Invariant($"({x:F3}, {y:F3}, {z:F3}, {w:F3})");
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color white => new Color(1, 1, 1);
    public static Color green => new Color(0, 1, 0);
    public static bool operator ==(Color p, Color q) => p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a;
    public static bool operator !=(Color p, Color q) => !(p == q);
    public override bool Equals(object o) => o is Color c && c == this;
    public override int GetHashCode() => HashCode.Combine(r, g, b, a);
    public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
}

public struct Rect
{
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
    public override string ToString() => FormattableString.Invariant($"({x:0.#}, {y:0.#}, {width:0.#}x{height:0.#})");
}

public struct Matrix4x4
{
    private Vector3 t, s;
    private Quaternion r;
    public static readonly Matrix4x4 identity = TRS(Vector3.zero, Quaternion.identity, Vector3.one);
    public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { t = pos, r = q, s = s };
    private Vector3 MultiplyPoint(Vector3 p) => t + r * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
    internal Rect Apply(Rect rect)
    {
        var corner = MultiplyPoint(new Vector3(rect.x, rect.y, 0));
        return new Rect(corner.x, corner.y, rect.width * s.x, rect.height * s.y);
    }
}

public static class Mathf
{
    public static float Floor(float f) => MathF.Floor(f);
    public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    public static int Min(int a, int b) => Math.Min(a, b);
}

public static class Random
{
    private static readonly System.Random random = new System.Random();
    /// <summary>The upper bound left out.</summary>
    public static int Range(int min, int max) => random.Next(min, max);
    /// <summary>Both ends in.</summary>
    public static float Range(float min, float max) => min + (max - min) * (float)(random.Next() / (double)(int.MaxValue - 1));
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Time
{
    public static float time, deltaTime;
}

public static class Screen
{
    public static int width = 1024, height = 600;
}

public static class Application
{
    /// <summary>
    /// Only English and French are told apart, from the current UI culture, and any other language
    /// gives Unknown; Unity maps the system's language to its own member.
    /// </summary>
    public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
    {
        "en" => SystemLanguage.English,
        "fr" => SystemLanguage.French,
        _ => SystemLanguage.Unknown,
    };
    /// <summary>The scene ends at the end of the frame, and the host's builder of that name lays out the next.</summary>
    public static void LoadLevel(string name) => Engine.pending = name;
    public static void Quit() => Engine.running = false;
}

public struct Touch
{
    public Vector2 position, deltaPosition;
    public float deltaTime;
    public TouchPhase phase;
}

/// <summary>Fed by the host, in screen pixels with y from the bottom; a press and touches last one frame.</summary>
public static class Input
{
    public static Touch[] touches = new Touch[0];
    public static Vector3 mousePosition;
    public static bool press;
    public static int touchCount => touches.Length;
    public static Touch GetTouch(int index) => touches[index];
    /// <summary>
    /// Only the name Fire1 answers, true in a frame the host pressed, while Unity reads the buttons
    /// set up in its Input Manager.
    /// </summary>
    public static bool GetButtonDown(string buttonName) => press && buttonName == "Fire1";
}

public class Object
{
    public string name;

    /// <summary>A live copy of a GameObject with copies of its components, whose Awake then runs.</summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        // The original must be a GameObject or the cast throws; Unity also takes a component,
        // copying its object and returning the copied component.
        var from = (GameObject)original;
        var copy = new GameObject(from.name + "(Clone)") { layer = from.layer };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (var c in from.components) copy.components.Add(c.Copy(copy));
        foreach (var c in copy.components.ToList()) Engine.Call(c, "Awake");
        return copy;
    }

    public static void Destroy(Object obj)
    {
        // Removal happens at once here, with no OnDestroy, while Unity delays destruction until
        // after the current Update loop and calls OnDestroy.
        if (obj is Component c) c.gameObject.components.Remove(c);
        else Engine.objects.Remove((GameObject)obj);
    }
}

public class GameObject : Object
{
    public int layer;
    public readonly Transform transform;
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        // The transform is not put in components, so GetComponent<Transform>() gives null here,
        // while Unity returns the object's Transform.
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }

    /// <summary>How a host builds a scene: Awake runs at once on a live object, not on a prefab.</summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        if (Engine.objects.Contains(this)) Engine.Call(c, "Awake");
        return c;
    }

    public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
    public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
    public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    /// <summary>Calls the named method, with its value, on each component that has it.</summary>
    public void SendMessage(string methodName, object value = null)
    {
        // An object whose components lack the method is passed over silently; Unity's SendMessage
        // by default logs an error when nothing receives it.
        foreach (var c in components.ToList()) Engine.Call(c, methodName, value);
    }
}

public class Component : Object
{
    internal bool started;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public Renderer renderer => gameObject.GetComponent<Renderer>();
    public AudioSource audio => gameObject.GetComponent<AudioSource>();
    public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

    internal virtual Component Copy(GameObject owner)
    {
        var c = (Component)MemberwiseClone();
        c.gameObject = owner;
        c.started = false;
        return c;
    }
}

public class MonoBehaviour : Component
{
    public static void print(object message) => Console.WriteLine(message);
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;

    public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
    {
        var turn = Quaternion.Euler(xAngle, yAngle, zAngle);
        rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
    }
}

public class Material : Object
{
    public Color color = Color.white;
}

public class Renderer : Component
{
    public Material material = new Material();

    internal override Component Copy(GameObject owner)
    {
        var r = (Renderer)base.Copy(owner);
        r.material = new Material { color = material.color };
        return r;
    }
}

public class AudioClip : Object
{
}

/// <summary>A device stand-in: a sound played is written to standard output.</summary>
public class AudioSource : Component
{
    /// <summary>Played when the source starts, as Unity's Play On Awake.</summary>
    public AudioClip clip;
    public float pitch = 1;

    public void Start()
    {
        if (clip != null) PlayOneShot(clip);
    }

    public void PlayOneShot(AudioClip clip) => Console.WriteLine(FormattableString.Invariant($"sound {clip?.name} (pitch {pitch:F2})"));
}

/// <summary>A box centred on its object.</summary>
public class Collider : Component
{
    public Vector3 size = Vector3.one;
}

/// <summary>A plain top-down camera over its position, looking down -y.</summary>
public class Camera : Component
{
    public float pixelsPerUnit = 50;
    public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

    /// <summary>
    /// The camera's rotation and projection are ignored: each pixel gives a straight-down ray,
    /// offset from the screen centre at 1/pixelsPerUnit units a pixel, while Unity projects through
    /// the camera's view.
    /// </summary>
    public Ray ScreenPointToRay(Vector3 p) => new Ray(
        new Vector3(transform.position.x + (p.x - Screen.width / 2f) / pixelsPerUnit, transform.position.y,
            transform.position.z + (p.y - Screen.height / 2f) / pixelsPerUnit),
        new Vector3(0, -1, 0));
}

public class GUIText : Component
{
}

public class Texture2D : Object
{
}

public class GUISkin : Object
{
}

public class TextAsset : Object
{
    public string text;
}

public static class Resources
{
    /// <summary>The TextAsset of the data file of that name shipped under Resources/ beside the program.</summary>
    public static Object Load(string path)
    {
        var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        var file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
        return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
    }
}

public struct Ray
{
    public Vector3 origin, direction;
    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit
{
    public Vector3 point;
    public Collider collider;
    public Transform transform => collider.transform;
}

public static class Physics
{
    /// <summary>The nearest box Collider along the ray within maxDistance.</summary>
    public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
    {
        static float Axis(Vector3 v, int k) => k == 0 ? v.x : k == 1 ? v.y : v.z;
        hit = default;
        var found = false;
        // Each collider is an axis-aligned box here, whatever its rotation or layer, and a ray
        // starting inside one hits it at distance 0; Unity skips the Ignore Raycast layer by
        // default and misses colliders containing the origin.
        foreach (var c in Engine.objects.SelectMany(o => o.components.OfType<Collider>()))
        {
            float near = 0, far = maxDistance;
            for (var k = 0; k < 3; k++)
            {
                float o = Axis(ray.origin, k), d = Axis(ray.direction, k);
                float low = Axis(c.transform.position, k) - Axis(c.size, k) / 2, high = low + Axis(c.size, k);
                if (d == 0)
                {
                    if (o < low || o > high) far = -1;
                    continue;
                }
                near = Math.Max(near, Math.Min((low - o) / d, (high - o) / d));
                far = Math.Min(far, Math.Max((low - o) / d, (high - o) / d));
            }
            if (near > far) continue;
            found = true;
            maxDistance = near;
            hit = new RaycastHit { collider = c, point = ray.origin + ray.direction * near };
        }
        return found;
    }
}

/// <summary>What a GUI control drew: its kind, its screen rectangle after GUI.matrix, its text or texture name.</summary>
public record Drawn(string kind, Rect rect, string text);

/// <summary>Controls record what they draw each frame in drawn, the screen; y counts from the top.</summary>
public static class GUI
{
    public delegate void WindowFunction(int id);
    public static readonly List<Drawn> drawn = new List<Drawn>();
    public static Matrix4x4 matrix;
    public static GUISkin skin;
    public static Color color;
    public static int depth;
    private static Vector2 offset;
    private static readonly Stack<Vector2> scrolls = new Stack<Vector2>();

    internal static void Reset()
    {
        matrix = Matrix4x4.identity;
        color = Color.white;
        offset = Vector2.zero;
    }

    private static Rect Add(string kind, Rect rect, string text)
    {
        var place = matrix.Apply(new Rect(rect.x + offset.x, rect.y + offset.y, rect.width, rect.height));
        drawn.Add(new Drawn(kind, place, color.a < 1 ? FormattableString.Invariant($"{text} alpha {color.a:F2}") : text));
        return place;
    }

    private static bool Pressed(Rect place) => Input.press && place.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));

    public static bool Button(Rect position, string text) => Pressed(Add("Button", position, text));
    public static void Label(Rect position, string text) => Add("Label", position, text);
    public static void DrawTexture(Rect position, Texture2D image) => Add("DrawTexture", position, image?.name);
    /// <summary>
    /// scaleMode, alphaBlend and imageAspect are ignored and the texture fills the rectangle,
    /// unlike Unity, which fits it by the scale mode.
    /// </summary>
    public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) => DrawTexture(position, image);

    public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
    {
        Add("Window", clientRect, text);
        var outside = offset;
        offset = new Vector2(outside.x + clientRect.x, outside.y + clientRect.y);
        func(id);
        offset = outside;
        return clientRect;
    }

    public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
    {
        Add("ScrollView", position, FormattableString.Invariant($"at {scrollPosition}"));
        scrolls.Push(offset);
        offset = new Vector2(offset.x + position.x - scrollPosition.x, offset.y + position.y - scrollPosition.y);
        return scrollPosition;
    }

    public static void EndScrollView() => offset = scrolls.Pop();

    /// <summary>Returns the cell pressed, else the selection given.</summary>
    public static int SelectionGrid(Rect position, int selected, Texture2D[] images, int xCount)
    {
        var rows = (images.Length + xCount - 1) / xCount;
        float w = position.width / xCount, h = position.height / rows;
        var result = selected;
        for (var i = 0; i < images.Length; i++)
        {
            var cell = new Rect(position.x + i % xCount * w, position.y + i / xCount * h, w, h);
            if (Pressed(Add("SelectionGrid", cell, (i == selected ? "*" : "") + images[i]?.name))) result = i;
        }
        return result;
    }
}

/// <summary>
/// Not part of Unity: the host's side of this stand-in. Begin loads the first scene; each Frame (a
/// fixed step of 1/50 s) runs Start before a component's first Update, then every Update, then the
/// mouse messages, then every OnGUI; LoadLevel swaps the scene at the end of the frame.
/// </summary>
public static class Engine
{
    public const float step = 0.02f;
    public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
    public static readonly List<GameObject> objects = new List<GameObject>();
    public static string level, pending;
    public static bool running;
    private static int frames;
    private static GameObject hovered;

    public static void Begin(string first)
    {
        frames = 0;
        Time.time = 0;
        running = true;
        Input.press = false;
        Input.touches = new Touch[0];
        Load(first);
    }

    private static void Load(string name)
    {
        objects.Clear();
        hovered = null;
        pending = null;
        level = name;
        levels[name]();
    }

    /// <summary>An object that scripts are handed to copy: it is not live, only its copies run.</summary>
    public static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        objects.Remove(prefab);
        return prefab;
    }

    public static void Run(float seconds)
    {
        for (var n = (int)Math.Round(seconds / step); n > 0 && running; n--) Frame();
    }

    public static void Frame()
    {
        Time.time = ++frames * step;
        Time.deltaTime = step;
        var live = objects.ToList();
        foreach (var c in live.SelectMany(o => o.components.ToList()).Where(c => !c.started).ToList())
        {
            c.started = true;
            Call(c, "Start");
        }
        // Only Start, Update, the mouse messages and OnGUI are sent; FixedUpdate and LateUpdate,
        // which Unity calls, never run here.
        foreach (var c in live.SelectMany(o => o.components.ToList()).Where(c => c.started).ToList()) Call(c, "Update");
        Pointer();
        GUI.drawn.Clear();
        foreach (var c in objects.SelectMany(o => o.components).Where(c => c.started).ToList())
        {
            GUI.Reset();
            // OnGUI runs once a frame here, where Unity calls it once for each GUI event, several
            // times a frame.
            Call(c, "OnGUI");
        }
        Input.press = false;
        Input.touches = new Touch[0];
        if (pending != null) Load(pending);
    }

    private static void Pointer()
    {
        GameObject over = null;
        if (Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit)) over = hit.collider.gameObject;
        if (over != hovered)
        {
            hovered?.SendMessage("OnMouseExit");
            over?.SendMessage("OnMouseEnter");
            hovered = over;
        }
        if (Input.press) over?.SendMessage("OnMouseDown");
    }

    /// <summary>Script methods are found by name, as Unity's messages are.</summary>
    internal static void Call(Component c, string method, object value = null)
    {
        var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
        // DoNotWrapExceptions lets a script's exception leave Frame and the host's loop, where
        // Unity logs it and goes on with the next call.
        m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
    }
}
