// Stands in for the Unity engine (UnityEngine): MonoBehaviour and coroutines — StartCoroutine by
// IEnumerator or by method name (private methods too), StopCoroutine, and the yield instructions
// (null / 0 = next frame, WaitForSeconds on the stand-in's Time, WaitForEndOfFrame, WaitUntil,
// a nested IEnumerator run as a sub-coroutine, a Coroutine = wait for it to finish).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines live in one static list. StartCoroutine runs a routine up to its first yield at
    /// once, and the player loop resumes it later from RunUpdatePass or RunEndOfFramePass,
    /// depending on what it yielded. Only the name overload of StopCoroutine exists here, while
    /// Unity can also stop a coroutine by its Coroutine or IEnumerator.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_awoken;
        [NonSerialized] internal bool m_started;
        [NonSerialized] internal bool m_onEnableCalled;
        [NonSerialized] internal bool m_registered;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            if (methodName == null) throw new NullReferenceException("methodName is null");
            MethodInfo m = Reflect.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) m = Reflect.FindMethod(GetType(), methodName, -1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            IEnumerator e;
            try { e = (IEnumerator)m.Invoke(this, args); }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex, this); return null; }
            if (e == null) return null;
            return Coroutines.Start(this, e, methodName);
        }

        /// <summary>Stops every coroutine on this behaviour that was started with this method name.</summary>
        public void StopCoroutine(string methodName) { Coroutines.StopByName(this, methodName); }
    }

    public class YieldInstruction { }

    /// <summary>What StartCoroutine returns; yield it from another coroutine to wait for this one.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal string methodName;
        internal object waitingOn;
        internal float resumeAt;
        internal int steppedFrame = -1;
        internal bool done;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    /// <summary>Runs the coroutines of the stand-in's player loop.</summary>
    internal static class Coroutines
    {
        private static readonly List<Coroutine> s_all = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.IsAlive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' was destroyed!");
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.methodName = methodName;
            c.stack.Push(routine);
            s_all.Add(c);
            // The first step runs at once, up to the first yield.
            Step(c);
            return c;
        }

        private static bool OwnerAlive(Coroutine c)
        {
            return c.owner.IsAlive && c.owner.gameObject.activeInHierarchy;
        }

        /// <summary>Runs the coroutine until its next yield and records what it waits on.</summary>
        private static void Step(Coroutine c)
        {
            c.steppedFrame = Time.frameCount;
            c.waitingOn = null;
            int guard = 0;
            while (!c.done)
            {
                if (!OwnerAlive(c)) { Finish(c); return; }
                // A routine that goes 100000 steps without yielding is logged and ended here,
                // while Unity sets no such cap and a routine that never yields hangs the player.
                if (++guard > 100000) { Debug.LogError("Coroutine did not yield"); Finish(c); return; }
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex, c.owner);
                    Finish(c);
                    return;
                }
                if (c.done) return; // stopped from inside
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); ResumeWaiters(c); return; }
                    continue; // the enclosing routine resumes at once
                }
                object y = top.Current;
                if (y is IEnumerator && !(y is CustomYieldInstruction))
                {
                    c.stack.Push((IEnumerator)y);
                    continue;
                }
                c.waitingOn = y;
                WaitForSeconds w = y as WaitForSeconds;
                if (w != null) c.resumeAt = Time.time + w.m_Seconds;
                return;
            }
        }

        /// <summary>Coroutines that yielded c resume as soon as it ends, as in Unity.</summary>
        private static void ResumeWaiters(Coroutine c)
        {
            foreach (Coroutine w in s_all.ToArray())
                if (!w.done && ReferenceEquals(w.waitingOn, c) && OwnerAlive(w)) Step(w);
        }

        private static void Finish(Coroutine c)
        {
            c.done = true;
            c.stack.Clear();
            c.waitingOn = null;
        }

        /// <summary>The pass after Update: resumes what waits on a frame, a time, a condition or another coroutine.</summary>
        internal static void RunUpdatePass()
        {
            Coroutine[] list = s_all.ToArray();
            foreach (Coroutine c in list)
            {
                if (c.done) continue;
                if (!OwnerAlive(c)) { Finish(c); continue; }
                object w = c.waitingOn;
                if (w is WaitForEndOfFrame) continue;
                if (c.steppedFrame == Time.frameCount) continue; // yielded this frame: wait for the next one
                if (w is WaitForSeconds)
                {
                    if (Time.time >= c.resumeAt - 1e-5f) Step(c);
                    continue;
                }
                CustomYieldInstruction cy = w as CustomYieldInstruction;
                if (cy != null)
                {
                    bool keep;
                    try { keep = cy.keepWaiting; }
                    catch (Exception ex) { Debug.LogException(ex, c.owner); Finish(c); continue; }
                    if (!keep) Step(c);
                    continue;
                }
                Coroutine other = w as Coroutine;
                if (other != null)
                {
                    if (other.done) Step(c);
                    continue;
                }
                AsyncOperation op = w as AsyncOperation;
                if (op != null)
                {
                    if (op.isDone) Step(c);
                    continue;
                }
                WWW www = w as WWW;
                if (www != null)
                {
                    if (www.isDone) Step(c);
                    continue;
                }
                Step(c); // null, 0, anything else: the next frame
            }
            s_all.RemoveAll(x => x.done);
        }

        internal static void RunEndOfFramePass()
        {
            Coroutine[] list = s_all.ToArray();
            foreach (Coroutine c in list)
            {
                if (c.done) continue;
                if (!OwnerAlive(c)) { Finish(c); continue; }
                if (c.waitingOn is WaitForEndOfFrame) Step(c);
            }
            s_all.RemoveAll(x => x.done);
        }

        internal static void StopByName(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in s_all)
                if (ReferenceEquals(c.owner, owner) && c.methodName == methodName) Finish(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_all)
                if (ReferenceEquals(c.owner, owner)) Finish(c);
        }

        internal static void Clear()
        {
            foreach (Coroutine c in s_all) Finish(c);
            s_all.Clear();
        }
    }

    /// <summary>Method lookup for messages and names: private methods and base classes too.</summary>
    internal static class Reflect
    {
        private static readonly Dictionary<string, MethodInfo> s_cache = new Dictionary<string, MethodInfo>();

        /// <summary>The most derived instance method of that name; paramCount -1 = any count.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + paramCount;
            MethodInfo found;
            if (s_cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (paramCount >= 0 && n != paramCount) continue;
                    if (paramCount < 0 && n > 1) continue;
                    found = m;
                    break;
                }
                if (found != null) break;
            }
            s_cache[key] = found;
            return found;
        }
    }
}
