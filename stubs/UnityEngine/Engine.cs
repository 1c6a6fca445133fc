// Stand-in for the rest of the Unity engine that src/ calls (time, input, cursor, camera, animator, assets,
// logging, attributes): not Unity, plain members fed by the host in StandIn/Engine.cs.
using System;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>One fixed frame length, exact in binary so that game time adds up.</summary>
        public static float deltaTime => 1 / 16f;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
    }

    public enum CursorMode { ForceSoftware }

    public static class Cursor
    {
        /// <summary>What the last SetCursor was given; the stand-in draws no cursor.</summary>
        public static (Texture2D texture, Vector2 hotspot, CursorMode mode) current { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => current = (texture, hotspot, cursorMode);
    }

    public class Texture2D : Object { }
    public class Sprite : Object { }
    public class Material : Object { }

    public class Camera : Component
    {
        public static Camera main => Engine.All().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Screen and world map one to one.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = (Vector3)screenPoint - rect.position;
            return true;
        }
    }

    /// <summary>No animation clips exist, so no state is ever current.</summary>
    public class Animator : Component
    {
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime => 0;
        public bool IsName(string name) => false;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
