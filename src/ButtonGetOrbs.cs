/*
 * Opens the premium shop on tab 1 when store purchases and products are available, otherwise a
 * connection-error popup. The shop is given a callback that reinitialises the linked pets tab.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class ButtonGetOrbs : ButtonNGUI
{

	CmpPets CmpPets;

	public override void OnClick()
	{
		base.OnClick();
		if (UnityServices.CanPurchase() && UnityServices.HasProducts)
		{
			Game.PopupM.SetActivePopup(E.PopupList.PremiumShop, false, false, InitCall).GetComponent<PopupPremiumShop>().Init(1);
		}
		else
		{
			Game.PopupM.CreateConfirmation(new object[]{"Whoops!", "Cannot connect to the store, please check your connection."}, true);
		}

		// Debug builds also grant 100 orbs directly and refresh the tab.
		if(GameDetails.isDebug)
		{
			Game.PlayerM.CurPlayer.PetInfo.PetOrbs += 100;
			InitCall();
		}
	}

	public void SetContents(CmpPets cmp)
	{
		CmpPets = cmp;
	}

	void InitCall()
	{
		CmpPets.Init();
	}
}
