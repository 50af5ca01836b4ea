// Stand-in for the Unity engine: loading a scene takes the current scene's objects away.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    static Scene active;

    public static Scene GetActiveScene() => active;

    /// <summary>
    /// Loads at once; Unity waits a frame.
    /// </summary>
    public static void LoadScene(string sceneName)
    {
        foreach (var obj in Engine.objects.ToArray())
            Object.Destroy(obj);
        active.name = sceneName;
        Time.timeSinceLevelLoad = 0;
    }
}
