// Stand-in for the Unity engine: sounds recorded as played, animator flags, cameras and render textures.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class AudioClip : Object
{
    public float length;
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float volume = 1;
    public float time;
    public List<AudioClip> played = new List<AudioClip>();

    /// <summary>
    /// This only adds the clip to played, where Unity plays it aloud.
    /// </summary>
    public void PlayOneShot(AudioClip clip) => played.Add(clip);
}

public class Animator : Behaviour
{
    readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public class Camera : Behaviour
{
    public int pixelWidth = 1920;
    public int pixelHeight = 1080;

    public static Camera main => Engine.objects.Where(o => o.live && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
}

public enum FilterMode
{
    Point
}

public class RenderTexture : Object
{
    public int width;
    public int height;
    public FilterMode filterMode;
    public int[] pixels;

    public RenderTexture(int width, int height, int depth)
    {
        this.width = width;
        this.height = height;
        pixels = new int[width * height];
    }

    public static RenderTexture GetTemporary(int width, int height, int depth) => new RenderTexture(width, height, depth);

    /// <summary>
    /// This does nothing, where Unity returns the texture to the pool GetTemporary draws from;
    /// GetTemporary here always makes a new one.
    /// </summary>
    public static void ReleaseTemporary(RenderTexture temp)
    {
    }
}

public static class Graphics
{
    public static void Blit(RenderTexture source, RenderTexture dest)
    {
        for (int y = 0; y < dest.height; y++)
            for (int x = 0; x < dest.width; x++)
                dest.pixels[y * dest.width + x] = source.pixels[y * source.height / dest.height * source.width + x * source.width / dest.width];
    }
}

public static class SystemInfo
{
    public static bool supportsImageEffects => true;
}
