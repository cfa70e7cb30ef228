/*
 * Resets the player's skills for gold. A click asks for confirmation only when the player's gold
 * covers the respec cost. The confirmed callback takes the gold, resets the skills, reports the
 * new point total and redraws the skills popup.
 */
using UnityEngine;

public class ButtonRespec : ButtonNGUI {
	PopupSkills popup;
	public override void OnClick() {
		base.OnClick();
		if (Game.SkillM.GetRespecCost() <= Game.PlayerM.CurPlayer.CurrencyGold) {
			Game.PopupM.CreateConfirmation(new object[] {"CONFIRM", "Do you want to reset your skills for " + Game.SkillM.GetRespecCost().ToString() + "?"}, false, CallbackPurchase, null, null);
		}
	}

	public void SetContents(PopupSkills pop) {
		this.popup = pop;
	}

	void CallbackPurchase() {
		Game.PlayerM.DecreaseCurrency(E.Currency.Gold, Game.SkillM.GetRespecCost());
		Game.SkillM.RespecSkills(-1, true);
		Game.PopupM.CreateConfirmation(new object[] {"RESPECT!", "You now have " + Game.PlayerM.CurPlayer.skillPoints.ToString() + " skill points to spend!"}, true, null, null, null);
		// Needs SetContents to have set popup before the confirmation is accepted.
		this.popup.SetContentsDelayed();
	}
}
