/*
 * Runs the linked confirmation popup's confirmScript, then destroys that popup's object.
 */
using UnityEngine;

public class ButtonConfirm : ButtonNGUI
{
	PopupConfirmation popup;

	public void SetContents(PopupConfirmation pop)
	{
		popup = pop;
	}

	public override void OnClick()
	{
		base.OnClick();
		popup.confirmScript();
		Destroy(popup.gameObject);

	}
}
