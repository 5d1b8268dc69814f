// A stand-in for the Unity engine, not Unity: what the scripts and the host in example/ call.
// It draws nothing and plays no sound; its physics is boxes that fall, rest and touch.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    // Unity's objects equal null once destroyed.
    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Unity defers destruction to the end of the frame and also destroys child objects; this stub
    /// marks the object and its components destroyed at once and leaves children in the scene.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        obj.destroyed = true;
        obj.components.ForEach(c => c.destroyed = true);
        Engine.objects.Remove(obj);
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // Unity copies the whole object, including its scale, active state and children; this stub
        // copies only the tag and the components, so the copy has the default scale, is active and
        // has no children.
        var copy = new GameObject { tag = original.tag };
        copy.transform.position = position;
        copy.components.AddRange(original.components.Select(c => c.CopyTo(copy)));
        return copy;
    }

    public static T[] FindObjectsOfType<T>() => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new();

    // A prefab is an asset: only Instantiate puts copies of it in the scene.
    public GameObject(bool prefab = false)
    {
        transform = new Transform { gameObject = this };
        if (!prefab)
        {
            Engine.objects.Add(this);
        }
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => activeSelf = value;

    public bool CompareTag(string value) => tag == value;

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;
    internal int begun;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component CopyTo(GameObject obj)
    {
        var c = (Component)MemberwiseClone();
        c.gameObject = obj;
        return c;
    }
}

public class Transform
{
    public GameObject gameObject;
    public Vector3 position;
    public Vector3 localScale = new Vector3(1f, 1f, 1f);
    public Transform parent;

    public void SetParent(Transform value) => parent = value;
}

public class MonoBehaviour : Component
{
    // Calls the method every repeatRate seconds of game time, the first after time.
    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        var next = Engine.gameTime + time;
        Engine.timers.Add(() =>
        {
            for (; next <= Engine.gameTime && gameObject.activeInHierarchy; next += repeatRate)
            {
                Engine.Call(this, methodName);
            }
            return !destroyed;
        });
    }
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
}

public struct Quaternion
{
    public static Quaternion identity;
}

public static class Random
{
    static System.Random random = new();

    /// <summary>
    /// Unity's float Range can return max; NextDouble stays below 1, so here the result stays below
    /// max.
    /// </summary>
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
    public static float deltaTime;
    public static float timeScale = 1f;
}

public static class Application
{
    public static bool quit;

    public static void Quit() => quit = true;
}

public class Renderer : Component
{
    public Material material = new();
}

public class MeshRenderer : Renderer
{
}

public class Material
{
    public Vector2 mainTextureOffset;
}

public class AudioSource : Component
{
    public int played;

    public void Play() => played++;
}

public enum TouchPhase
{
    Began
}

public struct Touch
{
    public TouchPhase phase;
}

// The host sets the presses and touches of one frame.
public static class Input
{
    public static string buttonDown;
    public static Touch[] touches = new Touch[0];

    public static int touchCount => touches.Length;

    public static bool GetButtonDown(string buttonName) => buttonDown == buttonName;
}

public static class Physics2D
{
    public static Vector2 gravity = new Vector2(0f, -9.81f);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public bool isKinematic;
}

public class Collider2D : Component
{
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1f, 1f);
}

public class Collision2D
{
    public GameObject gameObject;
}

// Unity's player loop: the host sets the scenes' build list and calls Frame.
public static class Engine
{
    public static Action[] scenes;
    public static int loaded;
    internal static List<GameObject> objects = new();
    internal static List<Func<bool>> timers = new();
    internal static float gameTime, fixedTime;
    static HashSet<(Collider2D, Collider2D)> touching = new();
    const float step = 0.02f;

    static MonoBehaviour[] Scripts() => Object.FindObjectsOfType<MonoBehaviour>();

    internal static void Call(MonoBehaviour script, string method, params object[] args) =>
        script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);

    public static void Frame(float seconds)
    {
        // Awake for every new script, then Start.
        for (int stage = 1; stage <= 2; stage++)
        {
            // Unity calls Awake as soon as an object is created or loaded; here Awake and Start of
            // new scripts both wait for the next Frame.
            foreach (var s in Scripts().Where(s => s.begun < stage))
            {
                s.begun = stage;
                Call(s, stage == 1 ? "Awake" : "Start");
            }
        }
        for (fixedTime += seconds * Time.timeScale; fixedTime >= step; fixedTime -= step)
        {
            Time.deltaTime = step;
            Scripts().ToList().ForEach(s => Call(s, "FixedUpdate"));
            Physics();
        }
        Time.deltaTime = seconds * Time.timeScale;
        Scripts().ToList().ForEach(s => Call(s, "Update"));
        gameTime += Time.deltaTime;
        timers.RemoveAll(t => !t());
        Input.buttonDown = null;
        Input.touches = new Touch[0];
    }

    static bool Overlap(BoxCollider2D a, BoxCollider2D b)
    {
        Vector3 p = a.transform.position, q = b.transform.position;
        return Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2;
    }

    static void Physics()
    {
        var boxes = Object.FindObjectsOfType<BoxCollider2D>();
        foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
        {
            if (!body.isKinematic)
            {
                body.velocity += Physics2D.gravity * step;
            }
            body.transform.position.x += body.velocity.x * step;
            body.transform.position.y += body.velocity.y * step;
            var box = body.GetComponent<BoxCollider2D>();
            foreach (var solid in boxes.Where(b => !body.isKinematic && box != null && !b.isTrigger && b.GetComponent<Rigidbody2D>() == null && Overlap(box, b)))
            {
                // Rest against the side of the solid that the body came from.
                float y = solid.transform.position.y;
                body.transform.position.y = y + Math.Sign(body.transform.position.y - y) * (box.size.y + solid.size.y) / 2;
                body.velocity.y = 0f;
            }
        }
        HashSet<(Collider2D, Collider2D)> now = new();
        for (int i = 0; i < boxes.Length; i++)
        {
            for (int j = i + 1; j < boxes.Length; j++)
            {
                var (a, b) = (boxes[i], boxes[j]);
                if (!Overlap(a, b) || !now.Add((a, b)) || touching.Contains((a, b)))
                {
                    continue;
                }
                Contact(a, b);
                Contact(b, a);
            }
        }
        touching = now;
    }

    /// <summary>
    /// Unity sends these messages only when a Rigidbody2D is involved; this stub sends them for any
    /// two overlapping boxes, static ones included.
    /// </summary>
    static void Contact(Collider2D self, Collider2D other)
    {
        bool trigger = self.isTrigger || other.isTrigger;
        foreach (var s in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
        {
            Call(s, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? other : new Collision2D { gameObject = other.gameObject });
        }
    }
}
