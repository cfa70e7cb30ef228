using UnityEngine;

/// <summary>
/// In-game HUD panel: stamina, magic, gold, score, distance, level progress, boss health, the spell,
/// item and pet buttons, and short screen effects (flash, splat, effect text, level name). Every widget
/// is a named child looked up in Awake. Timed effects run on the game clock, so they hold while the
/// game is paused.
/// </summary>
public class HUD : Panel
{
	// Seconds the level name and the effect text stay before fading out over fadeTime.
	private const float levelNameTime = 2f;
	private const float effectTextTime = 1f;
	private const float fadeTime = 0.5f;

	// Containers toggled from outside
	[System.NonSerialized] public GameObject containerPromo;
	[System.NonSerialized] public GameObject containerFrozen;
	[System.NonSerialized] public GameObject containerDehydrate;
	[System.NonSerialized] public GameObject containerFirstEntryArrows;

	// Climate meters, filled and tinted by EnviroEffect
	[System.NonSerialized] public UISprite frozenLabel;
	[System.NonSerialized] public UISprite dehydrateLabel;

	private UIObject containerStamina;
	private UIObject containerMagic;
	private UIObject containerGold;
	private GameObject containerDistance;
	private GameObject containerProgress;
	private GameObject containerBossHP;
	private GameObject containerDailyDungeon;
	private GameObject containerGuideBlock;
	private GameObject containerUseArrows;
	private Transform containerSplat;
	private GameObject buttonSkills;

	private UILabel labelStamina;
	private UILabel labelMagic;
	private UILabel labelGold;
	private UILabel labelScore;
	private UILabel labelDistance;
	private UILabel labelLevel;
	private UILabel labelWave;
	private UILabel labelEffect;
	private UILabel labelAreaComplete;
	private UILabel labelDebug;
	private UILabel labelDungeonLevel;

	private UISprite spriteStaminaFill;
	private UISprite spriteHeart;
	private UISprite spriteMagicFill;
	private UISprite spriteMana;
	private UISprite spriteGoldIcon;
	private UISprite spriteProgressFill;
	private UISprite spriteEndIcon;
	private UISprite spriteLoop;
	private UISprite spriteBossNear;
	private UISprite spriteBossHPFill;
	private UISprite spriteFlash;
	private UISprite spriteSplat;

	private ButtonHUDUseItem[] buttonItems;
	private ButtonHUDUseSpell[] buttonSpells;
	private ButtonHUDUsePet buttonPet;

	// Timers of the running effects
	private float levelNameTimer;
	private float effectTextTimer;
	private float flashTimer;
	private float flashDuration;
	private float splatTimer;
	private float splatDuration;

