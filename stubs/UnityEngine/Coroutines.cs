// Stand-in for the Unity engine's coroutines and yield instructions: Coroutine, YieldInstruction,
// WaitForSeconds (game time), WaitForEndOfFrame, CustomYieldInstruction (keepWaiting, checked at once and
// then once a frame). A coroutine that yields null waits one frame; one that yields an IEnumerator runs it
// to its end first (its first step at once); one that yields a Coroutine waits until that one has finished.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        internal bool finished;

        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        int waitFrame;
        bool yieldedAtEndOfFrame;
        float resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            root = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal void Stop()
        {
            finished = true;
        }

        // Whether what it last yielded is over; never within the frame it yielded in.
        internal bool IsReady(bool endOfFrame)
        {
            if (finished)
            {
                return false;
            }
            if (waitingOn is WaitForEndOfFrame)
            {
                return endOfFrame && (Time.frameCount > waitFrame || !yieldedAtEndOfFrame);
            }
            if (endOfFrame || Time.frameCount <= waitFrame)
            {
                return false;
            }
            if (waitingOn is WaitForSeconds)
            {
                return Time.time >= resumeTime;
            }
            Coroutine other = waitingOn as Coroutine;
            if (other != null)
            {
                return other.finished;
            }
            return true;
        }

        // Runs steps until the routine yields something to wait for, or ends.
        internal void Advance()
        {
            while (!finished)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    finished = true;
                    return;
                }
                if (finished)
                {
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        finished = true;
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    stack.Push(nested);
                    continue;
                }
                Coroutine other = current as Coroutine;
                if (other != null && other.finished)
                {
                    continue;
                }
                waitingOn = current;
                waitFrame = Time.frameCount;
                yieldedAtEndOfFrame = EngineLoop.inEndOfFrame;
                WaitForSeconds wait = current as WaitForSeconds;
                if (wait != null)
                {
                    resumeTime = Time.time + wait.seconds;
                }
                return;
            }
        }
    }
}
