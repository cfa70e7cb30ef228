/*
 * Bat boss with two phases that fills the base Boss tables, builds nine State objects and starts
 * in the intro state. Each state walks its moveCoords through bossController.MoveToPosition, acts
 * on stateTimer, and most return to Idle, state 1. Idle then picks the next action with
 * phase-dependent weights. A blocked first bite from the multi-bite sends the boss into the
 * Stunned state, where the player can deal damage.
 */
using UnityEngine;

[RequireComponent(typeof(BossController))]
public class BossBat : Boss
{

	#region Boss Functions
	public override void Start ()
	{
		#region Boss Variables
		// Phase 1 begins at half health and moves 1.5 times faster than phase 0.
		moveSpeed = 8.5f ;
		
		phases = 2;
		phaseHPThresholds = new float[] {1f, 0.5f}; // Threshold indices correspond with phase indices.
		phaseSpeedMod = new float[]{1f, 1.5f};
		#endregion

		#region Damage Data Initialization
        // Entries are selected by index: animation events pass one to Boss.GetDamageData, and
        // SonicScreech uses entry 3 directly.
        damages = new DamageDef[4];
        damages[0] = new DamageDef(controller, 8, 0, null, false, 4f, null, string.Empty,null); //Swarm attack
        damages[1] = new DamageDef(controller, 16, 0, null, false, 4f, null, string.Empty, null);
        damages[2] = new DamageDef(controller, 5, 0, new float[] { 0, 100f }, true, projSpd: 10f, effectAmounts: new float[2] { 0, 1f }, altPrefab: string.Empty,_projDef:null);
        damages[3] = new DamageDef(controller, 10, 0, new float[] { 0, 0, 1000 }, true, projSpd: 4f, effectAmounts: new float[3] { 0, 0, 5f }, altPrefab: string.Empty, _projDef: null); //Sonic Wave
        #endregion

        // Damage data is in place before base.Start hands the boss to its controller; the states
        // are built afterwards, so SetState(0) is their first activation.
        base.Start();

        #region State Initialization
        // Order fixes the indices used in SetState calls: 0 Intro, 1 Idle, 2 Attack, 3 Multi Bite,
        // 4 Move Pattern 1, 5 Screech, 6 Spawn, 7 Spit, 8 Stunned.
        states = new State[] {
			new StateBat_Intro(this),
			new StateBat_Idle(this),

			new StateBat_Attack(this),
			new StateBat_AttackMultiBite(this),

			new StateBat_MovePat1(this),

			new StateBat_Screech(this),
			new StateBat_Spawn(this),
			new StateBat_Spit(this),
			new StateBat_Stunned(this)
		};
		#endregion

		SetState(0);
	}
	#endregion

	/// <summary>
	/// Spawns a pooled sonic-wave projectile at the boss aimed at the player. It takes damages[3]
	/// unscaled, skipping GetDamageData's loop, state and buff scaling.
	/// </summary>
	public void SonicScreech()
	{
		EnemyProjectile newProj = Game.GetGeneric<EnemyProjectile>("Proj_SonicWave", transform.position, Quaternion.identity);
		newProj.SetDamage(damages[3] , controller);
        Utils.LookAtOnY( newProj.transform, Game.PlayerM.goPlayer.transform );
	}

	public override void OnDeath ()
	{
		base.OnDeath ();
		
		Game.PlayerM.MetricTrigger(4);
	}
}

public class StateBat : State
{
	public BossBat boss;
	
	public StateBat(BossBat bat)
	{
		boss = bat;
	}

	public override void EnterState ()
	{
		base.EnterState ();
		// Registers each newly entered state with the boss controller.
		boss.bossController.StartNewState (this);
    }

    public override void OnBlock(bool wasBlocked)
    {
        base.OnBlock(wasBlocked);
    }

    public override void Update()
	{
		// State logic pauses while the player is dead, the game is paused or the boss has no life
		// left.
		if(!Game.PlayerM.isAlive || Game.Clock.isPaused || boss.controller.enemy.GetLifePercent() <= 0)
			return;

		base.Update ();
	}
}

// ------------------------------------- Actions ---------------------------------
public class StateBat_Attack : StateBat
{
	public StateBat_Attack(BossBat bat) : base(bat)
	{
		stateName = "Attack";
		
		//Set move data
		moveCoords = new Vector3[] {
			new Vector3(0,0.35f,0)
		};
		positionDelay = new float[1];
	}
	
	public override void Update ()
	{
		base.Update ();

		boss.bossController.MoveToPosition();

		if(finishedMoving)
		{
			// Waits 0.25 s after arriving, bites once, then restarts stateTimer2 so the return to
			// Idle comes 1.75 s after the bite.
			if(!didStateAction && stateTimer > 0.25f)
			{
				boss.controller.animator.SetTrigger("trigAttack");
				didStateAction = true;
				stateTimer2 = 0;
			}


			if(didStateAction && stateTimer2 > 1.75f)
			{
				boss.SetState(1);
			}
		}
	}
}
	
