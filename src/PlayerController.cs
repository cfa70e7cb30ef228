/*
 * Drives the runner's per-frame movement, its attack, block and charge input, its status-effect
 * visuals and its animation state. An owner calls Init once and then Tick each frame. Tick
 * advances a timed animation state and, unless stunned, eases curSpeed toward a target speed, then
 * reads touch or keyboard input into the AttackRout and BlockEffect coroutines or a charge attack.
 * Status flags are set through properties that also toggle their child effect objects and HUD
 * effects. Freezing starts its own coroutine, which locks input until the player taps the
 * character five times.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {

	/// <summary>
	/// State duration that expires on the very next Tick, because any elapsed time is at least -1;
	/// SetState then drops back to Default.
	/// </summary>
	const float kAnimIgnoredDuration = -1;
	/// <summary>
	/// Sentinel stored in CurrentStateTimer once a timed state has finished, so Tick stops counting
	/// it.
	/// </summary>
	const float kStateTimerDone = -1;
	const float kUseSpellDuration = 0.25f;
	const float kCheerDuration = 0.5f;
	const float kChargeDuration = 0.25f;

	/// <summary>
	/// Seconds the shield stays up in BlockEffect; it is also the Blocking state's duration.
	/// </summary>
	[System.NonSerialized]
	public float blockDuration = 0.5f;
	[System.NonSerialized]
	public float minAttackRate = 0.05f;
	[System.NonSerialized]
	public float minAttackDelay = 0.08f;
	[System.NonSerialized]
	public float minAttackDuration = 0.10f;
	/// <summary>
	/// Degrees the weapon pivot sweeps over one swing in AttackRout.
	/// </summary>
	[System.NonSerialized]
	public float rotateExtents = 90;		
	/// <summary>
	/// Lower bound for the charge divisor, so a tiny ChargeTime attribute cannot make a full charge
	/// almost instant.
	/// </summary>
	[System.NonSerialized]
	public float minChargeTime = 0.5f;
	/// <summary>
	/// Fraction of a full charge that must be passed before a release fires ChargeAttack;
	/// InputCheck also compares it with curCharge in seconds to show the charge object.
	/// </summary>
	[System.NonSerialized]
	public float minChargeAmount = 0.5f;
	/// <summary>
	/// Speed taken off the target speed for each enemy at the player, in GetTargetSpeed.
	/// </summary>
	[System.NonSerialized]
	public float enemySpeedDamper = 1.85f;
	/// <summary>
	/// Fraction of MoveSpeedMax at or above which the airstream object is shown.
	/// </summary>
	[System.NonSerialized]
	public float airstreamThreshold = 0.9f;
	
	/// <summary>
	/// Increases by one at the start of each AttackRout.
	/// </summary>
	[System.NonSerialized]
	public int attackSeed = 0;
	
	[System.NonSerialized]
	public float curSpeed = 0.0f;
	[System.NonSerialized]
	private float targetSpeed;
	[System.NonSerialized]
	private float moveAccel;
	[System.NonSerialized]
	private float curCharge = 0.0f;
	[System.NonSerialized]
	private bool canBlock;
	[System.NonSerialized]
	public bool canAttack;
	[System.NonSerialized]
	private float attackDuration = 0.01f;
	
	/// <summary>
	/// Seconds the attack input has been held; canAttack needs it to be zero, so a held input
	/// starts only one swing per press.
	/// </summary>
	[System.NonSerialized]
	private float attackHeldTimers = 0.0f;
	/// <summary>
	/// Seconds since the last swing ended or was stopped; a new swing needs at least
	/// attackDuration.
	/// </summary>
	[System.NonSerialized]
	private float canAttackTimer = 0.0f;
	/// <summary>
	/// Set to minAttackDuration when a swing starts; until it counts down, releasing the input does
	/// not clear attackHeldTimers or reset the weapon.
	/// </summary>
	[System.NonSerialized]
	private float attackResetTimer = 0.0f;
	/// <summary>
	/// Damage tint strength, decayed in Tick at 1.85 per second; 0.5 fades out in about 0.27
	/// seconds.
	/// </summary>
	[System.NonSerialized]
	public float flashAmount;
	/// <summary>
	/// Seconds of stun left; Tick derives IsStunned from it every frame.
	/// </summary>
	[System.NonSerialized]
	public float stunTimer = 0.0f;
	/// <summary>
	/// Set when a block starts; it keeps the same touch or press from also starting an attack until
	/// the input is released.
	/// </summary>
	[System.NonSerialized]
	public bool justBlocked = false;
	/// <summary>
	/// When set, the Default state feeds the animator a move speed of 1 instead of curSpeed.
	/// </summary>
	[System.NonSerialized]
	public bool forceMoveSpeed = false;
	[System.NonSerialized]
	public bool isCharging = false;
	[System.NonSerialized]
	public bool canPlayerInput = true;

	[System.NonSerialized]
	public bool isStunned = false;
	[System.NonSerialized]
	public bool isPoisoned = false;
	[System.NonSerialized]
	public bool isSlowed = false;
	[System.NonSerialized]
	public bool isGooed = false;
	[System.NonSerialized]
	public bool isHasted = false;
	[System.NonSerialized]
	public bool isDodge = false;
	[System.NonSerialized]
	public bool isFrozen = false;
	[System.NonSerialized]
	public bool isBlocking = false;
	[System.NonSerialized]
	public bool isAttacking = false;
	[System.NonSerialized]
	public bool isStopped = false;
	
	[System.NonSerialized]
	private GameObject charge;
	[System.NonSerialized]
	private GameObject shield;
	[System.NonSerialized]
	private GameObject airStream;
	[System.NonSerialized]
	private GameObject fxStunned;
	[System.NonSerialized]
	private GameObject fxPoison;
	[System.NonSerialized]
	private GameObject fxSlowed;
	[System.NonSerialized]
	private GameObject fxGooed;
	[System.NonSerialized]
	private GameObject fxHaste;
	[System.NonSerialized]
	private GameObject fxDodge;
	[System.NonSerialized]
	private Transform dummyFXSmoke;
	[System.NonSerialized]
	public GameObject fxFreeze;
	[System.NonSerialized]
	private SpriteRenderer fxFreezeRenderer;
	[System.NonSerialized]
	private Sprite[] fxFreezeSprites;
	
	/// <summary>
	/// 1.5 by 1.5 world-space box that TappingInDash tests; Tick re-centres it half a unit below
	/// the player each frame.
	/// </summary>
	[System.NonSerialized]
	private Rect clickRect;

	[System.NonSerialized]
	public Transform transform;

	[System.NonSerialized]
	public GameObject weaponPivots;
	[System.NonSerialized]
	public GameObject weapons;
	[System.NonSerialized]
	public Transform weaponSpriteT;
	
	[System.NonSerialized]
	public AnimatedSprite weaponSprite;
	[System.NonSerialized]
	public Weapon weaponScripts;

	/// <summary>
	/// Animation state last entered through SetState.
	/// </summary>
	public PlayerState CurrentState;
	/// <summary>
	/// Seconds the current state lasts; kAnimIgnoredDuration means it ends on the next Tick.
	/// </summary>
	float CurrentStateDuration;
	/// <summary>
	/// Seconds spent in the current state, or kStateTimerDone once it has ended.
	/// </summary>
	float CurrentStateTimer;
	/// <summary>
	/// True while a timed state is running; Tick skips InputCheck while it is set.
	/// </summary>
	bool StateInputDisabled;
	
	[System.NonSerialized]
	public Animator animator;
	[System.NonSerialized]
	public PlayerAnimation playerAnim;
	
	[System.NonSerialized]
	private SpriteRenderer renderer;
	[System.NonSerialized]
	private Material flashMaterial;

	/// <summary>
	/// The setter runs every Tick from stunTimer. The knockback, the camera shake, the charge
	/// release and the attack stop happen once, when the stun starts.
	/// </summary>
	public bool IsStunned
	{
		get { return isStunned; }
		set 
		{ 
			bool wasStunned = isStunned;
			isStunned = value;
			fxStunned.SetActive(isStunned);
			if(isStunned && !wasStunned)
			{
				// A null enemy skips the collision sound, and a slowRate of 0 leaves curSpeed
				// unchanged.
				HitSomething(null, 0f);
				StopAttack();
			}
		}
	}
	public bool IsPoisoned
	{
		get { return isPoisoned; }
		set 
		{ 
			isPoisoned = value; 
			fxPoison.SetActive(isPoisoned);
		}
	}
	public bool IsSlowed
	{
		get { return isSlowed; }
		set 
		{ 
			isSlowed = value; 
			fxSlowed.SetActive(isSlowed);
		}
	}
	public bool IsGooed
	{
		get { return isGooed; }
		set 
		{ 
			isGooed = value; 
			fxGooed.SetActive(isGooed);
			Game.UI.hud.SetGooedEffect(isGooed);
		}
	}
	public bool IsFrozen
	{
		get { return isFrozen; }
		set 
		{
			isFrozen = value; 
			// The coroutine started here clears the flag itself once the ice breaks, so setting
			// false only hides the effects.
			if(value) 
				FreezePlayer();
			fxFreeze.SetActive(value);
			Game.UI.hud.SetFrozenEffect(value);
		}
	}
	public bool IsHaste
	{
		get { return isHasted; }
		set 
		{ 
			isHasted = value; 
			fxHaste.SetActive(value);
		}
	}
	public bool IsDodge
	{
		get { return isDodge; }
		set 
		{ 
			isDodge = value; 
			fxDodge.SetActive(value);
		}
	}
	public bool IsStopped
	{
		get { return isStopped; }
		set 
		{ 
			isStopped = value; 
			
			// Stopping turns off relative speed in the player manager; any other value turns it
			// back on.
			if(isStopped)
				Game.PlayerM.useRelativeSpeed = false;
			else
				Game.PlayerM.useRelativeSpeed = true;
		}
	}
	
	[System.NonSerialized]
	private AudioSource audioCharge;
	[System.NonSerialized]
	public float magnetRadius;
	[System.NonSerialized]
	public float collectorRadius;
	[System.NonSerialized]
	private bool autoDamage = false;
	[System.NonSerialized]
	private float autoDamagerTimer = 0;
	
	[System.NonSerialized]
	private DamageDef iceDamageDef;
	/// <summary>
	/// Value written to EnviroEffect.curAmount when the ice breaks, if the environment has an
	/// effect.
	/// </summary>
	[System.NonSerialized]
	private float freezeBreakDecrease = 25.0f;
	[System.NonSerialized]
	private float freezeTickDamage = 50.0f;
	[System.NonSerialized]
	private float freezeTickTime = 1.0f;
	
	/// <summary>
	/// Guards HeartPumpCR so that only one heartbeat runs at a time.
	/// </summary>
	[System.NonSerialized]
	private bool pumpingHeart = false;

	/// <summary>
	/// Distance run since the last smoke puff; a puff spawns each 0.5 units.
	/// </summary>
	[System.NonSerialized]
	private float timerRunSmoke = 0.0f;
	/// <summary>
	/// Alternates between 1 and -1, so puffs land left and right of centre in turn.
	/// </summary>
	[System.NonSerialized]
	private int footSmoke = 1;
	
	private GameObject playerBlastPrefab;
	private ChargeAttack chargeAttackP;
	
	/// <summary>
	/// Looks up the child objects by name and must run before Tick or any status property, because
	/// the setters use the effect objects found here.
	/// </summary>
	public void Init()
	{
		transform = GetComponent<Transform>();
		airStream = transform.FindChild("airstream").gameObject;
		charge = transform.FindChild("charge").gameObject;
		
		weaponPivots = transform.FindChild("weaponPivot").gameObject;
		weapons = weaponPivots.transform.FindChild("weaponCol").gameObject;
		shield = transform.FindChild("shield").gameObject;
		fxStunned = transform.FindChild("fxStunned").gameObject;
		fxPoison = transform.FindChild("fxPoison").gameObject;
		fxSlowed = transform.FindChild("fxSlow").gameObject;
		fxGooed = transform.FindChild("fxGooed").gameObject;
		fxHaste = transform.FindChild("fxHaste").gameObject;
		fxDodge = transform.FindChild("fxDodge").gameObject;
		fxFreeze = transform.FindChild("fxFreeze").gameObject;
		fxFreezeRenderer = fxFreeze.GetComponent<SpriteRenderer>();
		// Six freeze frames, indexed by how many taps have been made, from 0 to 5.
		fxFreezeSprites = new Sprite[6];
		for(int i=0; i<fxFreezeSprites.Length; i++)
			fxFreezeSprites[i] = Resources.Load<Sprite>("Sprites/FX/Freeze_FX_"+i);

		clickRect = new Rect(transform.position, new Vector2(1.5f, 1.5f));
		
		dummyFXSmoke = transform.FindChild("dummyFXRunSmoke");
		
		weaponSpriteT = transform.FindChild("weaponSprite");
		weaponSprite = weaponSpriteT.GetComponent<AnimatedSprite>();
		Transform playerCont = transform.FindChild("playerAnimCont");
		animator = playerCont.GetComponent<Animator>();
		playerAnim = playerCont.GetComponent<PlayerAnimation>();
		renderer = animator.GetComponent<SpriteRenderer>();
		flashMaterial = renderer.material;
		
		weapons.SetActive(false);
		weaponScripts = weapons.GetComponent<Weapon>();
		shield.SetActive(false);
		audioCharge = charge.GetComponent<AudioSource>();
		
		transform.rotation = Quaternion.identity;
		
		// Goes through the setter to hide the freeze effect and clear the HUD effect; with false
		// it starts no coroutine.
		IsFrozen = false;
		iceDamageDef = new DamageDef(null, freezeTickDamage, (int)E.DamageType.None, null, false, 4, null, string.Empty, null);
		iceDamageDef.showDmgNumbers = true;
		
		isAttacking = false;
		isBlocking = false;
		// Assigns the field, not IsStunned, so the stun-start knockback and shake do not fire.
		isStunned = false;

		isCharging = false;
		canBlock = true;
		canAttack = true;
		// Derives attackDuration from the AtkRate attribute before canAttack is first evaluated.
		SetAttackDelays();
		canAttackTimer = 0;
		curSpeed = 0.0f;
		curCharge = 0.0f;
		
		targetSpeed = Game.PlayerM.GetAttribValue(E.Attribs.MoveSpeedMax);
		moveAccel = Game.PlayerM.GetAttribValue(E.Attribs.MoveSpeedAccel);
		
		stunTimer = 0;
		
		timerRunSmoke = 0.0f;
		
		if(Game.UI.curPanel == UIManager.Panels.HUD)
			Game.UI.hud.UpdateAll();
		
		playerBlastPrefab = Resources.Load("Prefabs/Spells/PlayerBlast") as GameObject;
		chargeAttackP = Resources.Load<ChargeAttack>("Prefabs/ChargeAttack");
		
		// Changes state only if CurrentState is not already Default, since SetState ignores
		// repeats.
		SetDefaultState();
		
		magnetRadius = 3.0f;
		collectorRadius = 0.40f;
	}
	
	/// <summary>
	/// Called each frame after Init. It runs the state timer, effect updates, speed easing, input,
	/// distance and run smoke, in that order.
	/// </summary>
	public void Tick()
	{
		// NotMoving freezes all movement and skips the state timer, so only another SetState call
		// can leave it.
		if(CurrentState == PlayerState.NotMoving)
		{
			curSpeed = 0.0f;
			AnimSpeed(1.0f);
			AnimMoveSpeed(0.0f);
			airStream.SetActive(false);
			return;
		}
		
		// A Default state set with kAnimIgnoredDuration also passes through here once: its timer
		// is 0, the check against -1 succeeds at once, and the timer becomes kStateTimerDone.
		if(CurrentStateTimer != kStateTimerDone)
		{
			CurrentStateTimer += Time.deltaTime;
			if(CurrentStateTimer >= CurrentStateDuration)
			{
				if(renderer.flipX == true)
				{
					renderer.flipX = false;
				}
				CurrentStateTimer = kStateTimerDone;
				StateInputDisabled = false;
				// SetState resets CurrentStateTimer to 0 when the state really changes, so Default
				// settles to kStateTimerDone on the following Tick.
				SetDefaultState();
			}
			else
			{
				// Input stays off for the whole timed state, for example during the attackDuration
				// of a swing.
				StateInputDisabled = true;
			}
		}
		
		AirstreamCheck();

		clickRect.center = transform.position - Vector3.up*0.5f;
		
		// Below a quarter of stamina, a heartbeat flash repeats about once a second.
		if(!pumpingHeart && Game.PlayerM.GetStaminaPercent() < 0.25f)
			StartCoroutine("HeartPumpCR");
		
		// The lerp runs on the frame flashAmount hits 0 too, which puts the colour back to plain
		// white.
		if(flashAmount > 0)
		{
			flashAmount = Mathf.Max(flashAmount - 1.85f*Game.Clock.deltaTime, 0);
			renderer.color = Color.Lerp(Color.white, Game.DamageColor, flashAmount);
		}

		// Assigned every frame, but the setter's stun-start reactions only fire when this changes
		// from false to true.
		IsStunned = stunTimer > 0;
		if(IsStunned)
		{
			stunTimer = Mathf.Max(stunTimer - Game.Clock.deltaTime, 0);
		}
		else
		{
			targetSpeed = GetTargetSpeed();
			// The stun branch skips this, so curSpeed holds its value while stunned.
			curSpeed = Utils.IncrementTowards(curSpeed, targetSpeed, Game.PlayerM.GetAttribValue(E.Attribs.MoveSpeedAccel));
			
			// Input is read only after the target speed is updated, and never while stunned or
			// during a timed state.
			if(StateInputDisabled == false)
			{
				InputCheck();
			}
			
			// Both the distance run and the manager's relative speed come from the eased curSpeed.
			Game.ModifyDistance(curSpeed*Game.Clock.deltaTime);
			Game.PlayerM.RelativeSpeed = curSpeed;
			
			timerRunSmoke += (curSpeed * Game.Clock.deltaTime);
			if(timerRunSmoke >= 0.5f)
			{
				// With footSmoke 1 the puff lands between x 0.10 and 0.20; the next, with -1,
				// between -0.20 and -0.10.
				float  XPos = (0.15f * footSmoke) + Random.Range(-0.05f, 0.05f);
				FXManager.SpawnFXRunSmoke(new Vector3(XPos, dummyFXSmoke.position.y, 0), Quaternion.Euler(new Vector3(-90.0f, 0, 0)));
				footSmoke *= -1;
				timerRunSmoke = 0.0f;
			}
			
			// animator speed
			switch(CurrentState)
			{
				case PlayerState.Default:
					// At curSpeed 8 the animator runs at 2x; at 0.1 or below it keeps normal speed
					// so idle frames do not stall.
					if(curSpeed <= 0.1f)
						AnimSpeed(1.0f);
					else
						AnimSpeed(curSpeed/4.0f);
					
					if(forceMoveSpeed)
						AnimMoveSpeed(1.0f);
					else
						AnimMoveSpeed(curSpeed);
					break;
			
			}
		}
		
	}
	
	// NEW ANIM FUNCTIONS /// ANIM FUNCTIONS
	public void SetDefaultState()
	{
		SetState(PlayerState.Default, kAnimIgnoredDuration);
	}

	/// <summary>
	/// Unless Forced, asking for the current state does nothing, so a state's timer is not
	/// restarted by repeated calls. Restarting NotMoving through StopMoving needs Forced.
	/// </summary>
	public void SetState(PlayerState NewState, float StateDuration, TransitionType Transition = TransitionType.Normal)
	{
		if(Transition == TransitionType.Forced || CurrentState != NewState)
		{
			CurrentStateTimer = 0;
			CurrentStateDuration = StateDuration;
			CurrentState = NewState;
			switch(NewState)
			{
				case PlayerState.Death:
					AnimPlay("anim_death");
					break;
				case PlayerState.UseItem:
					AnimPlay("anim_item");
					break;
				case PlayerState.UseSpell:
					// Flipped states set flipX, which stays until Tick clears it when a timed
					// state expires.
					AnimPlay("anim_item", true);
					break;
				case PlayerState.Hit:
					AnimPlay("anim_hit");
					break;
				case PlayerState.Cheer:
					AnimPlay("anim_cheer");
					break;
				case PlayerState.Stunned:
					AnimPlay("anim_stun");
					break;
				case PlayerState.Blocking:
				// Charge shares the block animation.
				case PlayerState.Charge:
					AnimPlay("anim_block");
					break;
				case PlayerState.Default:
					AnimPlay("anim_default");
					break;
				case PlayerState.AttackHack:
					AnimPlay("anim_hack");
					break;
				case PlayerState.AttackSlash:
					AnimPlay("anim_hack", true);
					break;
				default:
					// no Actions need to be taken if entering these states
					break;
			}
		}
	}
	
	/// <summary>
	/// Handles a collision: shakes the camera in proportion to speed, knocks the player back, slows
	/// the run and releases any stored charge.
	/// </summary>
	public void HitSomething(GameObject enemy, float slowRate = 0)
	{
		if(enemy != null)
			Game.SoundM.Play2DSound(E.SoundList.PlayerHitStaticObject);
		
		// slow the wearer down
		float shake = curSpeed * 0.75f;
		Game.cameraFollow.CameraShake(shake, shake);
		Game.PlayerM.KnockBack();
		// A slowRate of 0.3 at speed 8 leaves 5.6; 1 stops the run.
		curSpeed *= 1.0f - slowRate;
		
		CheckCharge();
	}
	
	public void PlayerBlast()
	{
		Instantiate(playerBlastPrefab, transform.position, Quaternion.identity);
		Game.UI.hud.ScreenFlash(0.125f);
	}
	
	/// <summary>
	/// Called from CheckCharge with 1 or 2; the effect spawns half a unit above the player.
	/// </summary>
	public void ChargeAttack(int amount)
	{
		AnimCharge();
		
		Vector3 pos = transform.position;
		pos.y += 0.5f;
		ChargeAttack chargeA = Instantiate(chargeAttackP, pos, Quaternion.identity);
		chargeA.SetChargeAmount(amount);
		
		Game.SoundM.Play2DSound(E.SoundList.PlayerChargeAttack);
		// Only a full charge, amount 2, flashes the screen, and only while the HUD panel is shown.
		if(Game.UI.curPanel == UIManager.Panels.HUD && amount >= 2)
		{
			Game.UI.hud.ScreenFlash(0.125f);
		}

		if(Game.instructionsActive)
			Game.UI.instructions.DidInteraction(2);
	}
	
	/// <summary>
	/// True only on the frame the primary mouse button goes down, with the pointer's world position
	/// inside clickRect.
	/// </summary>
	public bool TappingInDash()
	{
		return Input.GetMouseButtonDown(0) && clickRect.Contains(Camera.main.ScreenToWorldPoint (Input.mousePosition));
	}

	public void AirstreamCheck()
	{
		// The airstream shows only if the player has airstream damage, is near top speed, and is
		// alive and not dying.
		airStream.SetActive(Game.PlayerM.GetAttribValue(E.Attribs.AirStreamDamage) > 0 && GetSpeedPercent() >= airstreamThreshold && Game.PlayerM.isAlive && !Game.PlayerM.isDying);
	}
	
	// Anytime we attack, we want to check for these auto attack procs
	private void CheckAttackProcs()
	{
		// Each proc is rolled on its own, so one swing can trigger several of them.
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.AutoSnowball),0))
		{
			Game.BattleEffectM.CreateBattleEffect("Snowball", new float[]{3, Game.UseItemM.useItemData.useItemData[(int)E.UseItemTypes.Snowball].props[3]});
			Game.UI.hud.ShowEffectText("Auto Snowball!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.AutoAttackPoison),0))
		{
			Game.BattleEffectM.CreateBattleEffect("Poison", new float[]{5, 25, 3});
			Game.UI.hud.ShowEffectText("Auto Poison!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.AutoSmashChance),0))
		{
			Game.BattleEffectM.CreateBattleEffect("Smash", new float[]{2, 50});
			Game.UI.hud.ShowEffectText("Auto Smash!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.SuperRangeChance),0))
		{
			// The enlarged size lasts until ResetWeapon restores the Range attribute at the end of
			// the swing.
			weaponScripts.SetSize(6.0f, true);
			Game.UI.hud.ShowEffectText("Super Range!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.NinjaStar),0))
		{
			Game.UseItemM.UseItem((int)E.UseItemTypes.Shuriken,true);
			Game.UI.hud.ShowEffectText("Auto Star!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.AutoAttackMeteor),0))
		{
			Game.UseItemM.UseItem((int)E.UseItemTypes.StarChunk,true);
			Game.UI.hud.ShowEffectText("Auto Meteor!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.AutoAttackDeath),0))
		{
			Game.UseItemM.UseItem(24,true);
			Game.UI.hud.ShowEffectText("Auto Doom!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.AutoAttackLightning),0))
		{
			Game.SpellM.UseSpell(9,true,4);
			Game.UI.hud.ShowEffectText("Auto Lightning!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.AutoAttackHoly),0))
		{
			Game.SpellM.UseSpell(8,true,4);
			Game.UI.hud.ShowEffectText("Auto Holy!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.AutoAttackBerserk),0))
		{
			Game.SpellM.UseSpell(6,true,4);
			Game.UI.hud.ShowEffectText("Auto Berserk!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.AutoAttackNinjitsu),0))
		{
			Game.SpellM.UseSpell(14,true,4);
			Game.UI.hud.ShowEffectText("Auto Ninjitsu!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.AutoAttackBomb),0))
		{
			Game.UseItemM.UseItem((int)E.UseItemTypes.Bomb,true);
			Game.UI.hud.ShowEffectText("Auto Bomb!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.AutoAttackSpell),0))
		{
			Game.SpellM.DoRandomOwnedSpell();
			Game.UI.hud.ShowEffectText("Auto Spell!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.AutoThrowingAxe),0))
		{
			Game.UseItemM.UseItem((int)E.UseItemTypes.ThrowingAxes,true);
			Game.UI.hud.ShowEffectText("Auto Throwing Axe!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.AutoAttackTornado),0))
		{
			Game.SpellM.UseSpell(16,true,4);
			Game.UI.hud.ShowEffectText("Auto Tornado!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.AutoBladeRing),0))
		{
			Game.SpellM.UseSpell(7,true,4);
			Game.UI.hud.ShowEffectText("Auto Blade Ring!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
		if(Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.AutoAcidRain),0))
		{
			Game.SpellM.UseSpell(11,true,4);
			Game.UI.hud.ShowEffectText("Auto Acid Rain!", GameDetails.GetColor(E.Colors.DarkPurple));
		}
	}
	
	/// <summary>
	/// Releases the stored charge and returns 0 for none, 1 for partial or 2 for full. With a
	/// ChargeTime of 1, a curCharge of 0.6 gives 1 and 1.0 gives 2. With a ChargeTime of 0.3 the
	/// divisor is minChargeTime, 0.5.
	/// </summary>
	public int CheckCharge()
	{
		int chargeAmount = 0;
		float percent = (curCharge / Mathf.Max(Game.PlayerM.GetAttribValue(E.Attribs.ChargeTime), minChargeTime));
		chargeAmount = percent > minChargeAmount ? 1 : chargeAmount;
		chargeAmount = percent >= 1.0f ? 2 : chargeAmount;
		
		// A percent of exactly minChargeAmount fires nothing.
		if(percent > minChargeAmount)
		{
			ChargeAttack(chargeAmount);
		}
		// The charge always resets, even when too small to fire, so InputCheck can call this every
		// frame the input is up.
		curCharge = 0.0f;
		charge.SetActive(false);
		isCharging = false;
		
		return chargeAmount;
	}
	
	/// <summary>
	/// Reads input once per frame through one of two branches: touch on Android and iPhone, keys A
	/// and D elsewhere. Both branches are skipped while canPlayerInput is false.
	/// </summary>
	private void InputCheck()
	{
		canAttackTimer += Game.Clock.deltaTime;
		
		if(attackResetTimer>0)
			attackResetTimer -= Game.Clock.deltaTime;
		
		// Computed from last frame's values, before this frame's hold time is added. On the first
		// held frame attackHeldTimers is still 0, so exactly one swing can start.
		canAttack = attackHeldTimers <= 0 && !isAttacking && canAttackTimer >= attackDuration;
		
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(!UICamera.isOverUI && canPlayerInput)
			{
				int numTouches = Input.touchCount;
				bool clicking = false;
				if(numTouches > 0)
				{
					Vector2 touchPoint = Input.GetTouch(0).position;
					// Normalised to 0..1 so the screen can be split at the halfway mark.
					touchPoint = new Vector2(touchPoint.x/Screen.width, touchPoint.y/Screen.height);
					
					// Only the first touch is read; the left half blocks, except during a swing or
					// right after a block.
					if( touchPoint.x < 0.5f && canBlock && !isBlocking && !isAttacking && !justBlocked) // left half of screen
					{
						StartCoroutine(BlockEffect());
					}
					
					if(touchPoint.x >= 0.5f && !isBlocking && !justBlocked) // right half of screen
					{
						clicking = true;
						attackHeldTimers += Game.Clock.deltaTime;
					}
					if(clicking  && !Game.GetRule(ModeRules.NoCharge))
					{
						// The charge counts as started after half of minChargeTime, 0.25 s with
						// defaults. A swing is not started once isCharging is set.
						isCharging = curCharge > minChargeTime/2;
						// With the defaults the glow appears once the touch has been held for 0.5
						// s.
						if(charge.activeSelf == false && isCharging && curCharge >= minChargeAmount)
							charge.SetActive(true);
						
						// curCharge grows only while below the divisor, so it stops at a full
						// charge and the scale stays at 6.
						if(curCharge < Mathf.Max(Game.PlayerM.GetAttribValue(E.Attribs.ChargeTime), minChargeTime))
						{
							curCharge += Game.Clock.deltaTime;
							
							float percent = curCharge / Mathf.Max(Game.PlayerM.GetAttribValue(E.Attribs.ChargeTime), minChargeTime);
							
							int scale = percent >= 1.0f ? 6 : 4;
							charge.transform.localScale = new Vector3(scale, scale, 1);
							
							// Volume follows charge progress; half a charge gives 0.2.
							audioCharge.volume = percent - 0.30f;
						}
					}
				}
				else
				{
					// Lifting every finger clears justBlocked, so a new touch can attack.
					justBlocked = false;
				}
				
				if(clicking && canAttack && !isCharging && !justBlocked)
				{
					StartCoroutine("AttackRout");
				}
				
				if(!clicking)
				{
					// A swing is cut short on release only after the input has been held longer
					// than minAttackDuration.
					if(isAttacking && attackHeldTimers > minAttackDuration)
					{
						StopAttack();
					}
					// attackResetTimer keeps a quick tap from resetting the weapon during its
					// first 0.1 s.
					if(attackResetTimer <= 0)
					{
						attackHeldTimers = 0;
						justBlocked = false;
						ResetWeapon();
					}
				}
				
				// Releasing fires any stored charge, after the attack checks on this branch.
				if(!clicking)
					CheckCharge();
			}			
		}
		// D is the attack and charge key here and A is block. Unlike the touch branch, CheckCharge
		// runs before the attack check.
		if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer && canPlayerInput)
		{
			bool clicking = false;
			
			if(Input.GetKey(KeyCode.D))
			{
				clicking = true;
				attackHeldTimers += Game.Clock.deltaTime;
			}
			
			if(clicking && !Game.GetRule(ModeRules.NoCharge))
			{
				isCharging = curCharge > minChargeTime/2;
				if(charge.activeSelf == false && isCharging && curCharge >= minChargeAmount)
					charge.SetActive(true);
				
				if(curCharge < Mathf.Max(Game.PlayerM.GetAttribValue(E.Attribs.ChargeTime), minChargeTime))
				{
					curCharge += Game.Clock.deltaTime;
					float percent = curCharge / Mathf.Max(Game.PlayerM.GetAttribValue(E.Attribs.ChargeTime), minChargeTime);
					
					int scale = percent >= 1.0f ? 6 : 4;
					charge.transform.localScale = new Vector3(scale, scale, 1);
					
					audioCharge.volume = percent - 0.30f;
				}
			}
			
			// activate blocking
			if( Input.GetKeyDown(KeyCode.A) && canBlock && !isBlocking)
				StartCoroutine(BlockEffect());
			
			if(!clicking)
				CheckCharge();
			
			// isAttacking is already part of canAttack.
			if(clicking && canAttack && !isAttacking && !isCharging && !justBlocked)
			{
				StartCoroutine("AttackRout");
			}
			
			if(!clicking)
			{
				if(isAttacking && attackHeldTimers > minAttackDuration)
				{
					StopAttack();
				}
				if(attackResetTimer <= 0)
				{
					attackHeldTimers = 0;
					justBlocked = false;
					ResetWeapon();
				}
			}
			
		}
	}
	
	/// <summary>
	/// The result can exceed 1 if curSpeed is above MoveSpeedMax.
	/// </summary>
	public float GetSpeedPercent()
	{
		return curSpeed / Game.PlayerM.GetAttribValue(E.Attribs.MoveSpeedMax);
	}
	
	/// <summary>
	/// During instructions or while stopped, the target is 0. For example, max 8, slow 1 and two
	/// enemies give 8 - 1 - 3.7 = 3.3, floored at 0.
	/// </summary>
	private float GetTargetSpeed()
	{
		float speed = 0;
		if(Game.instructionsActive)
			speed = 0;
		else
		{
			if(IsStopped)
				return 0;
			
			speed = Game.PlayerM.GetAttribValue(E.Attribs.MoveSpeedMax);
			speed -= Game.PlayerM.GetAttribValue(E.Attribs.Slow);
			speed -= Game.LevelM.enemiesAtPlayer * enemySpeedDamper;
			
			speed = Mathf.Max(0, speed);
		}
		return speed;
	}
	
	/// <summary>
	/// attackDuration is AtkRate but never below minAttackDelay; it gates the next swing and times
	/// the attack states.
	/// </summary>
	private void SetAttackDelays()
	{
		attackDuration = Mathf.Max(minAttackDelay, Game.PlayerM.GetAttribValue(E.Attribs.AtkRate));
	}
	
	/// <summary>
	/// Hides the weapon collider, resets its pivot and size, and clears isAttacking. With finished
	/// set, the cooldown before the next swing counts from the end of the swing.
	/// </summary>
	private void ResetWeapon(bool finished = false)
	{
		weapons.SetActive(false);
		weaponPivots.transform.rotation = new Quaternion(0,0,0,0);
		// Undoes any Super Range enlargement from the procs.
		weaponScripts.SetSize(Game.PlayerM.GetAttribValue(E.Attribs.Range), false);
		if(isAttacking)
		{
			Utils.SetActive(weaponSpriteT, false);
			isAttacking = false;
		}
		
		if(finished)
			canAttackTimer = 0f;
		SetAttackDelays();
	}
	
	/// <summary>
	/// Returns the flag as stored, which is always false outside debug builds.
	/// </summary>
	public bool ToggleAutoKill(bool isON)
	{
		if(!GameDetails.isDebug)
			autoDamage = false;
		else
			autoDamage = isON;
		
		return autoDamage;
	}
	
	private void FreezePlayer()
	{
		StartCoroutine(FreezePlayerCR());
	}
	
	/// <summary>
	/// Also clears the cooldown, so the next swing still has to wait attackDuration.
	/// </summary>
	public void StopAttack()
	{
		canAttackTimer = 0;
		// A named stop only affects coroutines started by name; every AttackRout here is started
		// with the string.
		StopCoroutine("AttackRout");
		ResetWeapon();
	}
	
	/// <summary>
	/// Cancels any running swing and starts a new one at once.
	/// </summary>
	public void ArenaAttack()
	{
		StopAttack();
		StartCoroutine("AttackRout");
	}
	
	/// <summary>
	/// The named stop only reaches a BlockEffect started by name, as here, not one started from
	/// InputCheck.
	/// </summary>
	public void ArenaBlock()
	{
		StopCoroutine("BlockEffect");
		StartCoroutine("BlockEffect");
	}
	
	/// <summary>
	/// Runs one swing: it picks a side at random, plays that side's animation, rolls the procs,
	/// then sweeps the weapon over max(AtkRate, minAttackRate) seconds before resetting.
	/// </summary>
	IEnumerator AttackRout()
	{
		if(Game.GetRule(ModeRules.NoAttack))
		{
			yield break;
		}
		
		// Keeps a release within the first minAttackDuration from resetting the weapon.
		attackResetTimer = minAttackDuration;

		attackSeed += 1;
		// Random.Range over ints gives 0 to 99, so 51 of 100 values pick side 1.
		int dir = Random.Range(0, 100) <= 50 ? 1 : -1;
		
		Game.SoundM.Play2DSound(E.SoundList.PlayerSwing, 0.4f);
		canAttack = false;
		isAttacking = true;
		weapons.SetActive(true);
		Utils.SetActive(weaponSpriteT, true);
		// The sprite is mirrored on x for side -1.
		weaponSpriteT.localScale = new Vector3(4*dir,4,1);
		weaponSprite.SetSprite("Sprites/weapon"+Game.PlayerM.CurPlayer.curGear[0].id);
		if(dir == 1)
			AnimSlash();
		else
			AnimHack();
		
		// check attack procs
		CheckAttackProcs();
		if(Game.instructionsActive)
			Game.UI.instructions.DidInteraction(0);
		
		// rotate weapon
		float attackRate = Mathf.Max(Game.PlayerM.GetAttribValue(E.Attribs.AtkRate), minAttackRate);
		float counter = 0;
		float rotateAmount = 0;
		while(counter < attackRate)
		{		
			counter += Game.Clock.deltaTime;
			// For side 1 the z angle goes from -50 to 40 degrees; side -1 mirrors this, from 50 to
			// -40.
			rotateAmount = rotateExtents*(counter/attackRate)*-dir + (50*dir);
			weaponPivots.transform.rotation = Quaternion.Euler(new Vector3(0,0,-rotateAmount));
			// Picks a frame from 0 to 3. At 30% through, 1.2 rounds to frame 1; at 90%, 3.6 rounds
			// to 4 and is clamped to 3.
			int index = Mathf.Clamp(Mathf.RoundToInt(((counter/attackRate) / 0.25f)), 0, 3);
			weaponSprite.SetSpriteIndex(index);
			yield return null;
		}
		
		// Passing true restarts canAttackTimer, so the next swing waits attackDuration from here.
		ResetWeapon(true);
	}

	/// <summary>
	/// Holds the shield for blockDuration, then waits the BlockRate attribute before another block
	/// is allowed.
	/// </summary>
	IEnumerator BlockEffect()
	{
		if(Game.GetRule(ModeRules.NoBlock))
		{
			yield break;
		}
		
		// justBlocked stays set after the shield drops, until the input is released.
		isBlocking = true;
		canBlock = false;
		justBlocked = true;
		AnimBlock();
		
		Game.SoundM.Play2DSound(E.SoundList.PlayerBlockPressed);
		
		shield.SetActive(true);
		yield return new WaitForSeconds(blockDuration);
		
		if(Game.instructionsActive)
			Game.UI.instructions.DidInteraction(1);

		shield.SetActive(false);
		isBlocking = false;
		yield return new WaitForSeconds(Game.PlayerM.GetAttribValue(E.Attribs.BlockRate));

		canBlock = true;
	}
	
	/// <summary>
	/// Flashes the damage tint and pops the HUD heart, then waits a second before another beat may
	/// start.
	/// </summary>
	IEnumerator HeartPumpCR()
	{
		pumpingHeart = true;
		Game.UI.hud.PopHeart(false);
		flashAmount = 0.5f;
		yield return new WaitForSeconds(1.0f);
		pumpingHeart = false;
	}
	
	/// <summary>
	/// Started by setting IsFrozen true. It keeps the player still and deals ice damage each second
	/// until five taps inside clickRect break the ice or IsFrozen is cleared elsewhere.
	/// </summary>
	IEnumerator FreezePlayerCR()
	{
		Game.AddEffectPrefabToDic("fxAppearRear");
		Game.AddEffectPrefabToDic("fxFreezeBreak");
		
		// Five taps move the sprite through frames 1 to 5 of the six loaded.
		int clicksToBreak = 5;
		int curClick = 0;
		Game.PlayerM.useRelativeSpeed = false;
		float curDmgTime = 0.0f;
		canPlayerInput = false;
		canAttack = false;
		
		fxFreeze.SetActive(true);
		
		animator.enabled = false;
		fxFreezeRenderer.sprite = fxFreezeSprites[curClick];
		
		while(curClick != clicksToBreak && isFrozen)
		{
			curDmgTime += Game.Clock.deltaTime;
			// With freezeTickTime 1, damage lands about once a second while frozen.
			if(curDmgTime > freezeTickTime)
			{
				// player hurt
				Game.PlayerM.TakeDamage(iceDamageDef);
				curDmgTime = 0.0f;
			}
			
			curSpeed = 0;
			
			// Taps are ignored while the game clock is paused.
			if(TappingInDash() && !Game.Clock.isPaused)
			{
				Vector3 ScreenPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				Game.GetEffect("fxAppearRear",(new Vector3(ScreenPos.x,ScreenPos.y,transform.position.z)),Quaternion.identity);
				Game.SoundM.Play2DSound(E.SoundList.PlayerBluntHit);
				Game.cameraFollow.CameraShake(6f,4f);
				curClick++;
				fxFreezeRenderer.sprite = fxFreezeSprites[curClick];
			
				if(curClick == clicksToBreak)
				{
					Game.SoundM.Play2DSound(E.SoundList.PlayerResisted);
				}
			}
			yield return null;
		}
		
		// Runs whether the ice was broken by taps or the flag was cleared.
		Game.cameraFollow.CameraShake(10f, 4f);
		animator.enabled = true;
		fxFreezeRenderer.sprite = fxFreezeSprites[5];
		
		Game.GetEffect("fxFreezeBreak",Game.PlayerM.goPlayer.transform.position,Quaternion.identity);
		
		canPlayerInput = true;
		canAttack = true;
		
		yield return new WaitForSeconds(0.5f);
		
		fxFreeze.SetActive(false);
		

		// The player leaves the ice at speed 4 and then eases toward the target speed in Tick.
		curSpeed = 4;
		Game.PlayerM.useRelativeSpeed = true;
		if(Game.EnviroM.CurEnviro.EnvEffect != null)
			EnviroEffect.curAmount = freezeBreakDecrease;
		
		// Goes through the setter to hide the freeze effect and clear the HUD effect.
		IsFrozen = false;
	}
	
	// remember its a pain in the ass to use trigger parameters w/ layer states
	void AnimPlay(string Animation, bool Flip=false, float Progress=0)
	{
		// Only sets flipX; unflipping is left to Tick when a timed state ends.
		if(Flip == true)
		{
			renderer.flipX = true;
		}
		// Plays on layer 0 from the given normalised time.
		animator.Play(Animation, 0, Progress);
	}

	public void AnimSpeed(float speed)
	{
		animator.speed = speed;
	}
	
	public void AnimMoveSpeed(float speed)
	{
		animator.SetFloat("floatMoveSpeed", speed);
	}
	
	public void AnimBlock()
	{
		// Blocking lasts blockDuration, as long as the shield.
		SetState(PlayerState.Blocking, blockDuration);
	}
	
	public void AnimHack()
	{
		// Times the state by attackDuration, not by the coroutine's sweep length.
		SetState(PlayerState.AttackHack, attackDuration);
	}
	
	public void AnimCharge()
	{
		SetState(PlayerState.Charge, kChargeDuration);
	}
	
	public void AnimCheer()
	{
		SetState(PlayerState.Cheer, kCheerDuration);
	}

	public void StopMoving()
	{
		// Forced so NotMoving is entered even if already current; Tick stops timing states while
		// in it.
		SetState(PlayerState.NotMoving, 0, TransitionType.Forced);
	}
	
	public void AnimSlash()
	{
		SetState(PlayerState.AttackSlash, attackDuration);
	}
	
	public void AnimHit()
	{
		// Only interrupts a timed state once its timer has expired or passed its duration.
		if(CurrentStateTimer == kStateTimerDone || CurrentStateTimer > CurrentStateDuration)
			SetState(PlayerState.Hit, kAnimIgnoredDuration);
	}
	
	public void AnimDeath()
	{
		SetState(PlayerState.Death, kAnimIgnoredDuration);
	}

	public void AnimItem()
	{
		// Forced so each item use restarts the animation and its timer.
		SetState(PlayerState.UseItem, kUseSpellDuration, TransitionType.Forced);
	}
	
	public void AnimSpell()
	{
		SetState(PlayerState.UseSpell, kUseSpellDuration, TransitionType.Forced);
	}
}
