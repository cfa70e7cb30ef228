/*
 * Save-slot button: on click it makes playerSlot the current player, sends a fresh character to
 * the intro or any other to the player panel, and saves player data either way. SetProgress
 * redraws the slot from that slot's PlayerDef, hiding the icon, area, animated sprite and overlay
 * for a new slot and showing a new-game label instead. Start calls SetProgress once and MainMenu
 * calls it again on each Init.
 */
using UnityEngine;

public class ButtonSelectPlayer : ButtonNGUI {

	public int playerSlot = 0;
	UISprite spriteIcon;
	UISprite spriteArea;
	UISprite spriteOverlay;
	UILabel labelProgress;
	UILabel labelNewGame;
	PlayerAnimation playerSprite;
	

	public override void Awake() {
		base.Awake();
		labelProgress = transform.FindChild("labelProgress").GetComponent<UILabel>();
		labelNewGame = transform.FindChild("labelNewGame").GetComponent<UILabel>();
		spriteIcon = transform.FindChild("spriteIcon").GetComponent<UISprite>();
		spriteArea = transform.FindChild("spriteArea").GetComponent<UISprite>();
		spriteOverlay = transform.FindChild("spriteActive").GetComponent<UISprite>();
		playerSprite = transform.FindChild("spritePlayer").GetComponent<PlayerAnimation>();
	}
	
	void Start() {
		SetProgress();
	}
	
	public override void OnClick() {
		base.OnClick();
		Game.PlayerM.SetCurrentPlayer(playerSlot);
		// Fresh here means level 1 or below with legend level 0; when a game is already active, a
		// fresh slot changes no panel and only the save runs.
		if (Game.PlayerM.CurPlayer.level <= 1 && Game.PlayerM.CurPlayer.LegendInfo.legendLevel == 0) {
			if (!Game.playerActive) {
				ServerManager.ReportMetric(E.MetricType.GameStartNew, 1f);
				Game.EnviroM.SetEnviroBG(0, true);
				Game.UI.ShowPanel(UIManager.Panels.Intro);
			}
		} else {
			Game.UI.ShowPanel(UIManager.Panels.Player);
		}
		SaveDataManager.SavePlayerData();
	}
	
	public void SetProgress() {
		
		PlayerDef p = Game.PlayerM.GetPlayer(playerSlot);
		
		// New needs exactly level 1 plus either no tutorial seen or no positive high score; e.g.
		// level 1, tutorial seen, high score 50 is not new. This differs from the OnClick test.
		bool isNew = (p.level == 1 && (!p.sawTutorial || p.highScore <= 0));
		
		spriteIcon.gameObject.SetActive(!isNew);
		spriteArea.gameObject.SetActive(!isNew);
		playerSprite.gameObject.SetActive(!isNew);
		spriteOverlay.gameObject.SetActive(!isNew);
		// Overlay is purple above GameDetails.maxLevel, and orange overrides that whenever legend
		// level is above zero.
		spriteOverlay.spriteName = (p.level > GameDetails.maxLevel) ? "buttonMainGame_purple" : "buttonMainGame";
		spriteOverlay.spriteName = (p.LegendInfo.legendLevel > 0) ? "buttonMainGame_orange" : spriteOverlay.spriteName;
		labelNewGame.gameObject.SetActive(isNew);
		
		labelProgress.text = (isNew) ? string.Empty : "Lv. " + Game.PlayerM.GetPlayer(playerSlot).level.ToString();
		
		// New slots get the blue button sprite, others the fancy one.
		SetButtonSprite((isNew) ? "button_game_blue" : "buttonFancy");
		// The FurthestLevel stat indexes levelData, so it must be a valid level index.
		spriteArea.spriteName = "charScreen_area" + Game.LevelM.levelData.levelData[(int)p.statsOverall[(int)E.StatsOverall.FurthestLevel]].charScreenIconID;
		if (!isNew) {
			// Only shown slots initialise the animated sprite, since it is hidden for new ones.
			playerSprite.Init(playerSlot);
		}
	
	}
}
