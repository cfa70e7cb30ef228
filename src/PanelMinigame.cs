/*
 * Panel hosting minigame roots named cmpMinigame0 upward; Init reads MinigameID from the context,
 * or -1 without one, and activates only the matching root, so -1 hides them all. cmpArrowGame is
 * fetched again on enable if still unset.
 */
using UnityEngine;



public class PanelMinigame : Panel {
	
	public int activeMinigameID = -1;
	
	// Components
	public CmpArrowGame cmpArrowGame;
	public Transform[] miniGames = new Transform[1];
	
	public override void Awake () {
		base.Awake();
		cmpArrowGame = transform.FindChild("cmpMinigame0").GetComponent<CmpArrowGame>();
		for (int i = 0; i < miniGames.Length; i++) {
			miniGames[i] = transform.FindChild("cmpMinigame" + i);
		}
	}
	
	void Start() {
		Hide();
	}

	override public void Init(Context ctx = null) {
		activeMinigameID = ctx != null ? (int)ctx["MinigameID"] : -1;
		for (int i = 0; i < miniGames.Length; i++) {
			miniGames[i].gameObject.SetActive(i == activeMinigameID);
		}
		
		gameObject.SetActive(true);
	}
	
	override public void Hide() {
		gameObject.SetActive(false);
	}
	
	void OnEnable() {
		if (!cmpArrowGame) {
			cmpArrowGame = transform.FindChild("cmpMinigame0").GetComponent<CmpArrowGame>();
		}
	}
	
}
