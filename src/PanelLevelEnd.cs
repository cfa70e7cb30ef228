/*
 * End-of-area results panel that Init fills from the area stats, rating and map position, then
 * Update animates as a phase machine timed by delayTimer on the game clock. Phase 0 fades in time,
 * kills and gold and stamps a check on the finished area, phase 1 reveals the rating, then phase 2
 * unlocks the next area or, when doCompletionEffect is set, phases 3 and 4 wipe the map for a new
 * loop. Phase 5 may show one interstitial and waits for a click or Space to load the next level
 * and Hide, which releases the player controller Init stopped.
 */
using UnityEngine;

public class PanelLevelEnd : Panel {

	/// <summary>
	/// Index of the area just completed, copied from curLevelDef.id; phase 0 stamps
	/// spriteAreaCheck[activePath] and phase 2 unlocks activePath + 1.
	/// </summary>
	private int activePath = -1;
	private bool isActive = false;
	private bool shouldShowAd = false;
	/// <summary>
	/// Seconds phase 5 waits before the ad and the tap prompt.
	/// </summary>
	private float threshold = 1f;
	/// <summary>
	/// Seconds since the current phase began; each phase change resets it to 0.
	/// </summary>
	private float delayTimer = 0f;
	private bool hasShownAd = false;
	
	//components
	private GameObject containerStats;
	private GameObject containerProgress;
	private UIWidget containerGold;
	private UIWidget containerKills;
	private UIWidget containerTime;
	private UIWidget containerLoops;
	private UISprite spriteLichHead;
	
	private UILabel labelGold;
	private UILabel labelKills;
	private UILabel labelTime;
	private UILabel labelTap;
	private UILabel labelLoops;
	private UILabel labelRating;
	private UISprite[] spriteLoopIcons = new UISprite[2];
	
	private UISprite[] spriteArea = new UISprite[6];
	private UISprite[] spritePath = new UISprite[5];
	private UISprite[] spriteAreaCheck = new UISprite [6];
	
	/// <summary>
	/// One flag per one-shot sound so each plays once per showing; Init clears them. Slot 2 is
	/// shared by phases 2 and 4, which never both run in one showing.
	/// </summary>
	private bool[] playedSounds = new bool[4];
	
	//animation state
	private float fadeIn = 0.1f;
	private int curPhase = 0;
	/// <summary>
	/// Set from GetWillBeLoop in Init; sends phase 1 to the loop path (3) instead of the unlock
	/// path (2).
	/// </summary>
	private bool doCompletionEffect = false;
	

	public override void Awake () {
		base.Awake();
		containerStats = transform.FindChild("containerStats").gameObject;
		containerProgress = transform.FindChild("containerProgress").gameObject;
		containerGold = containerStats.transform.FindChild("containerGold").gameObject.GetComponent<UIWidget>();
		containerKills = containerStats.transform.FindChild("containerKills").gameObject.GetComponent<UIWidget>();
		containerTime = containerStats.transform.FindChild("containerTime").gameObject.GetComponent<UIWidget>();
		containerLoops = transform.FindChild("containerLoop").gameObject.GetComponent<UIWidget>();
		labelGold = containerGold.transform.FindChild("labelGold").GetComponent<UILabel>();
		labelKills = containerKills.transform.FindChild("labelKills").GetComponent<UILabel>();
		labelTime = containerTime.transform.FindChild("labelTime").GetComponent<UILabel>();
		labelTap = transform.FindChild("labelTap").GetComponent<UILabel>();
		labelLoops = containerLoops.transform.FindChild("labelLoops").GetComponent<UILabel>();
		labelRating = containerStats.transform.FindChild("labelRate").GetComponent<UILabel>();
		spriteLichHead = containerProgress.transform.FindChild("spriteLichHead").GetComponent<UISprite>();
		
		// Get sprites
		for (int i = 0; i < spriteArea.Length; i++) {
			spriteArea[i] = containerProgress.transform.FindChild("spriteAreaComplete" + i).GetComponent<UISprite>();
			spriteAreaCheck[i] = containerProgress.transform.FindChild("spriteAreaCheck" + i).GetComponent<UISprite>();
		}
		for (int i = 0; i < spritePath.Length; i++) {
			// Path sprites are named from 1, so spritePath[i] is spritePath(i+1); there are five
			// paths against six areas.
			spritePath[i] = containerProgress.transform.FindChild("spritePath" + (i+1)).GetComponent<UISprite>();
		}
		spriteLoopIcons[0] = labelTap.transform.FindChild("spriteLoopLeft").GetComponent<UISprite>();
		spriteLoopIcons[1] = labelTap.transform.FindChild("spriteLoopRight").GetComponent<UISprite>();
	}
	
