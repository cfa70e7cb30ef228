using UnityEngine;

/// <summary>
/// Gear icon button that shows its gear's details in the shop popup.
/// </summary>
public class ButtonSelectGear : ButtonNGUI {
	private CmpShopGearIcon cmpGear;
	private GearDef thisGear;
	private PopupShopGear parentPopup;

	public override void Awake() {
		// Does not call the base Awake, and expects the parent object to hold the icon component.
		cmpGear = transform.parent.GetComponent<CmpShopGearIcon>();
	}
	
	private void Start() {
		hasOver = false;
	}

	public override void OnClick() {
		base.OnClick();
		
		// Tell popup to update
		parentPopup.UpdateGearInformation(thisGear);
		// SetGear must run before a click, or the parent popup reference is null.
		parentPopup.SetSelectedIcon(cmpGear.id);
	}

	// Sets the gear def and the parent popup reference
	public void SetGear(GearDef gear, PopupShopGear popup) {
		thisGear = gear;
		parentPopup = popup;
	}
}
