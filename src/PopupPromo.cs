using UnityEngine;

public class PopupPromo : MonoBehaviour {

	UILabel labelTime;
	UILabel labelDesc;
	UILabel labelName;
	UISprite spriteBanner;

	void Awake() {
		Transform containerBG = this.transform.FindChild("containerBG");
		this.labelTime = Utils.GetChildLabel(containerBG, "labelTime");
		this.labelDesc = Utils.GetChildLabel(containerBG, "labelDesc");
		this.labelName = Utils.GetChildLabel(containerBG, "labelName");
		this.spriteBanner = Utils.GetChildSprite(containerBG, "spriteBanner");
	}

	void Update() {
		string tTime = "Time Left: ";
		GamePromo promo = Game.Server.Settings.CurrentPromo;
		if (promo.Active) {
			// TimeRemaining is read as seconds counted from app start, so subtracting
			// realtimeSinceStartup gives what is left now; realtime keeps counting while timeScale
			// is zero.
			System.TimeSpan tTimeSpan = System.TimeSpan.FromSeconds((float)promo.TimeRemaining.TotalSeconds - Time.realtimeSinceStartup);
			if (tTimeSpan.TotalSeconds > 0) {
				// Hours are rounded down from the total rather than taken from the Hours field, so
				// spans over a day still show in one field, e.g. 26:05:10.
				tTime += string.Format("[FF0B15]{0:D2}:{1:D2}:{2:D2}[-]",Mathf.FloorToInt((float)tTimeSpan.TotalHours),tTimeSpan.Minutes,tTimeSpan.Seconds);
			} else {
				// Once the span is zero or below, the countdown stays pinned at 00:00:00 instead
				// of showing a negative time.
				tTime += "[FF0B15]00:00:00[-]";
			}
		} else {
			tTime += "-";
		}

		this.labelTime.text = tTime;
	}

	public void SetContent(GamePromo promo) {
		this.labelName.text = promo.Name;
		this.labelDesc.text = promo.Desc;
		this.spriteBanner.spriteName = promo.Icon;
	}

}
