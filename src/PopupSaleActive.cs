/*
 * Announces a running sale: Init sets the bonus percentage in the title once, and Update rewrites
 * the time left every frame.
 */
using UnityEngine;

public class PopupSaleActive : NGUIPopup {
	UILabel labelTitle;
	UILabel labelDesc;


	public override void Awake() {
		base.Awake();
		this.labelTitle = this.transform.FindChild("containerBG").transform.FindChild("labelTitle").GetComponent<UILabel>();
		this.labelDesc = this.transform.FindChild("containerBG").transform.FindChild("labelDesc").GetComponent<UILabel>();
	}
	
	public void Init(float saleAmount) {
		string tText = "[value]% Bonus Sale on Now!";

		// saleAmount is a fraction, so 0.5 becomes 50% Bonus Sale on Now!
		string t = Mathf.RoundToInt(saleAmount * 100.0f).ToString();
		tText = tText.Replace("[value]", t);
		this.labelTitle.text = tText;
		
	}

	void Update() {
		string tText = "Hurry! Sale ends in:\n[00FF00][value][-]";
		tText = tText.Replace("[value]", Game.StoreItemM.GetSaleTimeLeft());
		this.labelDesc.text = tText;

	}
	
}
