/*
 * Coroutine yield instruction that waits until an internal timer reaches WaitTime. The timer only
 * advances by the frame time on frames where the predicate returns true.
 */
using UnityEngine;
using System;

public class CustomWait : CustomYieldInstruction
{
    private Func<bool> WaitPredicate;
    private float WaitTime;

    private float Timer;

    public CustomWait(float WaitTime, Func<bool> WaitPredicate)
    {
        this.WaitTime = WaitTime;
        this.WaitPredicate = WaitPredicate;
    }

    public override bool keepWaiting
    {
        get
        {
            if(WaitPredicate())
            {
                Timer += Time.deltaTime;
            }

            return Timer < WaitTime;
        }
    }
}