public class StateBat_AttackMultiBite : StateBat
{
	private int attackCount;
	private bool canAttack;

	public StateBat_AttackMultiBite(BossBat bat) : base(bat)
	{
		// Zigzags down through six waypoints at 1.5 times speed to end in front of the player.
		stateName = "Attack Multi Bite";
		
		//Set move data
		moveCoords = new Vector3[] {
			new Vector3(0,6,0),
			new Vector3(-2,5,0),
			new Vector3(2,4,0),
			new Vector3(-1,3,0),
			new Vector3(1,2,0),
			new Vector3(0, 0.35f, 0)
		};
		positionDelay = new float[6];

		attackCount = 0;
		canAttack = true;

		stateSpeedMod = 1.5f;
	}

	public override void EnterState ()
	{
		base.EnterState ();
		// Bite count restarts on every entry because the state object is reused.
		attackCount = 0;
	}
	
	public override void Update ()
	{
		base.Update ();
		
		boss.bossController.MoveToPosition();
		
		if(finishedMoving)
		{
			// Bites every 0.5 s by resetting stateTimer after each one; after five bites it stops
			// and returns to Idle 1.5 s after the last bite.
			if(!didStateAction && stateTimer > 0.5f && canAttack)
			{
				boss.controller.animator.SetTrigger("trigAttack");

				attackCount ++;
				stateTimer = 0;
			}

			if(attackCount >= 5) didStateAction = true;

			if(didStateAction && stateTimer > 1.5f)
			{
				boss.SetState(1);
			}
		}
	}

	public override void OnBlock (bool wasBlocked)
	{
		base.OnBlock (wasBlocked);
		// Blocking the first bite of the chain stuns the boss (state 8).
		if(wasBlocked && attackCount == 1)
		{
			boss.SetState(8);
		}
     
	}
}
	
public class StateBat_Idle : StateBat
{
	private float decisionTime;
	public StateBat_Idle(BossBat bat) : base(bat)
	{
		stateName = "Idle";

		//Set move data
		moveCoords = new Vector3[] {
			new Vector3(0,4,0),
		};
		positionDelay = new float[] {0.5f};
	}
	
	public override void EnterState ()
	{
		base.EnterState ();
		
		// The boss hesitates 2 s in phase 0 and 1 s in phase 1 before choosing.
		decisionTime = boss.bossController.curPhase == 0 ? 2 : 1;
	}
	
	public override void Update ()
	{
		base.Update ();

		boss.bossController.MoveToPosition();

		if(finishedMoving && stateTimer > decisionTime)
		{
			// Phase 0 weights: Attack 50, Spawn 25, Spit 25. Phase 1 weights: Multi Bite 30, Spawn
			// 30, Screech 20, Spit 20.
			switch(boss.bossController.curPhase)
			{
				case 0://Phase 0
					boss.ChooseState(new int[] { 50, 25, 25 }, new int[] { 2, 6, 7 });
					break;

				case 1://Phase 1
					boss.ChooseState(new int[] { 30, 30, 20 ,20}, new int[]{ 3, 6, 5, 7 });
					break;
				}
            
        }
	}
}
	
public class StateBat_Intro : StateBat
{
	public StateBat_Intro(BossBat bat) : base(bat)
	{
		stateName = "Intro";

		//Set move data
		moveCoords = new Vector3[] {
			new Vector3(0,4,0),
		};
		positionDelay = new float[1];
	}
	
	public override void Update ()
	{
		base.Update ();
			
		boss.bossController.MoveToPosition();

		if(finishedMoving)
		{
			// Clears the field and shows the intro dialog once, then moves to Move Pattern 1 after
			// stateTimer passes 1 s.
			if(!didStateAction)
			{
				Game.KillAllEnemies(false, false, false);
				
				didStateAction = true;
				Game.PopupM.CreateCharDialog(Game.Data.dialog.dialogData[1]);
			}

			if(stateTimer > 1)
			{
				boss.SetState(4);
			}
		}
	}
}
	
public class StateBat_MovePat1 : StateBat
{
	public StateBat_MovePat1(BossBat bat) : base(bat)
	{
		stateName = "Move Pattern 1";

		//Set move data
		moveCoords = new Vector3[] {
			new Vector3(0,6f,0),
			new Vector3(-2,5,0),
			new Vector3(-1,3,0),
			new Vector3(1,3,0),
			new Vector3(2,5,0)
		};
		// Loops through five waypoints at 1.25 times speed, then returns to Idle.
		positionDelay = new float[5];

		stateSpeedMod = 1.25f;
		
	}

