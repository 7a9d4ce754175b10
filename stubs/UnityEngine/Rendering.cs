// Stand-in for the Unity engine (not the engine itself): camera, sprites, animator, light, cursor; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A camera; screen units are world units here.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { GameObject go = GameObject.FindWithTag("MainCamera"); return go != null ? go.GetComponent<Camera>() : null; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    /// <summary>
    /// A texture (blank: only its size).
    /// </summary>
    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    /// <summary>
    /// A sprite: a part of a texture with its size in world units.
    /// </summary>
    public class Sprite : Object
    {
        internal Vector2 size;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { name = texture.name, size = new Vector2(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit) };
        }
    }

    /// <summary>
    /// Shows a sprite centred on its transform, scaled by it.
    /// </summary>
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector2 size = sprite != null ? sprite.size : Vector2.zero;
                return new Bounds(transform.position, new Vector3(System.Math.Abs(size.x * scale.x), System.Math.Abs(size.y * scale.y), 0f));
            }
        }
    }

    /// <summary>
    /// Keeps its parameters and current state; there is no controller, so the host sets the state.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        string state = "";

        public void SetBool(string parameter, bool value) { parameters[parameter] = value ? 1f : 0f; }
        public bool GetBool(string parameter) { return GetFloat(parameter) != 0f; }
        public void SetFloat(string parameter, float value) { parameters[parameter] = value; }
        public float GetFloat(string parameter) { return parameters.TryGetValue(parameter, out float v) ? v : 0f; }
        /// <summary>A trigger stays set (GetBool reads it): no controller consumes it.</summary>
        public void SetTrigger(string parameter) { SetBool(parameter, true); }
        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
    }

    /// <summary>
    /// The animator's current state; its tag is its name here.
    /// </summary>
    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        public bool IsTag(string tag) { return state == tag; }
    }

    /// <summary>
    /// A light.
    /// </summary>
    public class Light : Behaviour
    {
    }

    /// <summary>
    /// The scene's ambient light.
    /// </summary>
    public static class RenderSettings
    {
        public static float ambientIntensity { get; set; }
        public static Color ambientLight { get; set; }
    }

    /// <summary>
    /// How a cursor texture is drawn.
    /// </summary>
    public enum CursorMode
    {
        Auto
    }

    /// <summary>
    /// The mouse cursor.
    /// </summary>
    public static class Cursor
    {
        /// <summary>Host: the texture that shows.</summary>
        public static Texture2D current { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { current = texture; }
    }

    /// <summary>
    /// Text anchors for GUI styles.
    /// </summary>
    public enum TextAnchor
    {
        UpperLeft
    }

    /// <summary>
    /// GUI text style (nothing is drawn).
    /// </summary>
    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    /// <summary>
    /// The text colour of a GUI style.
    /// </summary>
    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    /// <summary>
    /// The screen.
    /// </summary>
    public static class Screen
    {
        public static int height { get { return 1080; } }
    }
}
