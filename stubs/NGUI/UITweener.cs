// Stand-in for NGUI's UITweener: the base of the tweens. While enabled, a tween moves its factor from 0 to 1
// (forward) or from 1 to 0 (reverse) over duration seconds of game time, after waiting delay seconds, and
// sets its value from the factor each Update; when it gets to the end it disables itself and calls its
// finished callbacks. Enabling it (or Play/PlayForward/PlayReverse) plays it from where it is;
// ResetToBeginning puts it back at the start of its direction.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay = 0f;
    public float duration = 1f;
    List<Action> onFinished = new List<Action>();

    float factor = 0f;
    bool forward = true;
    bool started = false;
    float startTime;

    public void AddOnFinished(Action callback)
    {
        onFinished.Add(callback);
    }

    public void Play(bool playForward)
    {
        forward = playForward;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void ResetToBeginning()
    {
        started = false;
        factor = forward ? 0f : 1f;
        Sample(factor);
    }

    void Update()
    {
        if (!started)
        {
            started = true;
            startTime = Time.time + delay;
        }
        if (Time.time < startTime)
        {
            return;
        }
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        factor = Mathf.Clamp01(factor + (forward ? step : -step));
        Sample(factor);
        if (forward ? factor >= 1f : factor <= 0f)
        {
            started = false;
            enabled = false;
            foreach (Action callback in onFinished.ToArray())
            {
                callback();
            }
        }
    }

    // Sets what is tweened for a factor between 0 (from) and 1 (to).
    protected abstract void Sample(float factor);
}