	void Start () {
		Hide();
	}
	
	void Update () {
		
		if (isActive) {
			
			// Phase blocks are tested in order in one frame, so a block that advances hands over
			// with delayTimer at 0 and the next block runs at once.
			delayTimer += Game.Clock.deltaTime;
			
			
			// Phase 0: intro fade in
			if (curPhase == 0) {
				
				
				// Staggered reveals 0.25 s apart: time, then kills, then gold; e.g. at 0.75 s time
				// alpha is 0.5 and gold alpha is 0.
				containerTime.alpha = delayTimer - 0.25f;
				containerKills.alpha = delayTimer - 0.5f;
				containerGold.alpha = delayTimer - 0.75f;
				if (delayTimer >= 1.25f && !playedSounds[0]) {
					playedSounds[0] = true;
					Game.SoundM.Play2DSound(E.SoundList.PlayerActionSuccess, 1f, 1f);
				}
				// The check fades in from 1.25 s and reaches full alpha at 1.75 s, which ends
				// phase 0.
				spriteAreaCheck[activePath].alpha = (delayTimer - 1.25f) * 2f;
				// Scale falls from 4 and hits its floor of 1 at 1.5 s; e.g. at 1.25 s it is 1.5.
				float shrinkRate = Mathf.Max( (4f - (delayTimer * 2f)), 1f);
				spriteAreaCheck[activePath].transform.localScale = new Vector3(shrinkRate, shrinkRate, shrinkRate);
				if (spriteAreaCheck[activePath].alpha >= 1f) {
					curPhase = 1;
					delayTimer = 0f;
				}
			}
			
			// Phase 1: do ratings
			if (curPhase == 1) {
				// Rating alpha reaches 1 at 2 s, while its scale shrinks from 3 to 1 by 1.6 s.
				labelRating.alpha = delayTimer - 1f;
				float shrinkRate = Mathf.Max( (3f - (delayTimer * 1.25f)), 1f);
				labelRating.transform.localScale = new Vector3(shrinkRate, shrinkRate, shrinkRate);
				if (delayTimer >= 1.25f && !playedSounds[3]) {
					playedSounds[3] = true;
					// Only ratings 0 and 1 play the new-best sound.
					if (Game.LevelM.GetAreaRating() == 0 || Game.LevelM.GetAreaRating() == 1) {
						Game.SoundM.Play2DSound(E.SoundList.UINewBest, 1f, 1f);
					}
				}
				// Holds the rating until 2.5 s, then picks the loop path or the normal unlock.
				if (delayTimer >= 2.5f) {
					curPhase = (doCompletionEffect) ? 3 : 2;
					delayTimer = 0f;
				}
			}

			// Phase 2: if it's not the last area, do a normal unlock effect
			if (curPhase == 2 && activePath < spritePath.Length) {
				if (delayTimer >= 0.6f && !playedSounds[1]) {
					playedSounds[1] = true;
					Game.SoundM.Play2DSound(E.SoundList.PlayerHealed, 1f, 1f);
				}
				if (delayTimer >= 0.75f && !playedSounds[2]) {
					playedSounds[2] = true;
					Game.SoundM.Play2DSound(E.SoundList.PlayerSpawned, 1f, 1f);
				}
				// The next area shrinks from scale 2 to 1 by 0.5 s and fades from 0.5 s to full at
				// 1 s, then the panel jumps to phase 5.
				float shrinkRate = Mathf.Max( (2f - (delayTimer * 2f)), 1f);
				spriteArea[activePath + 1].alpha = (delayTimer - 0.5f) * 2f;
				spriteArea[activePath + 1].transform.localScale = new Vector3(shrinkRate, shrinkRate, shrinkRate);
				if (spriteArea[activePath + 1].alpha >= 1f) {
					delayTimer = 0f;
					curPhase = 5;
				}
			}
			
			// Phase 3: Loop effects if it's the last area
			if (curPhase == 3) {
				// Loop label fades from 0.5 s to full at 1 s; at 1 s the map is wiped for the new
				// loop: every area and check hidden, paths darkened, the head shown and loop icons
				// forced on.
				containerLoops.alpha = (delayTimer - 0.5f) * 2f;
				if (delayTimer >= 1f) {
					for (int i = 0; i < spriteArea.Length; i++) {
						spriteArea[i].alpha = 0f;
						spriteAreaCheck[i].alpha = 0f;
					}
					foreach (UISprite s in spritePath) {
						s.color = new Color(0.1f,0.1f,0.1f);
					}
					Game.SoundM.Play2DSound(E.SoundList.PlayerActionSuccess, 1f, 1f);
					delayTimer = 0f;
					curPhase = 4;
					spriteLichHead.gameObject.SetActive(true);
					SetLoop(true);
				}
				
			}
			
			// Phase 4: Fade in the loop check
			if (curPhase == 4) {
				// Reuses playedSounds[2]; phase 2 never ran on this path, so the flag is still
				// clear.
				if (delayTimer >= 1.25f && !playedSounds[2]) {
					playedSounds[2] = true;
					Game.SoundM.Play2DSound(E.SoundList.PlayerSpawned, 1f, 1f);
				}
				float shrinkRate = Mathf.Max( (2f - (delayTimer * 2f)), 1f);
				// Re-lights the first area with the same timing as the phase 2 unlock.
				spriteArea[0].alpha = (delayTimer - 0.5f) * 2f;
				spriteArea[0].transform.localScale = new Vector3(shrinkRate, shrinkRate, shrinkRate);
				if (spriteArea[0].alpha >= 1f) {
					curPhase = 5;
					delayTimer = 0f;
				}
			}
			
			// Phase 5: Allow exit and show ad
			if (curPhase == 5 && delayTimer >= threshold) {
				
				// Show interstitial
				if (shouldShowAd && !hasShownAd) {
					// hasShownAd limits the interstitial to one per showing although this block
					// runs every frame.
					hasShownAd = true;
					Game.Ads.ShowInterstitial(false);
				}
				
				labelTap.gameObject.SetActive(true);
				// Either the left mouse button or Space leaves the panel.
				if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space)) {
					Game.LevelM.LoadNextLevel();
					Hide();
				}
			}
		}
	}
	
	private void SetLoop(bool forceOn = false) {
		// Sprite is loop1 to loop4 from completionLoops clamped to 1..4, e.g. 0 gives loop1 and 7
		// gives loop4; icons show only once a loop exists unless forceOn.
		string spriteName = Mathf.Clamp(Game.LevelM.completionLoops, 1, 4).ToString();
		for (int i = 0; i < spriteLoopIcons.Length; i++) {
			spriteLoopIcons[i].gameObject.SetActive(Game.LevelM.completionLoops > 0 || forceOn);
			spriteLoopIcons[i].spriteName = "loop" + spriteName;
		}
	}
	
	public override void Init (Context ctx = null) {
		
		gameObject.SetActive(true);
		isActive = true;
		labelTap.gameObject.SetActive(false);
		delayTimer = 0f;
		fadeIn = 0.1f;
		curPhase = 0;
		hasShownAd = false;
		
		// Freezes the player while the panel is up; Hide releases it.
		Game.PlayerM.Controller.IsStopped = true;
		
		// areaStats is read by position: 1 for kills, 0 for time, and 2 or 3 for the currency
		// label depending on currency, each rounded for display.
		labelKills.text = Mathf.Round(Game.PlayerM.areaStats[1]).ToString();
		labelTime.text = Mathf.Round(Game.PlayerM.areaStats[0]).ToString();
		labelLoops.text = "LOOP " + Game.LevelM.completionLoops.ToString();
		spriteLichHead.gameObject.SetActive(false);
		containerGold.transform.FindChild("spriteIcon").GetComponent<UISprite>().spriteName = (Game.ActiveGameMode.currency == 0) ? "icon_coin" : "icon_epicCoin";
		labelGold.text = (Game.ActiveGameMode.currency == 0) ? Mathf.Round(Game.PlayerM.areaStats[2]).ToString() : Mathf.Round(Game.PlayerM.areaStats[3]).ToString();
		int rating = Game.LevelM.GetAreaRating();
		// rating indexes GameDetails.areaRatings; its colour is green by default, amber for 2 and
		// red for 3 or more.
		labelRating.text = GameDetails.areaRatings[rating];
		labelRating.color = new Color(0.23f,1f,0.17f);
		labelRating.color = (rating == 2) ? new Color(0.93f,0.66f,0.11f) : labelRating.color;
		labelRating.color = (rating >= 3) ? new Color(0.95f,0.18f,0.18f) : labelRating.color;
		
		
		// Forces the loop icons on in Endless mode for level id 4.
		SetLoop(Game.ActiveGameMode.gameType == E.GameModes.Endless && Game.LevelM.curLevelDef.id == 4);
		
		containerGold.alpha = 0f;
		containerKills.alpha = 0f;
		containerTime.alpha = 0f;
		// The loop label starts visible only if completionLoops is already above zero.
		containerLoops.alpha = Game.LevelM.completionLoops > 0 ? 1 : 0;
		labelRating.alpha = 0f;

		for (int i = 0; i < playedSounds.Length; i++) {
			playedSounds[i] = false;
		}

		// For curLevelDef.id 2, areas 0 to 2 and checks 0 to 1 are lit and paths 0 and 1 white;
		// phase 0 then stamps check 2. The guard skips i = 5, which has no path.
		for (int i = 0; i < spriteArea.Length; i++) {
			spriteArea[i].alpha = (i <= Game.LevelM.curLevelDef.id) ? 1 : 0;
			spriteAreaCheck[i].alpha = (i < Game.LevelM.curLevelDef.id) ? 1 : 0;
			if ( i < spritePath.Length) { spritePath[i].color = (i < Game.LevelM.curLevelDef.id) ? new Color(1f, 1f, 1f) : new Color(0.1f, 0.1f, 0.1f); }
		}
		activePath = Game.LevelM.curLevelDef.id;
		
		Game.SoundM.Play2DSound(E.SoundList.AreaComplete, 1f, 1f);
		// A rate of -1 disables ads; otherwise an ad shows when AreasCompleted is a multiple of
		// the rate, e.g. rate 3 and 6 areas gives 6 % 3 = 0.
		shouldShowAd = (GameDetails.adAreaCompleteRate != -1) && ((Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.AreasCompleted] % GameDetails.adAreaCompleteRate) == 0f) ? true : false;
		doCompletionEffect = Game.LevelM.GetWillBeLoop();
	}
	
	public override void Hide () {
		base.Hide();
		isActive = false;
		gameObject.SetActive(false);
		labelTap.gameObject.SetActive(false);
		// Hide also runs from Start, so the controller is only touched when present.
		if (Game.PlayerM.Controller) { Game.PlayerM.Controller.IsStopped = false; }
	}
	
}
