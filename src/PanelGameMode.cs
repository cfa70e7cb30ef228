/*
 * Game mode selection panel. Awake caches the three mode containers and their labels, Start hides
 * the panel, and Init shows it and refreshes it from player data. Init switches Hero Mode between
 * its locked and active containers, shows the Hero Mode tip once, and fills the best-score labels.
 * It also shows world completion as a percentage and warns when Epic Coins exceed the wallet
 * capacity.
 */
using UnityEngine;

public class PanelGameMode : Panel {
	// Private
	private UIWidget containerClassic;
	private UIWidget containerHeroMode;
	private UIWidget containerAdventure;
	private UILabel labelClassicBest;
	private UILabel labelHeroBest;
	private UILabel labelWorldProgress;

	public override void Awake() {
		base.Awake();
		containerClassic = transform.FindChild("containerClassic").GetComponent<UIWidget>();
		containerHeroMode = transform.FindChild("containerHeroMode").GetComponent<UIWidget>();
		containerAdventure = transform.FindChild("containerAdventure").GetComponent<UIWidget>();
		labelClassicBest = containerClassic.transform.FindChild("labelBest").GetComponent<UILabel>();
		labelHeroBest = containerHeroMode.transform.FindChild("labelBest").GetComponent<UILabel>();
		labelWorldProgress = containerAdventure.transform.FindChild("labelProgress").GetComponent<UILabel>();
	}

	private void Start() {
		Hide();
	}

	public override void Init(Context ctx=null) {
		gameObject.SetActive(true);

		// Enable locked/active for Hero Mode
		containerHeroMode.transform.FindChild("containerLocked").gameObject.SetActive(!Game.GetHeroModeUnlocked());
		containerHeroMode.transform.FindChild("containerActive").gameObject.SetActive(Game.GetHeroModeUnlocked());

		// Tip for Hero Mode
		if(Game.GetHeroModeUnlocked() && Game.PlayerM.CurPlayer.tipsSeen[5] == 0) {
			// The flag is set before the popup is shown, so the tip appears only on the first Init
			// after Hero Mode unlocks.
			Game.PlayerM.CurPlayer.tipsSeen[5] = 1;
			TipDef d = Game.Data.tips.tipData[5];
			Game.PopupM.SetActivePopup(E.PopupList.Info).GetComponent<PopupInfo>().SetValues(d.title, d.desc, d.iconName);
		}

		// Labels
		labelClassicBest.text = Game.PlayerM.CurPlayer.highScore.ToString();
		labelHeroBest.text = Game.PlayerM.CurPlayer.highScoreHero.ToString();		
		// The hero best label stays hidden until a hero score above zero exists.
		labelHeroBest.gameObject.SetActive(Game.PlayerM.CurPlayer.highScoreHero > 0);

		// World Progress
		int[] stars = Game.MapM.GetCompleteCount();
		// stars[1] over stars[0] is the completed fraction; if stars[0] is zero, the float
		// division gives NaN or Infinity instead of throwing.
		float p = (float)stars[1] / (float)stars[0];
		// Rounding p * 1000 and then dividing by 10 keeps one decimal, e.g. 37/120 = 0.30833 gives
		// 308.33, rounded to 308, shown as 30.8.
		labelWorldProgress.text = (Mathf.Round(p * 1000.0f) / 10.0f).ToString();

		// Inform the player they have filled the capacity
		if(Game.PlayerM.CurPlayer.CurrencyEpicCoins > Game.KeyItemM.GetKeyItemValue((int)E.KeyItems.WalletCapacity)) {
			// The test is strictly greater, so holding exactly the wallet capacity shows no
			// warning.
			Game.PopupM.SetActivePopup(E.PopupList.Info).GetComponent<PopupInfo>().SetValues("Epic Coins", 
			                  "You have more Epic Coins than your wallet can hold, you cannot earn any more until you upgrade your wallet.", 
			                  "keyItemIcon_0");
		}
	}

	public override void Hide() {
		gameObject.SetActive(false);
	}

}
