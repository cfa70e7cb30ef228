/*
 * Tab button for the gear shop popup. Clicking an unselected tab asks the popup to run its
 * SwitchTabs coroutine with this tabIndex, and SetState swaps the sprites to their "_active"
 * variants and records isSelected. The first click on the epic shop tab also shows tip 6 and
 * updates an achievement before switching.
 */
using UnityEngine;

public class ButtonSelectTab : ButtonNGUI {
	[HideInInspector] public PopupShopGear popup;
	[HideInInspector] public bool isSelected;

	public bool isEpicShopTab;

	private UISprite spriteButton;
	private UISprite spriteIcon;
	private UISprite spriteHighlight;
	private UISprite spriteLock;

	public int tabIndex;

	private string origSpriteName;
	private string origSpriteHighlightName;

	/// <summary>
	/// The original names are cached so SetState can add or drop the "_active" suffix without it
	/// stacking on repeated calls.
	/// </summary>
	public override void Awake() {
		base.Awake();
		spriteButton = GetComponent<UISprite>();
		spriteIcon = transform.FindChild("spriteTabIcon").GetComponent<UISprite>();
		spriteHighlight = transform.FindChild("spriteHighlight").GetComponent<UISprite>();
		origSpriteName = spriteIcon.spriteName;
		origSpriteHighlightName = spriteHighlight.spriteName;
	}

	private void Start() {
		if(spriteLock) {
			spriteLock.gameObject.SetActive(!AchievementComplete());
		}
	}

	public override void OnClick() {
		// Clicks on the tab that is already selected do nothing, so the same tab is not reloaded.
		if(!isSelected) {
			base.OnClick();
			// Show the tip the first time the epic shop tab is opened
			if(isEpicShopTab && Game.PlayerM.CurPlayer.tipsSeen[6] == 0) {
				// The flag is set before the popup is shown, so the tip appears only once.
				Game.PlayerM.CurPlayer.tipsSeen[6] = 1;
				TipDef d = Game.Data.tips.tipData[6];
				Game.PopupM.SetActivePopup(E.PopupList.Info ,true)
					.GetComponent<PopupInfo>().SetValues(d.title, d.desc, d.iconName);

				// Check achievement
				Game.AchievementM.UpdateProgress(19, 1, -1, 
				                                 Game.AchievementM.GetAchievementDefByID(32), false);

				// Load
				popup.StartCoroutine(popup.SwitchTabs(tabIndex));
			}

			// Set state
			else {
				popup.StartCoroutine(popup.SwitchTabs(tabIndex));
			}
		}
	}

	public void SetState(bool isOn) {
		spriteIcon.spriteName = isOn ? origSpriteName + "_active" : origSpriteName;
		spriteHighlight.spriteName = isOn ? origSpriteHighlightName + "_active" : origSpriteHighlightName;
		spriteButton.spriteName = isOn ? "frame_tabWhite_active" : "frame_tabWhite";
		isSelected = isOn;

		// Set lock
		if(spriteLock) {
			spriteLock.gameObject.SetActive(!AchievementComplete());
		}
	}

	/// <summary>
	/// True once the epic shop key item status is above zero.
	/// </summary>
	private bool AchievementComplete() {
		return Game.KeyItemM.GetKeyItemStatus((int)E.KeyItems.EpicShop) > 0 ? true : false;
	}
}
