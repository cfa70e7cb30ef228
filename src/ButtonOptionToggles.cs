/*
 * Flips one boolean in the current player's optionToggles list, indexed by the option enum value,
 * and mirrors it on a sibling checkmark sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonOptionToggles : ButtonNGUI {

	UISprite spriteChecked;
	public E.MoreOptions option;
	
	public override void Awake() {
		base.Awake();
		spriteChecked = transform.parent.FindChild("spriteChecked").GetComponent<UISprite>();
	}
	
	void Start() {
		spriteChecked.gameObject.SetActive(Game.PlayerM.CurPlayer.optionToggles[(int)option]);
	}
	
	public override void OnClick() {
		base.OnClick();
		// Only edits the in-memory list; ButtonOptionsOkay is what saves player data.
		List<bool> b = Game.PlayerM.CurPlayer.optionToggles;
		b[(int)option] = !b[(int)option];
		spriteChecked.gameObject.SetActive(b[(int)option]);
	}

}
