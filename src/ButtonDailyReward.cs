using UnityEngine;

/// <summary>
/// One slot of the daily login track. sprite is the slot's item art and stateIcon the child "state"
/// that shows the checkmark or question mark.
/// </summary>
public class ButtonDailyReward : ButtonNGUI
{
	[System.NonSerialized]
	public UISprite stateIcon;

	/// <summary>
	/// PopupDailyLogin calls this from its own Awake, which may run before this button's Awake.
	/// </summary>
	public void Initialize()
	{
		sprite = GetComponent<UISprite>();
		stateIcon = transform.FindChild("state").GetComponent<UISprite>();
	}
}
