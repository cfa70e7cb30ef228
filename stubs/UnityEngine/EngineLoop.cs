// Stand-in for the engine's own frame loop (not a Unity API: the engine runs the frames itself); here tests
// call EngineLoop.Step to run one frame and EngineLoop.Reset to start over.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<PendingDestroy> pendingDestroys = new List<PendingDestroy>();
        internal static bool inEndOfFrame;

        // One frame: advances Time by deltaTime, destroys what was due, calls Start on enabled scripts of
        // active objects that haven't started, then sends the 2D contacts' messages (Contacts2D), then
        // Update, then LateUpdate, then continues coroutines (those waiting for the end of the frame last).
        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.Advance(deltaTime);

            foreach (PendingDestroy pending in pendingDestroys.ToArray())
            {
                if (Time.time >= pending.time)
                {
                    Object.RemoveReference(pendingDestroys, pending);
                    Object.Destroy(pending.target);
                }
            }

            List<MonoBehaviour> scripts = LiveScripts();
            foreach (MonoBehaviour mb in scripts)
            {
                if (mb.live && !mb.started)
                {
                    mb.started = true;
                    Messages.Send(mb, "Start");
                }
            }
            Contacts2D.Step();
            foreach (MonoBehaviour mb in scripts)
            {
                if (mb.live && mb.started)
                {
                    Messages.Send(mb, "Update");
                }
            }
            foreach (MonoBehaviour mb in scripts)
            {
                if (mb.live && mb.started)
                {
                    Messages.Send(mb, "LateUpdate");
                }
            }

            RunCoroutines(false);
            inEndOfFrame = true;
            try
            {
                RunCoroutines(true);
            }
            finally
            {
                inEndOfFrame = false;
            }
        }

        // Destroys every live object (OnDisable and OnDestroy are called), drops coroutines, pending
        // destroys, placed assets and a pending click, and sets Time back to zero.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.LiveObjects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Object.Destroy(go);
                }
            }
            foreach (GameObject go in GameObject.LiveObjects.ToArray())
            {
                Object.Destroy(go);
            }
            coroutines.Clear();
            pendingDestroys.Clear();
            Resources.ClearPlaced();
            Input.ResetClick();
            Time.ResetClock();
        }

        static List<MonoBehaviour> LiveScripts()
        {
            List<MonoBehaviour> result = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.LiveObjects)
            {
                foreach (Component c in go.ComponentList)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.live)
                    {
                        result.Add(mb);
                    }
                }
            }
            return result;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.IsReady(endOfFrame))
                {
                    co.Advance();
                }
            }
            coroutines.RemoveAll(co => co.finished);
        }

        internal static void AddCoroutine(Coroutine co)
        {
            coroutines.Add(co);
        }

        internal static List<Coroutine> CoroutinesOf(MonoBehaviour owner)
        {
            List<Coroutine> result = new List<Coroutine>();
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == owner && !co.finished)
                {
                    result.Add(co);
                }
            }
            return result;
        }

        internal static void ScheduleDestroy(Object obj, float atTime)
        {
            pendingDestroys.Add(new PendingDestroy { target = obj, time = atTime });
        }

        sealed class PendingDestroy
        {
            internal Object target;
            internal float time;
        }
    }
}
