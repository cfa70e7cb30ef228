/*
 * Closes a confirmation popup, running its optional noScript first; with no popup set, it removes
 * the active popup through the popup manager.
 */
using UnityEngine;

public class ButtonClose : ButtonNGUI
{
	PopupConfirmation popup;

	public void SetContents(PopupConfirmation pop)
	{
		popup = pop;
	}

	public override void OnClick()
	{
		base.OnClick();
		if(popup != null && popup.noScript != null) 
		{
			popup.noScript();
		}
		if(popup != null)
		{
			Destroy(popup.gameObject);
		}
		else
		{
			Game.PopupM.RemoveActivePopup();
		}
	}
}
