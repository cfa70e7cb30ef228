/*
 * A tab in the skills popup that marks itself selected and asks the popup to redraw. A click on an
 * already selected tab does nothing; the selected look is a child sprite switched with the flag.
 */
using UnityEngine;

public class ButtonSkillTab : ButtonNGUI {
	[HideInInspector] public PopupSkills popup;
	[HideInInspector] public bool isSelected;
	
	UISprite spriteSelected;

	public int index;
	
	public override void Awake() {
		base.Awake();
		spriteSelected = transform.FindChild("spriteTabSelected").GetComponent<UISprite>();
	}

	public override void OnClick() {
		base.OnClick();
		if (!isSelected) {
			SetSelected(true);
			popup.SetContents();
		}
		
	}
	
	public void SetSelected(bool on = false) {
		this.isSelected = on;
		spriteSelected.gameObject.SetActive(on);
	}
}
