/*
 * Game clock held as a plain object. Its owner must call Tick once per frame to compute the scaled
 * deltaTime that other scripts read. Pause only sets a flag and Tick keeps running, so each
 * consumer checks isPaused itself. The three faction multipliers further scale deltaTime per side.
 */
using UnityEngine;

public class Clock
{

    public float timeMultiplier;
    public float time;
    public float deltaTime;
    public float timeSinceLevelLoad;
    public float lastUpdateTime;
    public float masterPlayerTime;
    public float masterEnemyTime;
    public float masterNeutralTime;
    public bool isPaused;

    public Clock()
    {
        timeMultiplier = 1f;
        // Captured once at construction and never refreshed here.
        timeSinceLevelLoad = Time.timeSinceLevelLoad;

        masterPlayerTime = 1f;
        masterEnemyTime = 1f;
        masterNeutralTime = 1f;

        Application.targetFrameRate = 60;
    }

    public void Tick()
    {
        // A timeMultiplier of 0.5 at 60 fps gives about 0.0083 s per tick.
        deltaTime = Time.deltaTime * timeMultiplier;
        time += deltaTime;
        lastUpdateTime = Time.time;
    }

    public void Pause()
    {
        isPaused = true;
    }

    public void Resume()
    {
        Application.targetFrameRate = 60;
        isPaused = false;
    }

    public void TogglePause()
    {

        isPaused = !isPaused;
    }

    public float EnemyMoveTime()
    {
        return deltaTime * masterEnemyTime;
    }

    public float PlayerMoveTime()
    {
        return deltaTime * masterPlayerTime;
    }

    public float NeutralMoveTime()
    {
        return deltaTime * masterNeutralTime;
    }
}
