using UnityEngine;

/// <summary>
/// Quest icon in the player panel header: opens the quest popup and refreshes the header when it
/// closes.
/// </summary>
public class ButtonCharQuest : ButtonNGUI
{
	[HideInInspector]
	public PanelPlayer panel;

	public override void OnClick()
	{
		base.OnClick();
		Game.QuestM.ShowQuestPopup(CallBack);
	}

	private void CallBack()
	{
		panel.UpdateHeader();
	}
}
