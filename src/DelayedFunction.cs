/*
 * Runs callbacks after a delay through one shared component that is found or created on first
 * access. Push queues an entry, and each unpaused Update advances every timer and invokes each
 * entry once its delay has passed. Entries that have fired are removed at the start of the next
 * unpaused Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class DelayedFunction : MonoBehaviour
{
    private class FunctionEntry
    {
        public System.Action Function;
        public float Delay = 0;
        public float Timer = 0;
        public bool Expired = false;
    }

    private static DelayedFunction _Instance;
    private List<FunctionEntry> _Functions = new List<FunctionEntry>();

    /// <summary>
    /// Looks up an existing DelayedFunction in the scene first, and creates a new GameObject
    /// holding one only if none is found.
    /// </summary>
    public static DelayedFunction Instance { get 
    { 
            if(_Instance == null) 
            {
                _Instance = MonoBehaviour.FindObjectOfType<DelayedFunction>();
                if (_Instance == null)
                {                    
                    _Instance = new GameObject("[Singleton] DelayedFuncExec").AddComponent<DelayedFunction>();
                }
            }

            return _Instance;
        }
    }

    public void Push(float delay, System.Action function)
    {
        FunctionEntry func = new FunctionEntry() { Function = function, Delay = delay };
        _Functions.Add(func);
    }

    // Update is called once per frame
    void Update()
    {
        if (Game.Clock.isPaused)
            return;

        // Expired entries are removed here, one Update after they fire. Walking backwards keeps
        // RemoveAt from shifting entries that have not been visited yet.
        for (int i = _Functions.Count - 1; i >= 0; --i)
        {
            var f = _Functions[i];
            if(f.Expired)
            {
                _Functions.RemoveAt(i);
            }
        }

        // Count is read on every pass, so a callback that pushes a new entry during Invoke makes
        // that entry's timer advance in this same frame.
        for (int i = 0; i < _Functions.Count; ++i)
        {
            var f = _Functions[i];
            f.Timer += Time.deltaTime;

            // The test is strictly greater, so even a delay of 0 fires on the next unpaused Update
            // and never inside Push.
            if(f.Timer > f.Delay && !f.Expired)
            {
                f.Function.Invoke();
                f.Expired = true;
            }
        }
    }
}
