using UnityEngine;

/// <summary>
/// One state of a boss's state machine. Boss.SetState calls ExitState on the old state and
/// EnterState on the new one, and Boss.Update calls Update each frame. The state's moveCoords and
/// positionDelay are the path that BossController.MoveToPosition walks.
/// </summary>
public class State
{
    public string stateName = string.Empty;

    // stateTimer counts from entering the state and starts again once the path is finished;
    // stateTimer2 only starts again when a state sets it.
    public float stateTimer;
    public float stateTimer2;

    public float stateDamageMod = 1f;   // multiplies the boss's damage in this state
    public float stateSpeedMod = 1f;    // multiplies the boss's move speed in this state
    public float stateDamage;           // damage the boss took during this state

    public bool didStateAction;
    public bool finishedMoving;
    public int moveActionCount;         // actions done at the current point, cleared at each new point

    public Vector3[] moveCoords = new Vector3[0];
    public float[] positionDelay = new float[0];    // seconds to hold at each point of moveCoords

    private bool playedAnim;

    public virtual void EnterState()
    {
        stateTimer = 0f;
        stateTimer2 = 0f;
        stateDamage = 0f;
        didStateAction = false;
        finishedMoving = false;
        moveActionCount = 0;
        playedAnim = false;
    }

    public virtual void ExitState()
    {
    }

    public virtual void Update()
    {
        stateTimer += Game.Clock.deltaTime;
        stateTimer2 += Game.Clock.deltaTime;
    }

    public virtual void OnBlock(bool wasBlocked)
    {
    }

    /// <summary>
    /// Called when the boss has reached and held the last point of moveCoords.
    /// </summary>
    public void FinishedMoving()
    {
        finishedMoving = true;
        stateTimer = 0f;
    }

    /// <summary>
    /// Fires an animator trigger on the boss; with once set, only the first call in this visit of
    /// the state fires it.
    /// </summary>
    public void PlayAnim(Boss boss, string trigger, bool once)
    {
        if (once && playedAnim)
        {
            return;
        }

        playedAnim = true;
        boss.AnimTrigger(trigger);
    }
}
