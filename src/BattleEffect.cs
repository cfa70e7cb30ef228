using UnityEngine;

/// <summary>
/// Base of the pooled battle effects that BattleEffectManager hands out. The manager sets the
/// values, an optional timed destroy, then calls ResetEffect, which runs OnSpawn. DestroyEffect
/// runs OnExit and deactivates the object, which frees it for reuse from the pool.
/// </summary>
public class BattleEffect : MonoBehaviour
{
    [HideInInspector] public float[] values;

    // Seconds left before a timed destroy; -1 when none is set.
    private float destroyTimer = -1f;

    public void SetValues(float[] _values)
    {
        // A copy, so effects that adjust their values never change the caller's array, which is
        // often a table row.
        values = (float[])_values.Clone();
        OnValueChange();
    }

    public void ResetEffect()
    {
        OnSpawn();
    }

    public void TimedDestroy(float time)
    {
        destroyTimer = time;
    }

    public void DestroyEffect()
    {
        destroyTimer = -1f;
        // OnExit runs while the object is still active, so it can still find itself by tag.
        OnExit();
        gameObject.SetActive(false);
    }

    public virtual void Update()
    {
        // Counts only while the clock runs, as spell durations do.
        if (destroyTimer > 0f && !Game.Clock.isPaused)
        {
            destroyTimer -= Game.Clock.deltaTime;
            if (destroyTimer <= 0f)
            {
                DestroyEffect();
            }
        }
    }

    public virtual void OnValueChange()
    {
    }

    public virtual void OnSpawn()
    {
    }

    public virtual void DoEffect()
    {
    }

    public virtual void OnExit()
    {
    }
}
