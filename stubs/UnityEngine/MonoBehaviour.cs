// Stand-in for the Unity engine's MonoBehaviour: the base of scripts. The engine's messages (Awake, OnEnable,
// Start, Update, LateUpdate, OnDisable, OnDestroy) are found by name through reflection on the script's
// class and its bases, whatever their access modifier, and called as the engine does; coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        // True between OnEnable and OnDisable: enabled, on an active object.
        internal bool live;

        // Awake the first time the object is active; OnEnable when it becomes enabled on an active object,
        // OnDisable when it stops being so. Coroutines stop when the object is deactivated.
        internal void RefreshState()
        {
            if (isDestroyed || gameObject == null)
            {
                return;
            }
            bool objectActive = gameObject.activeInHierarchy;
            if (objectActive && !awoken)
            {
                awoken = true;
                Messages.Send(this, "Awake");
                if (isDestroyed)
                {
                    return;
                }
                objectActive = gameObject.activeInHierarchy;
            }
            bool shouldBeLive = objectActive && enabled;
            if (shouldBeLive && !live)
            {
                live = true;
                Messages.Send(this, "OnEnable");
            }
            else if (!shouldBeLive && live)
            {
                live = false;
                Messages.Send(this, "OnDisable");
            }
            if (!objectActive)
            {
                StopAllCoroutines();
            }
        }

        internal override void OnDestroying()
        {
            if (live)
            {
                live = false;
                Messages.Send(this, "OnDisable");
            }
            StopAllCoroutines();
            if (awoken)
            {
                Messages.Send(this, "OnDestroy");
            }
        }

        // Runs the routine's first step at once and the rest as frames pass (see EngineLoop).
        // As in the engine, a coroutine can't start on an inactive object: an error is logged and null returned.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Begin(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Messages.Find(GetType(), methodName, value == null ? 0 : 1);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)method.Invoke(this, value == null ? null : new object[] { value });
            return Begin(routine, methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (isDestroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine, methodName);
            EngineLoop.AddCoroutine(co);
            co.Advance();
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in EngineLoop.CoroutinesOf(this))
            {
                if (co.root == routine)
                {
                    co.Stop();
                }
            }
        }

        // Only stops the coroutines that were started by that name.
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in EngineLoop.CoroutinesOf(this))
            {
                if (co.methodName == methodName)
                {
                    co.Stop();
                }
            }
        }

        internal void StopAllCoroutines()
        {
            foreach (Coroutine co in EngineLoop.CoroutinesOf(this))
            {
                co.Stop();
            }
        }
    }

    // Finds and calls the engine's messages by name.
    static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived method of that name with that many parameters, public or not.
        internal static MethodInfo Find(Type type, string name, int parameterCount)
        {
            var key = (type, name, parameterCount);
            MethodInfo found;
            if (cache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            cache[key] = found;
            return found;
        }

        // Calls the message if the script has it (with args: the form that takes them); an exception is
        // logged and doesn't stop the caller, as in the engine. A message written as a coroutine (returning
        // IEnumerator) is started as one.
        internal static void Send(MonoBehaviour target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(target, args);
                IEnumerator routine = result as IEnumerator;
                if (routine != null)
                {
                    target.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }
    }
}
