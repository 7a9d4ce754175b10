// Stand-in for the Unity engine (not the engine itself): the frame loop, time and input. Engine and the
// members marked "host" are not the engine's: they are what a host uses to play the engine's part.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Host: the scene's objects and the frame loop (physics, Start, Update, Invoke, coroutines).
    /// </summary>
    public static class Engine
    {
        internal struct PendingInvoke
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double time;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool sceneStarted;
        internal static double now;
        internal static int frameCount;

        /// <summary>
        /// Host: the length of one frame in seconds.
        /// </summary>
        public static float frameTime = 0.02f;

        /// <summary>
        /// Host: begins a clean scene with that name; objects made now wake when StartScene is called.
        /// </summary>
        public static void NewScene(string sceneName)
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            Physics2D.touching.Clear();
            sceneStarted = false;
            now = 0;
            frameCount = 0;
            Input.Clear(true);
            PlayerPrefs.DeleteAll();
            SceneManagement.SceneManager.activeScene = new SceneManagement.Scene { name = sceneName };
        }

        /// <summary>
        /// Host: the scene is loaded: Awake runs on every active object, in the order they were made.
        /// </summary>
        public static void StartScene()
        {
            sceneStarted = true;
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    go.AwakeTree();
        }

        /// <summary>
        /// Host: runs one frame with the input given for it.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            now += frameTime;
            Physics2D.Step(frameTime);
            MonoBehaviour[] behaviours = Live();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                if (!Live(b))
                    continue;
                b.started = true;
                b.Call("Start");
            }
            foreach (MonoBehaviour b in behaviours)
                if (Live(b))
                    b.Call("Update");
            foreach (PendingInvoke pending in invokes.Where(i => i.time <= now + 1e-6).OrderBy(i => i.time).ToArray())
            {
                invokes.Remove(pending);
                if (!pending.owner.destroyed)
                    pending.owner.Call(pending.method);
            }
            coroutines.RemoveAll(c => c.owner.destroyed || !c.owner.gameObject.activeInHierarchy);
            foreach (Coroutine c in coroutines.ToArray())
                if (c.resumeFrame <= frameCount && c.resumeTime <= now + 1e-6 && coroutines.Contains(c) && !c.Step())
                    coroutines.Remove(c);
            Input.Clear();
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static MonoBehaviour[] Live()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>())
                .Where(Live).ToArray();
        }
    }

    /// <summary>
    /// Frame time.
    /// </summary>
    public static class Time
    {
        public static float time { get { return (float)Engine.now; } }
        public static float deltaTime { get { return Engine.frameTime; } }
    }

    /// <summary>
    /// Input of the current frame; the host sets it before the frame (keys, buttons and clicks last one frame).
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly HashSet<int> mouseButtons = new HashSet<int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }
        public static bool GetMouseButtonDown(int button) { return mouseButtons.Contains(button); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

        /// <summary>Host: a key down in the next frame.</summary>
        public static void PressKey(KeyCode key) { keys.Add(key); }
        /// <summary>Host: a button down in the next frame.</summary>
        public static void PressButton(string buttonName) { buttons.Add(buttonName); }
        /// <summary>Host: a mouse button down in the next frame.</summary>
        public static void PressMouseButton(int button) { mouseButtons.Add(button); }
        /// <summary>Host: an axis value, held until changed.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        internal static void Clear(bool axesToo = false)
        {
            keys.Clear();
            buttons.Clear();
            mouseButtons.Clear();
            if (axesToo)
            {
                axes.Clear();
                mousePosition = new Vector3(0f, 0f, 0f);
            }
        }
    }

    /// <summary>
    /// The keys that the game and its host use, with the engine's numbers.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        A = 97,
        D = 100,
        F = 102,
        RightArrow = 275,
        LeftArrow = 276
    }
}
