/*
 * Base for scripted bosses: subclasses fill the phase tables, damage list and State array, and
 * this class runs the active State. Awake caches the sibling BossController and BattleObject, and
 * Start hands the boss to the controller before initializing it. Update ticks the active state
 * only while unpaused with the player alive. GetDamageData turns a stored damage entry into a
 * scaled copy for each attack.
 */
using System;
using UnityEngine;

public class Boss : MonoBehaviour
{
	[NonSerialized]
	public float moveSpeed;
	[NonSerialized]
	public int phases;			//Number of total phases
	[NonSerialized]
	public int[,] phaseDecisions;
	/// <summary>
	/// Indexed by phase; GetPhaseHPThreshold reads the entry after the current phase.
	/// </summary>
	[NonSerialized]
	public float[] phaseHPThresholds; //The life numbers when a new phase should take place.
	[NonSerialized]
	public float[] phaseSpeedMod;

	[NonSerialized]
	public float damageBuff;	//Certain phases might increase damage of all attacks.
    [NonSerialized]
    public DamageDef[] damages;
    
	[NonSerialized]
	public BossController bossController;
	[NonSerialized]
	public BattleObject controller;
	[NonSerialized]
	public State activeState;
	[NonSerialized]
	public State[] states;
	[NonSerialized]
	public Transform transform;
	
	#region Monobehavior Functions
	public virtual void Awake()
	{
		transform = GetComponent<Transform>();
		bossController = GetComponent<BossController> ();
		controller = GetComponent<BattleObject> ();
    }

	public virtual void Start()
	{
		bossController.SetBoss (this);
		bossController.Init ();
	}

	/// <summary>
	/// A debug key jumps to a random state with equal weight for every entry in states.
	/// </summary>
	public virtual void Update()
	{
		if(!Game.Clock.isPaused && Game.PlayerM.isAlive && activeState != null)
			activeState.Update ();

		if(activeState == null)
			Debug.LogError("ERROR: Active state null!!");

		if(GameDetails.isDebug && Input.GetKeyDown(KeyCode.E))
		{
			int[] stateIndeces = new int[bossController.boss.states.Length];
			int[] chances = new int[bossController.boss.states.Length];
			for(int i = 0; i < stateIndeces.Length; i++)
			{
				chances[i] = 1;
				stateIndeces[i] = i;
			}
			ChooseState(chances, stateIndeces);
		}
    }
		
	public virtual void OnCollision()
	{}

	public virtual void OnDeath()
	{
		Game.UI.hud.SetGuideBlock(false);
	}
	#endregion

	#region Phase Getters
	public float GetPhaseSpeedMod()
	{
		// Indexes phaseSpeedMod directly by the controller's current phase.
		if(bossController.curPhase <= phases)
			return phaseSpeedMod[bossController.curPhase];
		return 1f;
	}

	public float GetPhaseHPThreshold()
	{
		// Returns the next phase's threshold, or 0 when there is none: with thresholds {1, 0.5},
		// phase 0 gives 0.5 and phase 1 gives 0.
		float threshold = 0f;
		if(phaseHPThresholds.Length > bossController.curPhase + 1)
			threshold = phaseHPThresholds[bossController.curPhase + 1];
		return threshold;
	}
	#endregion

	#region Animation
	public void AnimTrigger(string trigger)
	{
		controller.animator.SetTrigger (trigger);
	}

	public void AnimBool(string trigger, bool result)
	{
		controller.animator.SetBool (trigger, result);
	}
    #endregion

    #region Action Setters


    public DamageDef GetDamageData(int index)
    {
        // Fresh DamageDef per call, so the scaling below doesn't change the stored entries.
        DamageDef copy = new DamageDef(damages[index].source, damages[index].damage, damages[index].damType, damages[index].effects, damages[index].isProjectile, damages[index].projSpeed, damages[index].effectValues, damages[index].altProjPrefab , damages[index].projDef);


        #region Scale Monster Based off of endless progression
        // Damage 8 with 2 loops and growth 0.1 becomes 9.6; level growth 1 adds 2 for 11.6; state
        // mod 1.5 gives 17.4; a 0.5 buff gives 26.1.
        copy.damage += copy.damage * (Game.LevelM.completionLoops * GameDetails.loopDamageGrowth);
        copy.damage += (Game.ActiveGameMode.enemyLevelGrowth) * Game.LevelM.completionLoops;
        #endregion
        
        copy.damage *= activeState.stateDamageMod;
        copy.damage += copy.damage * damageBuff;
        return copy;
    }
    #endregion

    #region State Change Functions
    //Chooses the next move based off above % chances with states as the states indeces.
    public void ChooseState (int[] _chances, int[] _stateIndeces)
    {
        // Picks one of the given state indices, weighted by the matching chance, and uses it as
        // the position in states.
        int choice = Utils.GetWeightedChoice(_stateIndeces, _chances);
        SetState(states[choice]);
    }

    // Sets boss state from state objects
    public void SetState (State state)
    {
        // The old state exits before the new one becomes active and enters.
        if (activeState != null) // This is only null for the first state.
            activeState.ExitState();

        activeState = state;

        activeState.EnterState();
    }

    // Sets boss state from its index in the states array
    public void SetState (int stateIndex)
    {
        // Out-of-range indices are ignored and the current state keeps running.
        if (stateIndex >= 0 && stateIndex < states.Length)
            SetState(states[stateIndex]);
    }
    #endregion
}
