/*
 * The first click opens the store rating link and saves hasRated in settings; every later click
 * opens the GetZalriRelApps link instead.
 */
using UnityEngine;

public class ButtonMainMenuRate : ButtonNGUI {

	public override void OnClick() {
		base.OnClick();
		
		if (SaveDataManager.Settings.hasRated) {
			Application.OpenURL( GameDetails.GetZalriRelApps(true));
		} else {
			Application.OpenURL( GameDetails.GetAppStoreLink(false) );
			SaveDataManager.Settings.hasRated = true;
			SaveDataManager.SaveSettings();
		}	
	}
	
	/// <summary>
	/// Hides the flag sprite once the player has rated.
	/// </summary>
	public void Start() {
		if (SaveDataManager.Settings.hasRated) {
			transform.FindChild("spriteFlag").gameObject.SetActive(false);
		}
	}
}
