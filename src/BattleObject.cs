/*
 * Runs one spawned battle object (enemy, item or boss) through its life in a pooled Unity scene.
 * Awake caches the child sprite's renderer and animator and the collider bounds. Init rolls a
 * speed and starts the walk animation, and Tick drifts dead or item objects downward. MoveToward
 * and IncrementMovePos walk the curMovePos waypoints, and bosses coordinate with BossController
 * and the active boss State. DeathEffect runs once per life: it pays rewards, spawns loot and
 * effects, then returns the object to the pool through KillEnemy or leaves it in place for bosses
 * and death sprites.
 */
using UnityEngine;

public class BattleObject : MonoBehaviour
{
	[System.NonSerialized]
	public Transform transform;
	[System.NonSerialized]
	public SpriteRenderer renderer;
	[System.NonSerialized]
	public Collider2D collider;
	[System.NonSerialized]
	public Animator animator;
	[System.NonSerialized]
	public Bounds bounds;
	[System.NonSerialized]
	public Transform sprite;
	[System.NonSerialized]
	public BattleObjectDef definition;
	[System.NonSerialized]
	public BossController bossCon;
	[System.NonSerialized]
	public Enemy enemy;
	[System.NonSerialized]
	public float curSpeed;

	[System.NonSerialized]
	public int moveIndex;
	[System.NonSerialized]
	public float moveTimer;
	[System.NonSerialized]
	public bool canMove;	// Check to see if the boss is allowed to move.
	[System.NonSerialized]
	public bool didRangeAttack;
	[System.NonSerialized]
	public bool stopMovement;
	/// <summary>
	/// Distance in world units under which MoveToward treats the pivot as having reached its
	/// target.
	/// </summary>
	float moveThreshold = 0.1f;
	[System.NonSerialized]
	public MovementDef moveData;
	[Show]
	public Vector3 curTarget;
	[Show]
	public Vector3[] curMovePos;

	[System.NonSerialized]
	public bool isAlive;		// False once the object has died.
	[System.NonSerialized]
	public bool atPlayer;
	[System.NonSerialized]
	public bool hitPlayer; 		//Once the player has made contact with the enemy once - make it so other player projectiles won't compelete attacks.
	[System.NonSerialized]
	public bool ignoreLootDrop;

	/// <summary>
	/// Set by Init; boss states pass it on so their summoned enemies spawn at the same level.
	/// </summary>
	[System.NonSerialized]
	public int spawnedLevel = 1;

	[System.NonSerialized]
	public static bool VisualizeColliders = false;
	[System.NonSerialized]
	public static bool useAstarPathing = false;

	[System.NonSerialized]
	public int activeListIndex;

	[System.NonSerialized]
	public EnemyState state;

	#region Event handling
	[System.NonSerialized]
	public System.Action<int> OnDeathEvent;

	/// <summary>
	/// DeathEffect calls this before clearing isAlive, so overrides still see the object as alive.
	/// </summary>
	public virtual void OnDeath()
	{
		if(GameDetails.UsingLootDrops)
			Game.HandleLootDrop(definition);
		if(OnDeathEvent != null)
			OnDeathEvent(definition.GetID());
		// Cleared after firing so a second OnDeath call does not notify listeners twice.
		OnDeathEvent = null;
	}

	public virtual void OnSpawn()
	{
	}

	public virtual void OnTakeDamage()
	{

	}

	public virtual void OnHitPlayer()
	{

	}
	#endregion

	#region Awake/Initialization

	/// <summary>
	/// Requires a child named "sprite" carrying the SpriteRenderer and Animator, and a Collider2D
	/// on this object; the lookups below dereference them without checks.
	/// </summary>
	public virtual void Awake()
	{
		transform = GetComponent <Transform>();
		sprite = transform.FindChild ("sprite");
		renderer = sprite.GetComponent<SpriteRenderer> ();
		animator = sprite.GetComponent<Animator> ();
		collider = GetComponent<Collider2D> ();
		bounds = collider.bounds;
	}

