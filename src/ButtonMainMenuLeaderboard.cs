/*
 * Shows the endless leaderboard when UnityServices reports an authenticated session; otherwise
 * shows a connection warning popup instead.
 */
using UnityEngine;

public class ButtonMainMenuLeaderboard : ButtonNGUI {

	public override void OnClick() {
		base.OnClick();

		if (UnityServices.IsAuthenticated()) {
			UnityServices.ShowLeaderboard(UnityServices.GetLeaderboardIdEndless());
		} else {
			Game.PopupM.CreateConfirmation(new object[]{"Whoops!", "Please check your connection and try again."}, true, null, null, null);
		}
	}
	
}
