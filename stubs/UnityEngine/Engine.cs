// Stand-in for the Unity engine: the frame loop and render that call the scripts, with time, input, cursor and quitting.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    internal static List<GameObject> objects = new List<GameObject>();
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
    static float fixedTime;

    public static void Frame(float seconds)
    {
        Time.frameTime = seconds;
        Time.timeSinceLevelLoad += Time.deltaTime;
        foreach (var behaviour in Behaviours(objects).Where(b => !b.started))
            behaviour.started = Call(behaviour, "Start");
        for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            Send(objects, "FixedUpdate");
        Touch();
        Send(objects, "Update");
        Input.pressed.Clear();
    }

    public static RenderTexture Render(RenderTexture frame)
    {
        var screen = new RenderTexture(frame.width, frame.height, 24);
        Graphics.Blit(frame, screen);
        Send(new[] { Camera.main.gameObject }, "OnRenderImage", frame, screen);
        return screen;
    }

    internal static List<Collider> Colliders() => objects.Where(o => o.live).SelectMany(o => o.components.OfType<Collider>()).ToList();

    static void Touch()
    {
        var colliders = Colliders();
        var now = colliders.SelectMany((a, i) => colliders.Skip(i + 1).Select(b => (a, b)))
            .Where(p => (p.a.isTrigger || p.b.isTrigger) && Vector3.Distance(p.a.transform.position, p.b.transform.position) < p.a.radius + p.b.radius)
            .ToHashSet();
        foreach (var (a, b) in now.Except(touching))
            Trigger("OnTriggerEnter", a, b);
        foreach (var (a, b) in touching.Except(now).Where(p => p.Item1.gameObject.live && p.Item2.gameObject.live))
            Trigger("OnTriggerExit", a, b);
        touching = now;
    }

    static void Trigger(string message, Collider a, Collider b)
    {
        Send(new[] { a.gameObject }, message, b);
        Send(new[] { b.gameObject }, message, a);
    }

    static List<Behaviour> Behaviours(IEnumerable<GameObject> owners) => owners.SelectMany(o => o.components.OfType<Behaviour>()).ToList();

    static void Send(IEnumerable<GameObject> owners, string message, params object[] args)
    {
        foreach (var behaviour in Behaviours(owners))
            Call(behaviour, message, args);
    }

    static bool Call(Behaviour behaviour, string message, params object[] args)
    {
        // Disabled behaviours get no trigger messages here, whereas Unity still sends
        // OnTriggerEnter and OnTriggerExit to disabled MonoBehaviours.
        if (!behaviour.gameObject.live || !behaviour.enabled)
            return false;
        behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
        return true;
    }
}

public static class Time
{
    internal static float frameTime;
    public static float timeScale = 1;
    public static float fixedDeltaTime = 0.02f;
    public static float deltaTime => frameTime * timeScale;
    public static float timeSinceLevelLoad { get; internal set; }
}

public static class Input
{
    public static Dictionary<string, float> axes = new Dictionary<string, float>();
    public static HashSet<string> held = new HashSet<string>();
    public static HashSet<string> pressed = new HashSet<string>();

    /// <summary>
    /// An axis never set reads 0 here, where Unity throws an ArgumentException for an axis missing
    /// from its input settings.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButton(string buttonName) => held.Contains(buttonName);
    public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
}

public enum CursorLockMode
{
    None,
    Locked
}

public static class Cursor
{
    public static CursorLockMode lockState;
    public static bool visible = true;
}

public static class Application
{
    public static bool isPlaying { get; private set; } = true;

    /// <summary>
    /// This only clears isPlaying, where Unity's Quit shuts the running player down.
    /// </summary>
    public static void Quit() => isPlaying = false;
}