	public virtual void Init(BattleObjectDef item, int level = 1)
	{
		spawnedLevel = level;
		definition = BattleObjectDef.CopyDef(item);

		// Base speed plus a random bonus of up to speed times variance, scaled by the level's
		// master speed: AttribSpeed 2, variance 0.5 and master 1 give a speed between 2 and 3.
		curSpeed = definition.AttribSpeed + (Random.Range(0.0f, definition.AttribSpeed * item.moveSpeedVariance) * Game.LevelM.masterEnemySpeed);
		isAlive = true;

		atPlayer = false;
		hitPlayer = false;

		// Stationary objects, and any spawned while the player is dead, keep their rotation and
		// state. The 180° turn about Y flips local x and z, which MoveToward's direction math
		// depends on.
		if(!definition.IsStationary() && Game.PlayerM.isAlive)
		{
			transform.localRotation = Quaternion.Euler(0, 180, 0);
			SetState(EnemyState.Moving);
		}

		OnSpawn();
	}
	#endregion

	#region Animations
	public void SetState(EnemyState newState, bool forceState = false)
	{
		// Repeated calls with the same state don't restart the animation unless forceState is set;
		// states without a case here, such as Dead, only update the field.
		if(state != newState || forceState)
		{
			state = newState;

			switch(newState)
			{
				case EnemyState.Idle: 
					Play("Idle");
					break;
				case EnemyState.Attacking: 
					Play("Attack");
					break;
				case EnemyState.Moving:
					Play("Walk");
					break;
			}
		}
	}

	public void Play(string Animation)
	{
		// Bosses are skipped; their animators are driven through triggers and bools from the boss
		// states instead.
		if(animator && !definition.IsBoss())
			animator.Play(Animation);
	}
	#endregion

	#region Logic
	public virtual void Tick(bool isPlayerDead)
	{
		// Dead objects, items, and everything once the player has died scroll downward at the
		// player's relative speed and show their idle pose instead of running movement logic.
		if(isPlayerDead || !isAlive || definition.GetSpawnType() == E.SpawnTypes.Item)
		{
			Vector3 down = Vector3.down;
			if(Game.PlayerM.useRelativeSpeed)
				transform.Translate(down * Game.PlayerM.RelativeSpeed * Game.Clock.deltaTime);

			if(animator != null)
				animator.SetBool( "isIdle", true );
		}
	}

	private Vector3 GetPivotPosition(){
		// Bottom centre of the collider, so arrival at a waypoint is measured from the object's
		// feet.
		return new Vector3(transform.position.x, transform.position.y - (collider.bounds.size.y / 2), transform.position.z);
	}

	public float GetModifiedSpeed(){
		// Per-waypoint multiplier for the status effect, defaulting to 1 once moveIndex runs past
		// the positionSpeed table.
		float attrib = moveIndex < moveData.positionSpeed.Length ? moveData.positionSpeed[moveIndex]: 1.0f;
		float slowAmount = enemy != null ? (enemy.statusAttribs[0]) : 0.0f;

		// Slot 0 of the enemy's status attributes is added after scaling, and the result is
		// clamped at zero: curSpeed 3, a status value of -1 and a multiplier of 2 give 1.
		return Mathf.Max(curSpeed + (slowAmount * attrib), 0);
	}

	public bool MoveToward( float speed, Vector3 target )
	{
		// Arrival is decided before moving, so the frame that reaches the target still reports
		// false and the next frame reports true.
		bool atEnd = Mathf.Abs( Vector3.Distance( GetPivotPosition(), target ) ) < moveThreshold;

		// Pivot minus target points away on x and z, but with the 180° Y rotation from Init the
		// local Translate moves toward the target on those axes. Y is negated because the rotation
		// leaves the local y axis unchanged.
		Vector3 moveDir = GetPivotPosition() - target;
		moveDir.y = -moveDir.y; //Flipping world axis for 'downwards' movement

		if( !atEnd && canMove && isAlive )
		{
			// Once a boss's death effect has begun it reports arrival without moving, so boss
			// states stop advancing.
			if( definition.IsBoss() && bossCon.deathEffectBegun )
				return true;

			// Bosses move by the raw offset, so they slow as they close in; distance 2, speed 8.5
			// and a 0.016 s frame give a 0.272 step. Others use the normalized direction and move
			// at constant speed.
			if(definition.IsBoss())
				transform.Translate( moveDir * speed * Game.Clock.deltaTime );
			else
				transform.Translate( moveDir.normalized * speed * Game.Clock.deltaTime );
		}

		// A boss stays stopped after arriving until IncrementMovePos sets canMove again. A
		// non-boss resumes whenever it is off target.
		if(definition.IsBoss() && atEnd)
			canMove = false;
		if(!definition.IsBoss())
			canMove = !atEnd;

		return atEnd;
	}

