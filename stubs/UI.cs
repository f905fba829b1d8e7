// Stand-in for the Unity engine's UI and scene namespaces: the UI parts keep the data the scripts set.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scripts only import this namespace; there is one scene and nothing loads another.</summary>
    public static class SceneManager
    {
    }
}