	public override void Update ()
	{
		base.Update ();

		boss.bossController.MoveToPosition();

		if(finishedMoving)
		{
			boss.SetState(1);
		}
	}
}

public class StateBat_Screech : StateBat
{
	public StateBat_Screech(BossBat bat) : base(bat)
	{
		stateName = "Screech Stun";
		
		//Set move data
		moveCoords = new Vector3[] {
			new Vector3(0,3f,0),
		};
		positionDelay = new float[1];
	}
	

	public override void Update ()
	{
		base.Update ();

		boss.bossController.MoveToPosition();

		if(finishedMoving)
		{
			PlayAnim(boss, "trigScreech", true);
			// The screech projectile fires 0.25 s after arriving, and Idle follows once stateTimer
			// passes 1.75 s.
			if(!didStateAction && stateTimer > 0.25f)
			{
				boss.SonicScreech();
				didStateAction = true;
			}

			if(didStateAction && stateTimer > 1.75f)
			{
				boss.SetState(1);
			}
		}
	}
}
	
public class StateBat_Spawn : StateBat
{
	private int spawnAmount = 0;
	public StateBat_Spawn(BossBat bat) : base(bat)
	{
		stateName = "Spawn Bats";
		
		//Set move data
		moveCoords = new Vector3[] {
			new Vector3(0,4f,0)
		};
		positionDelay = new float[1];
	}
	
	public override void EnterState ()
	{
		base.EnterState ();
		// Summons 5 baby bats in phase 0 and 10 in phase 1.
		spawnAmount = boss.bossController.curPhase == 0 ? 5 : 10;
	}
	
	public override void Update ()
	{
		base.Update ();

		boss.bossController.MoveToPosition();

		if(finishedMoving)
		{
			PlayAnim(boss, "trigSummon", true);
			if(stateTimer > 0.65f && !didStateAction)
			{
				for(int i = 0; i < spawnAmount; i++)
				{
					// Bats spawn at the boss's own level at the origin position with no delay.
					Game.LevelM.SpawnSpecific((int)E.Enemies.BabyBat, boss.controller.spawnedLevel, new Vector3(), delay: 0);
                }
				
				didStateAction = true;
			}

			if(didStateAction && stateTimer > 1.75f)
			{
				boss.SetState(1);
			}
		}
	}
}

public class StateBat_Spit : StateBat
{
	public StateBat_Spit(BossBat bat) : base(bat)
	{
		stateName = "Spit Attack";

		moveCoords = new Vector3[] {
			new Vector3(-2,5,0),
			new Vector3(0,5.5f,0),
			new Vector3(2,5,0)
		};
	}
	
	public override void EnterState ()
	{
		base.EnterState ();

		//Set timer varies depending on phase..
		switch (boss.bossController.curPhase)
		{
		case 0:
			positionDelay = new float[]{1, 0, 1};
			break;
		case 1:
			positionDelay = new float[]{1, 1, 1};
			break;
		}

	}
	
	public override void Update ()
	{
		base.Update ();
		
		// While MoveToPosition returns true the boss is at a waypoint. moveActionCount limits each
		// waypoint to one spit animation, and IncrementMovePos resets the count when the boss
		// advances. Phase 0 spits only at the outer waypoints 0 and 2.
		if(boss.bossController.MoveToPosition())
		{
			switch(boss.bossController.curPhase)
			{
			case 0:
				if(boss.controller.moveIndex == 0 || boss.controller.moveIndex == 2)
				{
					if(moveActionCount == 0)
						PlayAnim(boss, "trigAttack2", false);
					moveActionCount ++;
				}
				break;
			case 1:
				if(moveActionCount == 0)
					PlayAnim(boss, "trigAttack2", false);
				moveActionCount ++;
				break;
			}
		}
        
        

		if(finishedMoving && stateTimer > 1.75f)
		{
			boss.SetState(1);
		}
	}
}

public class StateBat_Stunned : StateBat //This is used as a damage on the player phase.
{
	private float stunTime = 3;
	
	public StateBat_Stunned(BossBat bat) : base(bat)
	{
		stateName = "Stunned";
		
		moveCoords = new Vector3[] {
			bat.transform.position
		};
		positionDelay = new float[1];
	}
	
	public override void EnterState ()
	{
		base.EnterState ();
		
		// Rebuilt on entry from the current position so the boss holds where it was stunned.
		moveCoords = new Vector3[] {
			boss.transform.position
		};
	}
	
	public override void Update()
	{
		base.Update ();

		// The stun ends early once more than 150 damage lands in this state, otherwise after 3 s.
		if(stateDamage > 150)
		{
			boss.SetState(1);
		}
	
		if(stateTimer > stunTime)
		{
			boss.SetState(1);
		}
	}
}
