using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Sits beside the Boss and its Enemy: walks the active state's path, tracks the phase from the
/// boss's life and runs the death sequence that hands over to LevelManager.
/// </summary>
public class BossController : MonoBehaviour
{
    [NonSerialized]
    public Boss boss;
    [NonSerialized]
    public Enemy enemy;
    [NonSerialized]
    public int curPhase;
    [NonSerialized]
    public bool deathEffectBegun;

    // Time held at the current point of the path.
    private float positionTimer;

    void Awake()
    {
        // Needed as soon as the boss is spawned: LevelManager reads the life through it at once.
        enemy = GetComponent<Enemy>();
    }

    void OnEnable()
    {
        // A boss taken back from the enemy pool starts again in its first phase.
        Init();
    }

    public void SetBoss(Boss _boss)
    {
        boss = _boss;
    }

    public void Init()
    {
        curPhase = 0;
        deathEffectBegun = false;
        positionTimer = 0f;
    }

    /// <summary>
    /// Points the boss at the first point of the new state's path.
    /// </summary>
    public void StartNewState(State state)
    {
        enemy.curMovePos = state.moveCoords;
        enemy.moveIndex = 0;
        enemy.curTarget = state.moveCoords[0];
        enemy.moveTimer = 0f;
        enemy.canMove = true;
        enemy.stopMovement = false;
        positionTimer = 0f;
    }

    /// <summary>
    /// Moves along the active state's path. Returns true while the boss holds at a point, false
    /// while it travels and on the frame it moves on. Past the last point it holds there.
    /// </summary>
    public bool MoveToPosition()
    {
        State state = boss.activeState;
        float speed = boss.moveSpeed * boss.GetPhaseSpeedMod() * state.stateSpeedMod;
        bool atPos = enemy.MoveToward(speed, enemy.curTarget);

        if (atPos && !state.finishedMoving)
        {
            float delay = enemy.moveIndex < state.positionDelay.Length ? state.positionDelay[enemy.moveIndex] : 0f;
            if (positionTimer >= delay)
            {
                // The last point sets the state's finishedMoving through IncrementMovePos.
                positionTimer = 0f;
                enemy.IncrementMovePos();
                return false;
            }

            positionTimer += Game.Clock.deltaTime;
        }

        return atPos;
    }

    public void TookDamage(float damage, bool showHitAnim)
    {
        if (boss.activeState != null)
        {
            boss.activeState.stateDamage += damage;
        }

        // The next phase starts when the life falls to its threshold; the last phase is kept.
        if (curPhase < boss.phases - 1 && enemy.GetLifePercent() <= boss.GetPhaseHPThreshold())
        {
            curPhase++;
        }
    }

    public void OnDeath()
    {
        deathEffectBegun = true;
        boss.OnDeath();
        StartCoroutine(DeathEffectCR());
    }

    private IEnumerator DeathEffectCR()
    {
        // The boss stops where it is, bursts a few times, then leaves the battle and the level
        // carries on with its victory sequence.
        BattleObjectDef def = enemy.definition;
        Color color = GameDetails.GetColor(def.deathColor);
        Game.cameraFollow.CameraShake(6, 1);

        for (int i = 0; i < 3; i++)
        {
            Vector3 pos = transform.position + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f), 0f);
            FXManager.SpawnParticles(pos, Utils.RandomIndex<int>(def.deathFX), color);
            Game.SoundM.Play2DSound(def.soundDeath, 1, 1);
            yield return new WaitForSeconds(0.3f);
        }

        enemy.SetState(EnemyState.Dead);
        Game.PoolEnemy(enemy);
        Game.LevelM.EndBossSequence(def);
    }
}
