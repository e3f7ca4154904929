// A plain stand-in for Unity's UnityEngine, which runs only inside Unity: the members that the
// game's scripts call and no more. The host (stubs/Player, or a test) sets each frame's time and
// input, the platform, the data path and the main camera through the static fields and
// Input.SetFrame.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sin(float f) { return MathF.Sin(f); }
        public static float Cos(float f) { return MathF.Cos(f); }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        WindowsPlayer,
        IPhonePlayer,
        Android,
        PS3,
        XBOX360
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static string dataPath;
    }

    public static class Time
    {
        /// <summary>Seconds since the start of the game, at the start of this frame.</summary>
        public static float time;
        /// <summary>Seconds since the last frame.</summary>
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        private static bool m_bHeld = false;
        private static bool m_bLastHeld = false;

        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }

        /// <summary>
        /// Starts a frame of input: whether mouse button 0 is held and where the mouse is, or this
        /// frame's touches. Button down and up are read against the last frame's button.
        /// </summary>
        public static void SetFrame(bool bHeld, float x, float y, Touch[] frameTouches)
        {
            m_bLastHeld = m_bHeld;
            m_bHeld = bHeld;
            mousePosition = new Vector3(x, y, 0);
            touches = frameTouches;
        }

        public static bool GetMouseButton(int button) { return button == 0 && m_bHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && m_bHeld && !m_bLastHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !m_bHeld && m_bLastHeld; }
    }

    public class Transform
    {
        public Vector3 position;
        /// <summary>The way the transform faces, a unit vector; +Z until it is turned.</summary>
        public Vector3 forward = new Vector3(0, 0, 1);
        public Vector3 up = new Vector3(0, 1, 0);

        /// <summary>
        /// Turns the transform to face target from its position, its up as near worldUp as it can
        /// be while square to the facing.
        /// </summary>
        public void LookAt(Vector3 target, Vector3 worldUp)
        {
            Vector3 dir = new Vector3(target.x - position.x, target.y - position.y, target.z - position.z);
            float len = MathF.Sqrt(dir.x * dir.x + dir.y * dir.y + dir.z * dir.z);
            if (len == 0)
                return;
            forward = new Vector3(dir.x / len, dir.y / len, dir.z / len);
            Vector3 newUp = Cross(forward, Cross(worldUp, forward));
            float upLen = MathF.Sqrt(newUp.x * newUp.x + newUp.y * newUp.y + newUp.z * newUp.z);
            if (upLen != 0)
                up = new Vector3(newUp.x / upLen, newUp.y / upLen, newUp.z / upLen);
        }

        private static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    public class Camera
    {
        public static Camera main;
        public Transform transform = new Transform();
    }

    public class MonoBehaviour
    {
    }
}
