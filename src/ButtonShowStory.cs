using UnityEngine;

public class ButtonShowStory : ButtonNGUI {

	UISprite spriteChecked;

	public override void Awake() {
		base.Awake();
		spriteChecked = transform.parent.FindChild("spriteChecked").GetComponent<UISprite>();
	}
	
	void Start() {
		spriteChecked.gameObject.SetActive(Game.PlayerM.CurPlayer.showStory);
	}
	
	public override void OnClick() {
		base.OnClick();
		
		// Flips the per-player story flag and mirrors it in the check sprite.
		if (Game.PlayerM.CurPlayer.showStory) {
			Game.PlayerM.CurPlayer.showStory = false;
		} else {
			Game.PlayerM.CurPlayer.showStory = true;
		}
		spriteChecked.gameObject.SetActive(Game.PlayerM.CurPlayer.showStory);
	}

}