	public override void Awake()
	{
		base.Awake();

		containerPromo = transform.FindChild("containerPromo").gameObject;
		containerFrozen = transform.FindChild("containerFrozen").gameObject;
		containerDehydrate = transform.FindChild("containerDehydrate").gameObject;
		containerFirstEntryArrows = transform.FindChild("containerFirstEntryArrows").gameObject;
		frozenLabel = containerFrozen.transform.FindChild("spriteFill").GetComponent<UISprite>();
		dehydrateLabel = containerDehydrate.transform.FindChild("spriteFill").GetComponent<UISprite>();

		// The three pop targets carry a UIObject for their scale effect.
		containerStamina = transform.FindChild("containerStamina").GetComponent<UIObject>();
		containerMagic = transform.FindChild("containerMagic").GetComponent<UIObject>();
		containerGold = transform.FindChild("containerGold").GetComponent<UIObject>();
		containerDistance = transform.FindChild("containerDistance").gameObject;
		containerProgress = transform.FindChild("containerProgress").gameObject;
		containerBossHP = transform.FindChild("containerBossHP").gameObject;
		containerDailyDungeon = transform.FindChild("containerDailyDungeon").gameObject;
		containerGuideBlock = transform.FindChild("containerGuideBlock").gameObject;
		containerUseArrows = transform.FindChild("containerUseArrows").gameObject;
		containerSplat = transform.FindChild("containerSplat");
		buttonSkills = transform.FindChild("buttonSkills").gameObject;

		labelStamina = containerStamina.transform.FindChild("labelStamina").GetComponent<UILabel>();
		spriteStaminaFill = containerStamina.transform.FindChild("spriteFill").GetComponent<UISprite>();
		spriteHeart = containerStamina.transform.FindChild("spriteHeart").GetComponent<UISprite>();
		labelMagic = containerMagic.transform.FindChild("labelMagic").GetComponent<UILabel>();
		spriteMagicFill = containerMagic.transform.FindChild("spriteFill").GetComponent<UISprite>();
		spriteMana = containerMagic.transform.FindChild("spriteMana").GetComponent<UISprite>();
		labelGold = containerGold.transform.FindChild("labelGold").GetComponent<UILabel>();
		spriteGoldIcon = containerGold.transform.FindChild("spriteIcon").GetComponent<UISprite>();
		labelScore = transform.FindChild("containerScore").FindChild("labelScore").GetComponent<UILabel>();
		labelDistance = containerDistance.transform.FindChild("labelDistance").GetComponent<UILabel>();
		spriteProgressFill = containerProgress.transform.FindChild("spriteFill").GetComponent<UISprite>();
		spriteEndIcon = containerProgress.transform.FindChild("spriteEndIcon").GetComponent<UISprite>();
		spriteLoop = containerProgress.transform.FindChild("spriteLoop").GetComponent<UISprite>();
		spriteBossNear = containerProgress.transform.FindChild("spriteBossNear").GetComponent<UISprite>();
		spriteBossHPFill = containerBossHP.transform.FindChild("spriteFill").GetComponent<UISprite>();
		labelDungeonLevel = containerDailyDungeon.transform.FindChild("labelLevel").GetComponent<UILabel>();

		labelLevel = transform.FindChild("labelLevel").GetComponent<UILabel>();
		labelWave = transform.FindChild("labelWave").GetComponent<UILabel>();
		labelEffect = transform.FindChild("labelEffect").GetComponent<UILabel>();
		labelAreaComplete = transform.FindChild("labelAreaComplete").GetComponent<UILabel>();
		labelDebug = transform.FindChild("labelDebug").GetComponent<UILabel>();
		spriteFlash = transform.FindChild("spriteFlash").GetComponent<UISprite>();

		// The use buttons hide themselves when their slot is empty, so inactive ones are found too.
		buttonItems = GetComponentsInChildren<ButtonHUDUseItem>(true);
		buttonSpells = GetComponentsInChildren<ButtonHUDUseSpell>(true);
		buttonPet = GetComponentInChildren<ButtonHUDUsePet>(true);
	}

	void Start()
	{
		Hide();
	}

	void Update()
	{
		float dt = Game.Clock.deltaTime;

		if (levelNameTimer > 0f)
		{
			levelNameTimer -= dt;
			labelLevel.alpha = Mathf.Clamp01(levelNameTimer / fadeTime);
		}
		if (effectTextTimer > 0f)
		{
			effectTextTimer -= dt;
			labelEffect.alpha = Mathf.Clamp01(effectTextTimer / fadeTime);
		}
		if (flashTimer > 0f)
		{
			flashTimer -= dt;
			spriteFlash.alpha = Mathf.Clamp01(flashTimer / flashDuration);
		}
		if (splatTimer > 0f)
		{
			splatTimer -= dt;
			spriteSplat.alpha = Mathf.Clamp01(splatTimer / splatDuration);
		}
	}

	/// <summary>
	/// Clears the effects of an earlier run, applies the debug option and sets up the use buttons for
	/// the current loadout. The values themselves are filled by UpdateAll.
	/// </summary>
	public override void Init(Context ctx = null)
	{
		gameObject.SetActive(true);

		levelNameTimer = 0f;
		effectTextTimer = 0f;
		flashTimer = 0f;
		splatTimer = 0f;
		labelLevel.alpha = 0f;
		labelEffect.alpha = 0f;
		spriteFlash.alpha = 0f;
		for (int i = 0; i < containerSplat.childCount; i++)
		{
			containerSplat.GetChild(i).GetComponent<UISprite>().alpha = 0f;
		}
		labelAreaComplete.gameObject.SetActive(false);

		SetDebugText(Game.PlayerM.GetSettingsValue(E.MoreOptions.ShowDebugInfo));
		EvaluateSkillButton();
		SetSpellsAndItems();
	}

	#region VALUES

	public void UpdateAll()
	{
		UpdateStamina();
		UpdateMagic();
		UpdateGold();
		UpdateScore();
		UpdateDistance();
		UpdateProgress();
		UpdateLoopIcon();
		EvaluateSkillButton();
	}

	/// <summary>
	/// Shows the current over the maximum stamina in whole points, e.g. "13/20".
	/// </summary>
	public void UpdateStamina()
	{
		float maxHP = Game.PlayerM.GetAttribValue(E.Attribs.MaxHP);
		spriteStaminaFill.fillAmount = Game.PlayerM.GetStamina() / maxHP;
		labelStamina.text = Mathf.RoundToInt(Game.PlayerM.GetStamina()).ToString() + "/" + Mathf.RoundToInt(maxHP).ToString();
	}

