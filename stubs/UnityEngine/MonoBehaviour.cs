// Stand-in for the Unity engine (not the engine itself): behaviours, their messages, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A component that can be switched on and off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// A script: Awake, Start, Update, OnDestroy and other messages are found by name at any access level.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal bool awoken;
        internal bool started;

        internal override void CallAwake()
        {
            if (awoken)
                return;
            awoken = true;
            Call("Awake");
        }

        internal override void CallOnDestroy()
        {
            if (awoken)
                Call("OnDestroy");
        }

        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = Find(GetType(), methodName, args.Length);
            if (method == null)
                return;
            try
            {
                method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static MethodInfo Find(Type type, string methodName, int argCount)
        {
            var key = (type, methodName, argCount);
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; found == null && t != null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(flags))
                        if (m.Name == methodName && m.GetParameters().Length == argCount)
                            found = m;
                methods[key] = found;
            }
            return found;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.PendingInvoke { owner = this, method = methodName, time = Engine.now + time });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Step())
                Engine.coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.RemoveAll(c => c.owner == this);
        }
    }

    /// <summary>
    /// A running coroutine: resumes after a WaitForSeconds, or on the next frame for any other yield.
    /// </summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeTime;
        internal int resumeFrame;

        internal bool Step()
        {
            if (!routine.MoveNext())
                return false;
            if (routine.Current is WaitForSeconds wait)
                resumeTime = Engine.now + wait.seconds;
            else
                resumeFrame = Engine.frameCount + 1;
            return true;
        }
    }

    /// <summary>
    /// Suspends a coroutine for the given seconds.
    /// </summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
