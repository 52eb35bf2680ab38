// Stand-in for the Unity 3 engine's player loop and its static services (Application, Time, Debug):
// Engine.Run runs frames in real time and, between them, the typed console commands
//   tap NAME | type NAME TEXT | slide NAME VALUE | scroll NAME VALUE | wait SECONDS | show | quit
// on the controls (IConsoleControl) of active objects (NAME#k: the k-th of that name); `show` prints the screen as text.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace UnityEngine
{
    /// <summary>A control the console can see and drive (UI controls implement it).</summary>
    public interface IConsoleControl
    {
        /// <summary>One compact line for `show` (texts, enabled or not); null or empty shows nothing.</summary>
        string Describe();
        /// <summary>Runs a console verb ("tap", "type", "slide", "scroll") with its argument; false if it cannot.</summary>
        bool Command(string verb, string arg);
    }

    public static class Engine
    {
        /// <summary>Called by Application.LoadLevel (at the end of that frame, after the old scene is destroyed) to build scene n.</summary>
        public static Action<int> OnLoadLevel;
        /// <summary>Where Debug.Log* lines go.</summary>
        public static TextWriter LogOutput = Console.Error;
        /// <summary>Settle time run after each console command, in seconds.</summary>
        public static float SettleSeconds = 0.3f;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static long serialCounter;
        internal static bool buildingPrefab, quit;
        static readonly List<Object> destroyQueue = new List<Object>();
        static int pendingLevel = -1;

        /// <summary>Runs frames (about 60 a second) until quit or end of input, reading commands between frames.</summary>
        public static void Run(TextReader input, TextWriter output)
        {
            quit = false;
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string l;
                try { while ((l = input.ReadLine()) != null) lines.Add(l); } catch (Exception) { }
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();
            float next = 0;
            while (!quit)
            {
                float start = Time.realtimeSinceStartup;
                Frame();
                string line;
                while (!quit && Time.realtimeSinceStartup >= next && lines.TryTake(out line))
                {
                    float settle = 0;
                    try { settle = Execute(line, output); }
                    catch (Exception e) { Debug.LogException(e); settle = SettleSeconds; }
                    output.Flush();
                    if (settle > 0) { next = Time.realtimeSinceStartup + settle; break; }
                }
                if (Time.realtimeSinceStartup >= next && lines.IsCompleted) quit = true;
                int ms = (int)((start + 1f / 60 - Time.realtimeSinceStartup) * 1000);
                if (ms > 0) Thread.Sleep(ms);
            }
            output.Flush();
        }

        /// <summary>Runs one frame: Start, Update, invokes, coroutines, LateUpdate, then end-of-frame destroys and level loads.</summary>
        public static void Frame()
        {
            Time.NextFrame();
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject g in scene.ToArray())
                if (g.activeSelf && !g.destroyed)
                    foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
            foreach (MonoBehaviour m in all) m.DoStart();
            foreach (MonoBehaviour m in all) if (m.Runs && m.started) m.Call("Update");
            foreach (MonoBehaviour m in all) if (m.Runs) m.StepInvokes();
            foreach (MonoBehaviour m in all) if (!m.destroyed && m.awoken) m.StepCoroutines();
            foreach (MonoBehaviour m in all) if (m.Runs && m.started) m.Call("LateUpdate");
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] q = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in q) DestroyNow(o);
            }
            if (pendingLevel >= 0)
            {
                int n = pendingLevel;
                pendingLevel = -1;
                foreach (GameObject g in scene.ToArray())
                    if (g.transform.parent == null && !g.keep) DestroyNow(g);
                Time.loadedLevel = n;
                try { if (OnLoadLevel != null) OnLoadLevel(n); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        /// <summary>Destroys every scene object (for a fresh run in the same process).</summary>
        public static void Reset()
        {
            foreach (GameObject g in scene.ToArray()) if (g.transform.parent == null) DestroyNow(g);
            destroyQueue.Clear();
            pendingLevel = -1;
            quit = false;
        }

        internal static void LoadLevel(int n) { pendingLevel = n; }

        internal static void QueueDestroy(Object o) { if (o) destroyQueue.Add(o); }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            GameObject g = o as GameObject;
            Component c = o as Component;
            if (g == null && c == null) { o.destroyed = true; return; }
            if (c is Transform) { g = c.gameObject; c = null; }
            if (c != null) { Kill(c); c.gameObject.comps.RemoveAll(k => ReferenceEquals(k, c)); return; }
            List<GameObject> all = new List<GameObject>();
            g.Collect(all);
            g.transform.SetParentRaw(null);
            foreach (GameObject x in all)
            {
                scene.RemoveAll(s => ReferenceEquals(s, x));
                foreach (Component k in x.comps.ToArray()) Kill(k);
                x.destroyed = true;
            }
        }

        static void Kill(Component c)
        {
            if (c.destroyed) return;
            MonoBehaviour m = c as MonoBehaviour;
            if (m != null && m.awoken && m.go.inScene)
            {
                if (m.enabled && m.go.activeSelf) m.Call("OnDisable");
                m.Call("OnDestroy");
            }
            if (m != null) { m.StopAllCoroutines(); m.CancelInvoke(); }
            c.destroyed = true;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // A type by name across the loaded assemblies, engine objects first (views and GetComponent(string) name them).
        internal static Type FindType(string name)
        {
            Type found;
            if (types.TryGetValue(name, out found)) return found;
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { all = e.Types; }
                foreach (Type t in all)
                    if (t != null && (t.Name == name || t.FullName == name) && (found == null || typeof(Object).IsAssignableFrom(t))) found = t;
            }
            if (found != null) types[name] = found;
            return found;
        }

        // The active scene object named NAME or matching the a/b path; with want set, only one holding such a component.
        // Ties go to the most recently created; NAME#k picks the k-th in creation order (rows of a list share names).
        internal static GameObject FindActive(string path, Type want)
        {
            int nth = 0, mark = path.LastIndexOf('#');
            if (mark > 0 && int.TryParse(path.Substring(mark + 1), out nth)) path = path.Substring(0, mark);
            string[] parts = path.Trim('/').Split('/');
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject g in scene)
            {
                if (!g.activeSelf || g.destroyed || (want != null && g.GetComponent(want) == null)) continue;
                Transform t = g.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { i--; t = t.parent; }
                if (i < 0) found.Add(g);
            }
            found.Sort((a, b) => a.serial.CompareTo(b.serial));
            if (nth > 0) return nth <= found.Count ? found[nth - 1] : null;
            return found.Count > 0 ? found[found.Count - 1] : null;
        }

        // Runs one console line; returns the seconds to run frames before the next one.
        static float Execute(string line, TextWriter output)
        {
            string[] w = line.Trim().Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) return 0;
            output.WriteLine("> " + line.Trim());
            switch (w[0])
            {
                case "quit": quit = true; return 0;
                case "show": Show(output); return 0;
                case "wait":
                    float s;
                    if (w.Length > 1 && float.TryParse(w[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s)) return s;
                    break;
                case "tap": case "type": case "slide": case "scroll":
                    if (w.Length < 2 || (w[0] != "tap" && w.Length < 3)) break;
                    GameObject g = FindActive(w[1], typeof(IConsoleControl));
                    if (g == null) { output.WriteLine("error: no active control " + w[1]); return SettleSeconds; }
                    bool ok = false;
                    foreach (IConsoleControl c in g.GetComponents<IConsoleControl>())
                        if (c.Command(w[0], w.Length > 2 ? w[2] : null)) { ok = true; break; }
                    if (!ok) output.WriteLine("error: " + w[1] + " cannot " + w[0]);
                    return SettleSeconds;
            }
            output.WriteLine("error: unknown command: " + line.Trim());
            return 0;
        }

        /// <summary>Prints the active objects with controls as an indented tree (ancestors as context).</summary>
        public static void Show(TextWriter output)
        {
            foreach (GameObject g in scene.ToArray())
                if (g.transform.parent == null && !g.destroyed) Show(g, 0, output);
        }

        static bool Show(GameObject g, int depth, TextWriter output)
        {
            // An object scaled to nothing is not seen, nor is anything under it.
            if (g.transform.localScale.x == 0 || g.transform.localScale.y == 0) return false;
            List<string> parts = new List<string>();
            if (g.activeSelf)
                foreach (IConsoleControl c in g.GetComponents<IConsoleControl>())
                {
                    string d = c.Describe();
                    if (!string.IsNullOrEmpty(d)) parts.Add(d);
                }
            StringWriter below = new StringWriter();
            bool any = false;
            foreach (Transform t in g.transform.children.ToArray()) any |= Show(t.gameObject, depth + 1, below);
            if (parts.Count == 0 && !any) return false;
            output.WriteLine(new string(' ', depth * 2) + g.name + (parts.Count > 0 ? ": " + string.Join(" | ", parts) : ""));
            output.Write(below.ToString());
            return true;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }
    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public sealed class Debug
    {
        static LogCallback callback;
        [ThreadStatic] static bool inCallback;

        internal static void Register(LogCallback handler) { callback = handler; }

        static void Write(string kind, object message, string stack, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            TextWriter w = Engine.LogOutput;
            if (w != null) lock (w) w.WriteLine(kind + text + (stack != null ? "\n" + stack : ""));
            LogCallback cb = callback;
            if (cb == null || inCallback) return;
            inCallback = true;
            try { cb(text, stack ?? "", type); }
            catch (Exception) { }
            finally { inCallback = false; }
        }

        public static void Log(object message) { Write("[log] ", message, null, LogType.Log); }
        public static void LogWarning(object message) { Write("[warning] ", message, null, LogType.Warning); }
        public static void LogError(object message) { Write("[error] ", message, null, LogType.Error); }
        public static void LogException(Exception e) { Write("[exception] ", e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception); }
        /// <summary>
        /// The context object is ignored in this stub, while Unity uses it to point the editor at
        /// the object that logged.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message, Object context) { LogError(message); }
    }

    public sealed class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static float now, delta;
        internal static int loadedLevel;

        internal static void NextFrame()
        {
            float t = realtimeSinceStartup;
            delta = frameCount == 0 ? 0 : Math.Min(t - now, 0.3333f);
            // Time.time here is the real time at the frame's start, so a slow frame still moves it
            // by the full gap; Unity advances it only by the capped deltaTime and scales it by
            // timeScale.
            now = t;
            frameCount++;
        }

        public static float time { get { return now; } }
        public static float deltaTime { get { return delta; } }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        public static int frameCount { get; private set; }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11
    }

    public sealed class Application
    {
        /// <summary>
        /// This stub returns fixed values: it always claims to run in the Windows editor, while
        /// Unity reports the player that is actually running.
        /// </summary>
        public static bool isEditor { get { return true; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
        public static bool isPlaying { get { return true; } }
        public static int loadedLevel { get { return Time.loadedLevel; } }
        /// <summary>
        /// Both paths sit in the program's base folder in this stub. Unity gives the Assets folder
        /// or the player's data folder, and a per-user folder for persistentDataPath.
        /// </summary>
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string persistentDataPath { get { return Path.Combine(AppContext.BaseDirectory, "persistent"); } }
        /// <summary>
        /// Unity ignores Quit in the editor. Here, even though isEditor says true, it stops
        /// Engine.Run before its next frame.
        /// </summary>
        public static void Quit() { Engine.quit = true; }
        public static void LoadLevel(int index) { Engine.LoadLevel(index); }
        public static void RegisterLogCallback(LogCallback handler) { Debug.Register(handler); }
        /// <summary>
        /// This stub only logs the address, while Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }
}
