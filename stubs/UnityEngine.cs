// Stand-in for the Unity engine, with what the mod and its host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class GameObject
{
    public string name;
    readonly List<Component> components = new();
    public GameObject() { transform = AddComponent<Transform>(); }
    public Transform transform { get; }
    public LineRenderer renderer => GetComponent<LineRenderer>();

    public Component AddComponent(Type type)
    {
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Silently skips components that lack the method, whereas Unity by default logs an error when
    /// nothing receives the message.
    /// </summary>
    public void SendMessage(string methodName)
    {
        foreach (var component in components)
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
    }
}

public class Component
{
    public static implicit operator bool(Component component) => component != null;
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public class Transform : Component
{
    readonly List<Transform> children = new();
    public Vector3 position, forward = new(0, 0, 1);
    /// <summary>
    /// Only adds this transform to the new parent's children; unlike Unity, nothing leaves an old
    /// parent, and null throws.
    /// </summary>
    public Transform parent { set { value.children.Add(this); } }

    public T GetComponentInChildren<T>() where T : Component =>
        GetComponent<T>() ?? children.Select(child => child.GetComponentInChildren<T>()).FirstOrDefault(found => found);
}

public class LineRenderer : Component
{
    public Material material;
    public (float start, float end) width;
    public (Color start, Color end) colors;
    public Vector3[] positions = [];
    public void SetWidth(float start, float end) { width = (start, end); }
    public void SetColors(Color start, Color end) { colors = (start, end); }
    public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
    public void SetPosition(int index, Vector3 position) { positions[index] = position; }
}

/// <summary>
/// Always returns a shader, whereas Unity's Shader.Find gives null for an unknown name.
/// </summary>
public record Shader(string name) { public static Shader Find(string name) => new(name); }
public record Material(Shader shader);

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => new();
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
}

public record struct Color(float r, float g, float b)
{
    public static Color red => new(1, 0, 0);
    public static Color black => new(0, 0, 0);
    public static Color Lerp(Color a, Color b, float t) => new(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t);
}

public static class Input
{
    public static string keyDown, keyUp;
    /// <summary>
    /// True while keyDown holds the key, not only in the frame of the press as in Unity.
    /// </summary>
    public static bool GetKeyDown(string key) => key == keyDown;
    public static bool GetKeyUp(string key) => key == keyUp;
}

public static class Mathf { public const float Infinity = float.PositiveInfinity; }

public record struct Ray(Vector3 origin, Vector3 direction);
public struct RaycastHit { public Transform transform; public Vector3 point; }

// A sphere of radius 0.5 that rays hit, if they start outside it.
public class Collider : Component
{
    public Collider() { Physics.colliders.Add(this); }
}

public static class Physics
{
    internal static readonly List<Collider> colliders = new();
    public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
    {
        hit = default;
        foreach (var collider in colliders)
        {
            var offset = ray.origin + collider.transform.position * -1;
            float along = Vector3.Dot(offset, ray.direction), outside = Vector3.Dot(offset, offset) - 0.25f;
            float distance = -along - MathF.Sqrt(along * along - outside);
            if (outside > 0 && distance >= 0 && distance <= maxDistance)
                (maxDistance, hit) = (distance, new RaycastHit { transform = collider.transform, point = ray.origin + ray.direction * distance });
        }
        return hit.transform;
    }
}
