// Stand-in for the Unity engine: the UI elements the scripts show and write to.
namespace UnityEngine.UI;

public class Image : Behaviour
{
}

public class Text : Behaviour
{
    public string text = "";
}
