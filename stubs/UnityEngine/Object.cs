// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    /// <summary>
    /// Destruction takes effect at once, where Unity destroys the object only after the current
    /// Update loop.
    /// </summary>
    public static void Destroy(Object obj)
    {
        obj.destroyed = true;
        Engine.objects.Remove(obj as GameObject);
    }

    static bool Gone(Object obj) => obj is null || obj.destroyed;
    public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object other) => base.Equals(other);
    public override int GetHashCode() => base.GetHashCode();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }
    internal List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    internal bool live => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.live);

    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// No Awake or OnEnable runs on the new component, which Unity would call right away.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
}

public class Behaviour : Component
{
    public bool enabled = true;
    internal bool started;
}

public class MonoBehaviour : Behaviour
{
}

public class ExecuteInEditMode : Attribute
{
}

public class AddComponentMenu : Attribute
{
    public AddComponentMenu(string menuName)
    {
    }
}
