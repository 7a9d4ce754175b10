// Stand-in for the Unity engine (not the engine itself): UI parts that keep their values; nothing is drawn.
namespace UnityEngine
{
    /// <summary>
    /// Fades and locks a group of UI parts.
    /// </summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI image.
    /// </summary>
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    /// <summary>
    /// A UI text.
    /// </summary>
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; }
    }
}

namespace UnityEngine.Events
{
    /// <summary>
    /// A call that an event makes.
    /// </summary>
    public delegate void UnityAction();

    /// <summary>
    /// An event that a scene wires to calls.
    /// </summary>
    public class UnityEvent
    {
        event UnityAction calls;

        public void AddListener(UnityAction call) { calls += call; }

        public void Invoke() { calls?.Invoke(); }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A scene.
    /// </summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// The active scene, named by the host through Engine.NewScene.
    /// </summary>
    public static class SceneManager
    {
        internal static Scene activeScene;

        public static Scene GetActiveScene() { return activeScene; }
    }
}
