// Stand-in for the Unity 3 engine's MonoBehaviour: the engine's messages (Awake, OnEnable, Start,
// Update, LateUpdate, OnDisable, OnDestroy) called by name whatever their visibility,
// Invoke/InvokeRepeating, SendMessage and coroutines stepped once a frame by the frame loop (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    /// <summary>
    /// A routine that yields this is resumed by the next frame's step, since Step has no
    /// end-of-frame case, while Unity resumes it late in the same frame.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// isDone and progress are fixed at true and 1 in this stub; in Unity they follow the
        /// actual load.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal string methodName;
        internal object wait;
        internal float until;
        internal bool done;
        internal int steppedFrame = -1;

        internal void Step()
        {
            if (done || steppedFrame == Time.frameCount) return;
            if (wait is WaitForSeconds && Time.time < until) return;
            if (wait is WWW && !((WWW)wait).isDone) return;
            if (wait is Coroutine && !((Coroutine)wait).done) return;
            steppedFrame = Time.frameCount;
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e) { done = true; Debug.LogException(e); return; }
            wait = routine.Current;
            if (wait is WaitForSeconds) until = Time.time + ((WaitForSeconds)wait).seconds;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Invocation> invokes = new List<Invocation>();
        internal class Invocation { public string name; public float at, rate; }

        public bool useGUILayout = true;

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo Find(Type type, string name, int argc)
        {
            (Type, string, int) key = (type, name, argc);
            MethodInfo m;
            lock (methods)
            {
                if (methods.TryGetValue(key, out m)) return m;
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == name && mi.GetParameters().Length == argc && !mi.IsGenericMethodDefinition) { m = mi; break; }
                methods[key] = m;
            }
            return m;
        }

        // Calls a method by name (no argument, or one when arg is given or the method takes one);
        // an exception is logged as the engine does and the frame goes on.
        internal bool Call(string name, object arg = null)
        {
            MethodInfo m = Find(GetType(), name, 0);
            object[] args = null;
            if (m == null || arg != null)
            {
                MethodInfo m1 = Find(GetType(), name, 1);
                if (m1 != null) { m = m1; args = new object[] { arg }; }
            }
            if (m == null) return false;
            try
            {
                object r = m.Invoke(this, args);
                if (r is IEnumerator && !destroyed) StartCoroutine((IEnumerator)r);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return true;
        }

        internal void DoAwake()
        {
            awoken = true;
            Call("Awake");
            if (enabled && !destroyed && go.activeSelf) Call("OnEnable");
        }

        // One frame's share of this behaviour: Start once, then Update; returns false when it is not running.
        internal bool Runs { get { return awoken && enabled && !destroyed && go != null && go.activeSelf && go.inScene; } }

        internal void DoStart() { if (!started && Runs) { started = true; Call("Start"); } }

        internal void StepInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!Runs || Time.time < i.at || !invokes.Contains(i)) continue;
                if (i.rate > 0) i.at = Time.time + i.rate; else invokes.Remove(i);
                Call(i.name);
            }
        }

        internal void StepCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!go.activeSelf || destroyed) return;
                c.Step();
                if (c.done) coroutines.Remove(c);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.routine = routine;
            coroutines.Add(c);
            c.Step();
            if (c.done) coroutines.Remove(c);
            return c;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            // A name with no matching method leaves m null, so the Invoke below throws; Unity logs
            // an error instead.
            MethodInfo m = Find(GetType(), methodName, value == null ? 0 : 1) ?? Find(GetType(), methodName, 1);
            IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
            Coroutine c = StartCoroutine(e);
            c.methodName = methodName;
            return c;
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) { c.done = true; coroutines.Remove(c); }
        }
        public void StopCoroutine(Coroutine routine) { routine.done = true; coroutines.Remove(routine); }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Invocation { name = methodName, at = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.name == methodName); }
        public bool IsInvoking() { return invokes.Count > 0; }
        public bool IsInvoking(string methodName) { return invokes.Exists(i => i.name == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
