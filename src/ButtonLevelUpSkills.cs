/*
 * Opens the Skills popup on click, passing a callback that does nothing.
 */
using UnityEngine;

public class ButtonLevelUpSkills : ButtonNGUI {

	public override void OnClick() {
		base.OnClick();
		Game.PopupM.SetActivePopup(E.PopupList.Skills, true, false, new System.Action(CallBack));
	}
	
	public void CallBack() {
		
	}
	
}