	/// <summary>
	/// Advances to the next waypoint and returns true when the path is over. A boss that hits its
	/// stop index stops but returns false. It does nothing without an Enemy component.
	/// </summary>
	public bool IncrementMovePos()
	{
		if(enemy != null)
		{
			canMove = true;
			moveTimer = 0;

			// Capped at the array length so repeated calls past the end can't run the index beyond
			// it.
			moveIndex = Mathf.Min(moveIndex + 1, curMovePos.Length);

			// Non-bosses always stop at stopIndex; bosses only when stopIndex is not -1.
			if(!definition.IsBoss() && moveIndex >= moveData.stopIndex)
			{
				stopMovement = true;
				return true;
			}
			else if(definition.IsBoss() && moveIndex >= moveData.stopIndex && moveData.stopIndex != -1)
			{
				stopMovement = true;
				return false;
			}

			// The end of the path is reported to the boss's active state before returning.
			if(moveIndex == curMovePos.Length)
			{
				if(bossCon != null)
					bossCon.boss.activeState.FinishedMoving();
				return true;
			}

			if(!definition.IsBoss())
			{
				// For non-bosses, a waypoint with zero x and z means the player's current
				// position, read once here and not tracked afterwards.
				if(curMovePos[moveIndex].x == 0 && curMovePos[moveIndex].z == 0)
					curTarget = Game.PlayerM.goPlayer.transform.position;
				else
					curTarget = curMovePos[moveIndex];
			}
			else
				curTarget = curMovePos[moveIndex];

			// Resets the per-waypoint action count so a state such as the bat's spit can act once
			// at each new waypoint.
			if(bossCon != null) bossCon.boss.activeState.moveActionCount = 0;
			
			return false;
		}
		return false;
	}

	/// <summary>
	/// Checks to see if object is to spawn a collect item on its death, and does so if passes condition
	/// </summary>
	public void CollectItemCheck()
	{
		if(definition.collectItems != null)
		{
			// Index list 0..n-1 so the weighted pick returns a slot into collectItems, weighted by
			// collectItemChances.
			int[] rarityCheck = new int[definition.collectItems.Length];
			for(int i = 0; i < rarityCheck.Length; i++) rarityCheck[i] = i;


			// Bosses get one extra roll per completion loop, the player's upgrade adds more, and
			// world-map bosses double the total: 2 times plus 1 loop plus 1 upgrade gives 4, or 8
			// on the world map.
			int itemSpawnCount = definition.IsBoss() ? (definition.collectItemTimes + Game.LevelM.completionLoops) : definition.collectItemTimes;
			
			// Increasing rare monster number if player has upgrade
			itemSpawnCount += (int)Game.PlayerM.GetAttribValue(E.Attribs.RareMonsterCollectTimes , true, false);
			
			if(Game.ActiveGameMode.gameType == E.GameModes.WorldMapBattle && definition.IsBoss()) itemSpawnCount *= 2;
			for(int i = 0; i < itemSpawnCount; i++)
			{
				int choice = Utils.GetWeightedChoice(rarityCheck, definition.collectItemChances);
				if(definition.collectItems[choice] != null)
				{
					// In game modes whose currency is 1, a boss's type-0 item is replaced by an
					// EpicCoins item with the same value and upgrade chance.
					if(Game.ActiveGameMode.currency == 1 && definition.IsBoss() && definition.collectItems[choice].itemType == 0)
					{
						CollectItemDef CID = new CollectItemDef(E.CollectItemTypes.EpicCoins, definition.collectItems[choice].value, definition.collectItems[choice].upgradeChance);
						CollectItem newItem = Game.GetGeneric<CollectItem>("CollectItem", transform.position, Quaternion.identity);
						newItem.SetValue(CID);
					}
					else
					{
						CollectItem newItem = Game.GetGeneric<CollectItem>("CollectItem", transform.position, Quaternion.identity);
						newItem.SetValue(definition.collectItems[choice]);
					}
				}
			}
		}
	}