	/// <summary>
	/// Also refreshes the spell buttons, since whether a spell can be cast depends on magic.
	/// </summary>
	public void UpdateMagic()
	{
		float maxMana = Game.PlayerM.GetAttribValue(E.Attribs.MaxMana);
		spriteMagicFill.fillAmount = Game.PlayerM.GetMagic() / maxMana;
		labelMagic.text = Mathf.RoundToInt(Game.PlayerM.GetMagic()).ToString() + "/" + Mathf.RoundToInt(maxMana).ToString();
		UpdateSpells();
	}

	/// <summary>
	/// In a mode paid in epic coins (currency 1) the epic coins are shown, otherwise this run's gold.
	/// </summary>
	public void UpdateGold()
	{
		bool epic = Game.ActiveGameMode.currency == 1;
		labelGold.text = epic ? Game.PlayerM.currencyEpicCoins.ToString() : Game.PlayerM.gold.ToString();
		spriteGoldIcon.spriteName = epic ? "icon_epicCoin" : "icon_coin";
	}

	public void UpdateScore()
	{
		labelScore.text = Game.PlayerM.GetScore().ToString();
	}

	public void UpdateDistance()
	{
		labelDistance.text = Game.PlayerM.GetDistance().ToString() + "m";
	}

	public void UpdateProgress()
	{
		spriteProgressFill.fillAmount = Game.LevelM.GetLevelProgress();
	}

	/// <summary>
	/// Loop counts above 4 reuse the "loop4" sprite, as on the game over screen.
	/// </summary>
	public void UpdateLoopIcon()
	{
		spriteLoop.gameObject.SetActive(Game.LevelM.completionLoops > 0);
		spriteLoop.spriteName = "loop" + Mathf.Clamp(Game.LevelM.completionLoops, 1, 4).ToString();
	}

	/// <summary>
	/// Only shown in debug builds: the wave number and the distance covered in it.
	/// </summary>
	public void UpdateWave()
	{
		labelWave.gameObject.SetActive(GameDetails.isDebug);
		labelWave.text = "Wave " + (Game.LevelM.curWaveIndex + 1).ToString() + ": " + Mathf.RoundToInt(Game.LevelM.waveDistance).ToString() + "m";
	}

	public void SetEndLevelIcon(string spriteName)
	{
		spriteEndIcon.spriteName = spriteName;
	}

	public void SetBossNear(bool isNear)
	{
		spriteBossNear.gameObject.SetActive(isNear);
	}

	public void EvaluateBossHPToggle(bool show)
	{
		containerBossHP.SetActive(show);
	}

	public void UpdateBossHP(float percent)
	{
		spriteBossHPFill.fillAmount = percent;
	}

	/// <summary>
	/// The skill button shows while the player has skill points to spend.
	/// </summary>
	public void EvaluateSkillButton()
	{
		buttonSkills.SetActive(Game.PlayerM.CurPlayer.skillPoints > 0);
	}

	public void SetGuideBlock(bool show)
	{
		containerGuideBlock.SetActive(show);
	}

	#endregion

	#region USE BUTTONS

	public void SetSpellsAndItems()
	{
		for (int i = 0; i < buttonItems.Length; i++)
		{
			if (buttonItems[i].isSpecialItem)
			{
				buttonItems[i].InitSpecial();
			}
			else
			{
				buttonItems[i].Init();
			}
		}
		for (int i = 0; i < buttonSpells.Length; i++)
		{
			buttonSpells[i].Init();
		}
		buttonPet.Init();
		CheckUseArrows();
	}

	/// <summary>
	/// Only shown spell buttons are refreshed; a hidden one has no spell to check.
	/// </summary>
	public void UpdateSpells()
	{
		for (int i = 0; i < buttonSpells.Length; i++)
		{
			if (buttonSpells[i].gameObject.activeInHierarchy)
			{
				buttonSpells[i].UpdateCooldown();
			}
		}
	}

