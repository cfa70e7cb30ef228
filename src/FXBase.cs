/*
 * Holds the state every pooled effect shares: its transform, elapsed Timer and LifeTime, where a
 * LifeTime of 0 marks the entry as free.
 */
using UnityEngine;

public abstract class FXBase
{
    public Transform Transform;
    public float Timer;
    public float LifeTime;
}
