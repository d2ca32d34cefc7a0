// Engine stand-in: the player loop (scene load, frames, coroutines), time, input, screen, application
// and log, with the host-side members that the example and the tests use to drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static List<GameObject> objects = new List<GameObject>();
        static List<Coroutine> routines = new List<Coroutine>();
        static bool loaded;

        // What the scripts logged and what the Android side received, in order.
        public static readonly List<string> Lines = new List<string>();

        // A fresh, empty scene.
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            Lines.Clear();
            loaded = false;
            Time.time = 0;
            Time.frameCount = 0;
            Input.Clear();
            Input.gyro = new Gyroscope();
            Application.platform = RuntimePlatform.Android;
            Application.quit = false;
            Application.nextAuthorization = true;
        }

        // The scene's objects are made and their fields set: now Awake and OnEnable run.
        public static void Load()
        {
            loaded = true;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Activate(go);
                }
            }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                Wake(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        internal static void Wake(Component c)
        {
            if (!loaded || !c.gameObject.inScene || !(c is MonoBehaviour))
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (((Behaviour)c).enabled)
            {
                Call(c, "OnEnable");
            }
        }

        // Calls a script's method by name, logging what it throws as the engine does.
        internal static object Call(Component c, string method, object value = null)
        {
            MethodInfo m = c.GetType().GetMethod(method, Flags);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            // As on a phone: the first finger is also the mouse, and its touch-down is button 0's.
            if (Input.touches.Length > 0)
            {
                Input.mousePosition = Input.touches[0].position;
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    Input.mouseButtonDown = 0;
                }
            }
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour && c.awoken)
                    {
                        behaviours.Add((MonoBehaviour)c);
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && Runs(b))
                {
                    Call(b, "Update");
                }
            }
            foreach (Coroutine co in routines.ToArray())
            {
                if (!co.done && co.frame < Time.frameCount && Ready(co))
                {
                    Step(co);
                }
            }
            foreach (Coroutine co in routines.ToArray())
            {
                if (!co.done && co.wait is WaitForEndOfFrame)
                {
                    Step(co);
                }
            }
            Input.Clear();
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine, name = name };
            if (routine == null)
            {
                co.done = true;
                return co;
            }
            routines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in routines.ToArray())
            {
                if (co.owner == owner && (name == null || co.name == name))
                {
                    co.done = true;
                    routines.Remove(co);
                }
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.owner == null)
            {
                co.done = true;
                routines.Remove(co);
                return false;
            }
            object wait = co.wait;
            if (wait is WaitForSeconds)
            {
                return Time.time >= co.until;
            }
            if (wait is Coroutine)
            {
                return ((Coroutine)wait).done;
            }
            // A WWW or an AsyncOperation is done when made: the next frame goes on.
            return !(wait is WaitForEndOfFrame);
        }

        static void Step(Coroutine co)
        {
            co.frame = Time.frameCount;
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                co.done = true;
                routines.Remove(co);
                // The coroutine that waits for this one goes on at once.
                if (co.waiter != null && !co.waiter.done && co.waiter.wait == co)
                {
                    Step(co.waiter);
                }
                return;
            }
            co.wait = co.routine.Current;
            if (co.wait is WaitForSeconds)
            {
                co.until = Time.time + ((WaitForSeconds)co.wait).seconds;
            }
            if (co.wait is Coroutine)
            {
                ((Coroutine)co.wait).waiter = co;
            }
        }

        // The renderer stand-in's screen: the active objects, a line each, indented by depth.
        public static string Dump()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject go in objects)
            {
                if (go.transform.parent == null)
                {
                    Dump(go.transform, 0, sb);
                }
            }
            return sb.ToString();
        }

        static void Dump(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf)
            {
                return;
            }
            sb.Append(' ', depth * 2).Append(t.name).Append(" pos ").Append(t.position).Append(" rot ").Append(t.eulerAngles).Append(" scale ").Append(t.localScale);
            foreach (Component c in t.gameObject.components)
            {
                string s = c.Describe();
                if (s != null)
                {
                    sb.Append(" | ").Append(s);
                }
            }
            sb.AppendLine();
            foreach (Transform child in t.children)
            {
                Dump(child, depth + 1, sb);
            }
        }
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
        internal Coroutine waiter;
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction { }

    public static class Time
    {
        /// <summary>
        /// Fixed here, so every frame moves Time.time by the same 1/30 s; in Unity, deltaTime is
        /// measured anew each frame.
        /// </summary>
        public static float deltaTime = 1f / 30;
        public static float time;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Lines.Add(message == null ? "Null" : message.ToString()); }

        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Host.Lines.Add("Assertion failed");
            }
        }

        public static void LogException(Exception e)
        {
            // Only the first line of the stack trace is kept here, whereas Unity's console shows
            // the whole trace.
            string at = (e.StackTrace ?? string.Empty).Split('\n')[0].Trim();
            Host.Lines.Add(e.GetType().Name + ": " + e.Message + (at.Length > 0 ? "\n  " + at : string.Empty));
        }
    }

    /// <summary>
    /// Only these keys exist here, and they count from 0, whereas in Unity KeyCode.Space is 32.
    /// </summary>
    public enum KeyCode { Space, Q, W, E, S, D, F, G, H, J, K }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public class Gyroscope
    {
        public bool enabled;
        public float updateInterval;
        /// <summary>
        /// A field the host writes here, and enabled changes nothing about it; in Unity, attitude
        /// is read-only and comes from the device's sensor once the gyro is enabled.
        /// </summary>
        public Quaternion attitude = Quaternion.identity;
    }

    // Keys, mouse and touches are set by the host for one frame; the gyro's attitude stays.
    public static class Input
    {
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static int mouseButtonDown = -1;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static Gyroscope gyro = new Gyroscope();

        public static int touchCount { get { return touches.Length; } }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static bool GetMouseButtonDown(int button) { return button == mouseButtonDown; }

        internal static void Clear()
        {
            keysDown.Clear();
            mouseButtonDown = -1;
            touches = new Touch[0];
        }
    }

    public static class Screen
    {
        public static bool fullScreen = true;
        /// <summary>
        /// Fixed sizes here; Unity reports the size of the actual display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum RuntimePlatform { WindowsEditor, Android }

    public enum UserAuthorization { WebCam }

    public static class Application
    {
        public static string persistentDataPath;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        // Set by Quit: the host ends the player.
        public static bool quit;
        // The host's answer to the next permission request.
        public static bool nextAuthorization = true;
        static bool authorized;

        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            authorized = nextAuthorization;
            nextAuthorization = true;
            return new AsyncOperation();
        }

        public static bool HasUserAuthorization(UserAuthorization mode) { return authorized; }

        /// <summary>
        /// Here Quit only sets quit, which the host's command loop checks; in Unity it closes the
        /// player and is ignored in the Editor.
        /// </summary>
        public static void Quit() { quit = true; }
    }
}