	/// <summary>
	/// The arrows point at the use buttons until one of them is used: they show while some button is
	/// shown and none is cooling down.
	/// </summary>
	public void CheckUseArrows()
	{
		bool anyShown = buttonPet.gameObject.activeSelf;
		bool anyUsed = Game.PlayerM.GetCooldown(E.PlayerHUDActions.Pet, 0) > 0f || Game.PlayerM.specialItemCooldown > 0f;
		for (int i = 0; i < buttonItems.Length; i++)
		{
			anyShown |= buttonItems[i].gameObject.activeSelf;
		}
		for (int i = 0; i < buttonSpells.Length; i++)
		{
			anyShown |= buttonSpells[i].gameObject.activeSelf;
		}
		for (int i = 0; i < Game.PlayerM.itemCooldowns.Length; i++)
		{
			anyUsed |= Game.PlayerM.GetCooldown(E.PlayerHUDActions.Item, i) > 0f;
		}
		for (int i = 0; i < Game.PlayerM.spellCooldowns.Length; i++)
		{
			anyUsed |= Game.PlayerM.GetCooldown(E.PlayerHUDActions.Spell, i) > 0f;
		}
		containerUseArrows.SetActive(anyShown && !anyUsed);
	}

	public void SetFrozenEffect(bool isOn)
	{
		for (int i = 0; i < buttonItems.Length; i++)
		{
			buttonItems[i].SetFrozen(isOn);
		}
		for (int i = 0; i < buttonSpells.Length; i++)
		{
			buttonSpells[i].SetFrozen(isOn);
		}
		buttonPet.SetFrozen(isOn);
	}

	public void SetGooedEffect(bool isOn)
	{
		for (int i = 0; i < buttonItems.Length; i++)
		{
			buttonItems[i].SetMudGoop(isOn);
		}
		for (int i = 0; i < buttonSpells.Length; i++)
		{
			buttonSpells[i].SetMudGoop(isOn);
		}
		buttonPet.SetMudGoop(isOn);
	}

	#endregion

	#region POPS AND EFFECTS

	public void PopGold(float amount)
	{
		containerGold.SetScaleEffect(0.1f, amount, labelGold.transform);
	}

	/// <summary>
	/// The heart grows on a heal and shrinks on a hit or a low-health beat.
	/// </summary>
	public void PopHeart(bool isHeal = false)
	{
		containerStamina.SetScaleEffect(0.1f, isHeal ? 0.25f : -0.25f, spriteHeart.transform);
	}

	/// <summary>
	/// amount is signed: a gain grows the icon, a loss shrinks it.
	/// </summary>
	public void PopMana(float amount)
	{
		containerMagic.SetScaleEffect(0.1f, amount, spriteMana.transform);
	}

	/// <summary>
	/// White flash over the screen, fading out over duration seconds.
	/// </summary>
	public void ScreenFlash(float duration)
	{
		flashDuration = duration;
		flashTimer = duration;
		spriteFlash.alpha = 1f;
	}

	/// <summary>
	/// Shows the splat sprite at that child index of containerSplat, or a random one for -1, fading
	/// out over duration seconds.
	/// </summary>
	public void ScreenSplat(int index = -1, float duration = 1f)
	{
		if (splatTimer > 0f)
		{
			spriteSplat.alpha = 0f;
		}
		int choice = (index == -1) ? Random.Range(0, containerSplat.childCount) : index;
		spriteSplat = containerSplat.GetChild(choice).GetComponent<UISprite>();
		splatDuration = duration;
		splatTimer = duration;
		spriteSplat.alpha = 1f;
	}

	/// <summary>
	/// Callers pass default(Color) for the label's plain white.
	/// </summary>
	public void ShowEffectText(string text, Color color)
	{
		labelEffect.text = text;
		labelEffect.color = (color == default(Color)) ? Color.white : color;
		effectTextTimer = effectTextTime + fadeTime;
		labelEffect.alpha = 1f;
	}

	/// <summary>
	/// An empty name shows the current level's name.
	/// </summary>
	public void ShowLevel(string levelName)
	{
		labelLevel.text = (levelName == string.Empty) ? Game.LevelM.curLevelDef.name : levelName;
		levelNameTimer = levelNameTime + fadeTime;
		labelLevel.alpha = 1f;
	}

	public void ShowAreaComplete()
	{
		labelAreaComplete.gameObject.SetActive(true);
	}

	#endregion

	#region DAILY DUNGEON

	public void ShowDailyDungeonHud(bool show)
	{
		containerDailyDungeon.SetActive(show);
	}

	public void SetDailyDungeonLev(int level)
	{
		labelDungeonLevel.text = "LEVEL " + level.ToString();
	}

	/// <summary>
	/// The hub between dungeon levels has no distance to run, so the progress bar and the distance
	/// are hidden there.
	/// </summary>
	public void HideStuffForHub(bool hide)
	{
		containerProgress.SetActive(!hide);
		containerDistance.SetActive(!hide);
	}

	#endregion

	#region DEBUG

	public void SetDebugText(bool show)
	{
		labelDebug.gameObject.SetActive(show);
	}

	public void UpdateDebugText(string text)
	{
		labelDebug.text = text;
	}

	#endregion
}
