/*
 * Shows the ads more-games view when ready, otherwise opens the GetZalriRelApps URL instead.
 */
using UnityEngine;

public class ButtonMainMenuMoreGames : ButtonNGUI {

	public override void OnClick() {
		base.OnClick();
		if (Game.Ads.IsMoreGamesReady) {
			Game.Ads.ShowMoreGames();
		} else {
			Application.OpenURL( GameDetails.GetZalriRelApps(false) );
		}
	}
	
}
