/*
 * Runs a build-up hazard, freezing or dehydrating, that EnvironmentManager adds, configures and
 * then initialises. Init prepares the max-level damage and the storm prefab, and the manager's
 * Tick calls UpdateEnviroEffect each frame. Clock time is gathered into fixed steps; each step
 * raises a shared level and applies the per-step effect, or the max effect at the cap. Enabling
 * caches the player's base Slow value and shows the matching HUD gauge, and disabling restores
 * that value and hides the gauge.
 */
using UnityEngine;

public class EnviroEffect : MonoBehaviour
{
    public EnviroEffectType type;
    public float maxAmount = 100f;
    [Tooltip("Time In Seconds For Increment")]
    public float incrementSpeed = 1f;
    public float increment = 0.5f;
    [Tooltip("% Chance to spawn the prefab like the Sandstorm Etc..")]
    public float prefabSpawnChance = 5;
    public Color hudColorStart = Color.blue;
    public Color hudColorEnd = Color.blue;
    public float damageAtMax = 10;
	

    /// <summary>
    /// Static, so it is shared by every instance and kept after this component is destroyed. It is
    /// reset only when the effect is disabled while the player is dead.
    /// </summary>
    static public float curAmount = 0;
    float baseSlow, currTime;
    GameObject prefab = null;
    public GameObject spawnedInPrefab;
    DamageDef damageDef;
    PlayerManager player;

    public void Init()
    {
        damageDef = new DamageDef(null,
            damageAtMax,
            -1,
            null,
            false,
            4.0f,
            null,
            string.Empty,
            null);
        damageDef.showDmgNumbers = true;

        switch (type)
        {
            case EnviroEffectType.Freeze:
                prefab = Resources.Load("Prefabs/SnowStorm") as GameObject;
                break;
			
            case EnviroEffectType.Dehydrate:
                prefab = Resources.Load("Prefabs/SandStorm") as GameObject;
                break;
        }


        // AddComponent already ran OnEnable before the manager set type, so this second call shows
        // the HUD container for the real type and re-reads the base Slow.
        OnEnable();
    }

    void OnEnable()
    {
        if (Game.Instance != null)
        {
				
            player = Game.PlayerM;
            baseSlow = player.GetAttribValue(E.Attribs.Slow, false, true);
            EnableHud(true);
			
        }
    }

    void OnDisable()
    {
        if (Game.Instance != null && Game.PlayerM != null && player != null)
        {
            // Undoes the Dehydrate slow that ApplyEffectToPlayer writes each step.
            player.finalAttribValues[E.Attribs.Slow] = baseSlow;
            if (!player.isAlive)
                curAmount = 0;
        }
        EnableHud(false);
    }
	
    void OnDestroy()
    {
        player.attribs[(int)E.Attribs.Slow] = baseSlow;
    }

    public void UpdateEnviroEffect()
    {
        if (!Game.Clock.isPaused && player.isAlive)
        {
            // Time past incrementSpeed is dropped when the timer resets. With the defaults (1 s,
            // 0.5 per step, cap 100), the cap needs 200 steps, at least 200 seconds of unpaused
            // play.
            currTime += Game.Clock.deltaTime;

            if (currTime >= incrementSpeed)
            {
                currTime = 0;
                curAmount += increment;

                if (curAmount >= maxAmount)
                {
                    curAmount = maxAmount;
                    // Once capped, every later step lands here, so the max effect repeats every
                    // incrementSpeed seconds.
                    ApplyMaxEffectToPlayer(type);
                }
                else
                {
                    ApplyEffectToPlayer(type);
                }
            }
            UpdateHud(type);
        }
    }

    public void EnableHud(bool on)
    {
        switch (type)
        {
            case EnviroEffectType.Freeze:
                Game.UI.hud.containerFrozen.SetActive(on);
                break;
			
            case EnviroEffectType.Dehydrate:
                Game.UI.hud.containerDehydrate.SetActive(on);
                break;
        }
    }

    void UpdateHud(EnviroEffectType type)
    {
        // At a level of 25 out of 100, the gauge is a quarter full and its colour sits a quarter
        // of the way from start to end.
        float percentageTillMax = curAmount / maxAmount;

        switch (type)
        {
            case EnviroEffectType.Freeze:
                UISprite frLb = Game.UI.hud.frozenLabel;
			
                frLb.fillAmount = percentageTillMax;
                frLb.color = Color.Lerp(hudColorStart,
                    hudColorEnd,
                    percentageTillMax);
                break;
			
            case EnviroEffectType.Dehydrate:

                UISprite dhLb = Game.UI.hud.dehydrateLabel;
			
                dhLb.fillAmount = percentageTillMax;
                dhLb.color = Color.Lerp(hudColorStart,
                    hudColorEnd,
                    percentageTillMax);
                break;
        }
    }

    void ApplyEffectToPlayer(EnviroEffectType type)
    {

        switch (type)
        {
            case EnviroEffectType.Freeze:
				

                // With ints, Random.Range returns 1 to 100, so a chance of 5 passes on rolls 1 to
                // 4, which is 4 steps in 100. Only one storm exists at a time, because the slot is
                // shared on Game.
                if (Random.Range(1, 101) < prefabSpawnChance && Game.spawnedInEnviroEffectPrefab == null)
                {
                    Game.spawnedInEnviroEffectPrefab = GameObject.Instantiate(prefab);
                }
                break;
			
            case EnviroEffectType.Dehydrate:
                // Slow scales with the level: MoveSpeedMax 6 at level 60 of 100 gives 6 × 0.6 /
                // 1.2 = 3. At the cap this line stops running, so the last value stays.
                player.finalAttribValues[E.Attribs.Slow] = player.finalAttribValues[E.Attribs.MoveSpeedMax] * ((curAmount / maxAmount) / 1.2f);

                if (Random.Range(1, 101) < prefabSpawnChance && Game.spawnedInEnviroEffectPrefab == null)
                {
                    Game.spawnedInEnviroEffectPrefab = GameObject.Instantiate(prefab);
                    if (player.GetAttribValue(E.Attribs.SandGoggle, true, false) != 0)
                        Game.spawnedInEnviroEffectPrefab.GetComponent<SandStorm>().maxParticles = 50;
                }
                break;
        }
    }
	
    void ApplyMaxEffectToPlayer(EnviroEffectType type)
    {

        switch (type)
        {
            case EnviroEffectType.Freeze:
                // Freeze deals damage once and then skips while the controller reports frozen;
                // Dehydrate deals damage on every capped step.
                if (!Game.PlayerM.Controller.IsFrozen)
                {
                    Game.PlayerM.TakeDamage(damageDef);
                    Game.PlayerM.Controller.IsFrozen = true;
                }
                break;
			
			
            case EnviroEffectType.Dehydrate:
                Game.PlayerM.TakeDamage(damageDef);
                break;
        }
    }
}
