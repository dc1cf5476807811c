// A plain stand-in for the Unity engine, which can't run here.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    private float removedAt = float.PositiveInfinity;

    public static implicit operator bool(Object obj) => obj != null && Time.time < obj.removedAt;

    /// <summary>
    /// Destroy only records a removal time, and the bool conversion turns false once Time.time
    /// reaches it; Unity also destroys the object.
    /// </summary>
    public static void Destroy(Object obj, float t) => obj.removedAt = Time.time + t;
}

public class GameObject : Object
{
    public string name;
    public bool activeSelf = true;
    public Transform transform;
    private List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    public void SetActive(bool value) => activeSelf = value;

    public void SendMessage(string methodName, params object[] values)
    {
        foreach (Component component in components)
        {
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, values);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponents<T>().FirstOrDefault();

    public T GetComponentInChildren<T>() => new[] { GetComponent<T>() }.Concat(transform.children.Select(child => child.GetComponentInChildren<T>())).FirstOrDefault(found => found != null);
}

public class Transform : Component
{
    public Vector3 localScale = new Vector3(1, 1, 1);
    internal List<Transform> children = new();

    /// <summary>
    /// This only adds to the new parent's list, unlike Unity, which also removes the transform from
    /// its old parent.
    /// </summary>
    public void SetParent(Transform parent) => parent.children.Add(this);

    public Transform Find(string name) => children.FirstOrDefault(child => child.gameObject.name == name);
}

public class MonoBehaviour : Component
{
    public Coroutine StartCoroutine(IEnumerator routine) => Time.Resume(new Coroutine { routine = routine });

    public void StopCoroutine(Coroutine routine) => Time.waiting.Remove(routine);
}

public class Collider2D : Component
{
    public bool enabled = true;
}

public class BoxCollider2D : Collider2D
{
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
}

public class ParticleSystem : Component
{
    public bool enableEmission;
}

public class Light : Component
{
    public float intensity = 1;
}

public class Collision2D
{
    public Collider2D collider;
}

public record struct Vector2(float x, float y);

public record struct Vector3(float x, float y, float z);

public record WaitForSeconds(float seconds);

public class Coroutine
{
    internal IEnumerator routine;
    internal float at;
}

public static class Time
{
    public static float time { get; private set; }
    internal static List<Coroutine> waiting = new();

    internal static Coroutine Resume(Coroutine coroutine)
    {
        if (coroutine.routine.MoveNext())
        {
            // Every yield must be a WaitForSeconds here, or the cast throws; Unity also accepts
            // null.
            coroutine.at = time + ((WaitForSeconds)coroutine.routine.Current).seconds;
            waiting.Add(coroutine);
        }
        return coroutine;
    }

    public static void Advance(float seconds)
    {
        float end = time + seconds;
        Coroutine next;
        while ((next = waiting.OrderBy(c => c.at).FirstOrDefault(c => c.at <= end)) != null)
        {
            waiting.Remove(next);
            time = next.at;
            Resume(next);
        }
        time = end;
    }
}