	public void DeathEffect(int attackType = -1, bool wasDeathBox = false, bool showFX = true)
	{
		// Does nothing at all while the player is dead.
		if(Game.PlayerM.isAlive)
		{
			// Runs only once per life; later hits on an object that has already died, including
			// death-sprite objects, do nothing.
			if(isAlive)
			{
				OnDeath();	// Trigger any "OnDeath" events.
				isAlive = false;

				// Keeps the level's count of enemies at the player in step when this one leaves.
				if(atPlayer)
					Game.LevelM.ModifyEnemiesAtPlayer(-1);

				// Death-box kills skip every reward, stat, quest, achievement and sound. Effects,
				// spawn-on-death and cleanup below still run.
				if(!wasDeathBox)
				{
					Game.PlayerM.enemyKills++;
					Game.PlayerM.areaStats[1]++;
					Game.PlayerM.runStats[1]++;

					Game.PlayerM.CurPlayer.spawnItemCounts[definition.GetID()]++;

					float rewardXP = definition.GetLootXP();
					float rewardGold = definition.GetLootGold();
					// The boss bonus scales both rewards: XP 10, gold 4 and bonus 0.5 give 15 and
					// 6. The boss controller's own death handling runs here.
					if(definition.IsBoss())
					{
						float bonus = Game.PlayerM.GetAttribValue(E.Attribs.BossBonusLoot,true,false);
						rewardXP += rewardXP * bonus;
						rewardGold += rewardGold * bonus;
						bossCon.OnDeath();
					}

					// XP is scaled by the mode multiple, then by 1 plus the player's XP rate, then
					// passed through the promo adjustment; gold only gets the mode multiple.
					rewardXP *= Game.ActiveGameMode.xpMultiple;
					rewardXP *= 1 + Game.PlayerM.GetAttribValue(E.Attribs.PlayerXPRate,true,false);
					rewardXP = PromoManager.GetPromoValueForAttribute(E.Attribs.PlayerXPRate , rewardXP);
					rewardGold *= Game.ActiveGameMode.goldMultiple;
					// Any positive gold multiple guarantees at least 1 gold, even when the loot
					// value is 0 or fractional.
					rewardGold = (Game.ActiveGameMode.goldMultiple > 0 && rewardGold<1) ? Mathf.Max(rewardGold , 1) : rewardGold;

					if(!ignoreLootDrop && definition.bonusLootDropIDs.Length > 0)
					{
						// The weighted pick returns an ID, which is mapped back to its array
						// position so the item can be granted.
						int index = System.Array.IndexOf(definition.bonusLootDropIDs , Utils.GetWeightedChoice(definition.bonusLootDropIDs , definition.bonusLootDropChances));

						if(index != -1)
							Game.UseItemM.BoughtItem(Game.UseItemM.GetItemById(definition.bonusLootDropIDs[index]) , false);
					}
					// Collect items drop here only for non-bosses.
					if(!definition.IsBoss())
					{
						CollectItemCheck();
					}

					Game.PlayerM.ModifyXP( Mathf.RoundToInt(rewardXP) );
					Game.PlayerM.ModifyGold( Mathf.RoundToInt(rewardGold) );

					// If monster has gold reward then spawn corresponding gold floaties based off of actual gold reward
					if(rewardGold > 0 && !definition.IsBoss() && Game.ActiveGameMode.gameType != E.GameModes.Challenge)
					{
						// Gold floaties count from the unmodified loot gold, one per 5 gold plus
						// one, capped at 10: loot 12 gives 3, loot 50 gives 10.
						int totalGold = Mathf.Min(Mathf.RoundToInt(definition.GetLootGold() / 5)+1 , 10);
						for(int i = 0; i < totalGold; i++)
						{
							Game.CreateGoldFX(transform.position, i);
						}
					}

					if(definition.IsBoss())
						Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.BossKills]++;
					else if(definition.GetSpawnType()== E.SpawnTypes.Enemy)
						Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.MonsterKills]++;

					Game.QuestM.UpdateQuestProgress(1, (int)E.QuestType.EnemyKill);

					if(definition.GetSpawnType()== E.SpawnTypes.Enemy)
						Game.PlayerM.ModifyCombo(false);

					// Score is the rounded average of base gold and XP: gold 12 and XP 9 give 11
					// (10.5 rounds to the even value 10 under RoundToInt).
					Game.PlayerM.ModifyScore( Mathf.RoundToInt((definition.GetLootGold() + definition.GetLootXP())/2) , false);

					int achieveType = Game.ActiveGameMode.gameType == E.GameModes.Hero ? 8 : 4;
					Game.AchievementM.UpdateProgress(achieveType, 1, definition.GetID());

					Game.SoundM.Play2DSound (definition.soundDeath, 1, 1);
				}

				if(showFX)
				{
					Vector3 deathPosition = transform.position - new Vector3(0, 0.5f, 0f);
					if(definition.GetSpawnType() == E.SpawnTypes.Item)
					{
						FXManager.SpawnAnimatedSprite( deathPosition, E.AnimatedSpriteType.Burst );
					}
					else
					{
						// The floor splat is skipped for objects that swap to a death sprite;
						// particles play either way.
						if(!definition.hasDeathSprite)
						{
							int s = Utils.RandomIndex<int>(definition.deathSprites);
							Color c = GameDetails.GetColor(definition.deathColor);
							FXManager.SpawnSplat( deathPosition, s, c );
						}

						Color color = GameDetails.GetColor(definition.deathColor);
						int fxIndex = Utils.RandomIndex<int>(definition.deathFX);
						FXManager.SpawnParticles( deathPosition, fxIndex, color );
					}
				}

				// A result of -1 means nothing is spawned on death.
				int spawnOnDeathID = Utils.GetWeightedChoice (definition.spawnOnDeathIDs , definition.spawnOnDeathChances);

				if(spawnOnDeathID != -1)
				{
					for(int i = 0; i < definition.spawnOnDeathAmount; i++)
					{
						// Each spawned copy is scattered within 0.15 units on x and z and placed
						// at y 0 with a 0.2 delay.
						float xCoord = transform.position.x + Random.Range(-0.15f, 0.15f);
						float zCoord = transform.position.z + Random.Range(-0.15f, 0.15f);
						Game.LevelM.SpawnSpecific(spawnOnDeathID, 1, new Vector3(xCoord, 0 ,zCoord), 0.2f);
					}
				}

				// Only plain non-boss objects are pooled at once. Objects with a death sprite
				// switch to it and stay in the scene, and bosses stay for their own death
				// sequence.
				if(!definition.IsBoss() && !definition.hasDeathSprite)	//Enemies are killed immediately. Items can wait for multi-hit attacks don't have death sprite.
					KillEnemy();
				else
				{
					if(enemy != null)
					{
						if (definition.hasDeathSprite) 
						{
							enemy.deathSpriteT.gameObject.SetActive(true);
							renderer.gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Touching the "Death" trigger pools a non-boss without DeathEffect, so no rewards or OnDeath
	/// event. A player touching an item runs the full DeathEffect with its rewards.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D col)
	{
		if(col.CompareTag("Death") && !definition.IsBoss())
			KillEnemy();

		else if(col.CompareTag("Player") && definition.GetSpawnType() == E.SpawnTypes.Item)
		{
			Game.PlayerM.Controller.AnimCheer();
			DeathEffect();
		}
	}

	/// <summary>
	/// Leaves isAlive untouched; Init sets it again when the pooled object is reused.
	/// </summary>
	private void KillEnemy()
	{
		SetState(EnemyState.Dead);
		if(enemy != null)
			enemy.PoolUIElements();
		Game.PoolEnemy(this);
	
	}
	#endregion

}
