/*
 * Charm purchase button. It shows the cost of the charm passed to SetContent. On click it spends
 * gold and marks that charm Bought, or shows the not-enough-gold popup. The player header is
 * refreshed either way.
 */
using UnityEngine;

public class ButtonBuyCharm : ButtonNGUI
{

	UILabel labelCost;

	PetCharmDef petCharmDef;

	public override void Awake()
	{
		base.Awake();
		labelCost = transform.FindChild("labelCost").GetComponent<UILabel>();
	}
	
	public override void OnClick()
	{
		base.OnClick();

		// If SetContent was never called, petCharmDef is null and the click falls through to the
		// not-enough-gold popup.
		if(petCharmDef != null && Game.PlayerM.CurPlayer.CurrencyGold >= petCharmDef.cost)
		{
			petCharmDef.SetStatus((int)E.ItemStatus.Bought);
			Game.PlayerM.DecreaseCurrency(E.Currency.Gold, petCharmDef.cost);
			ServerManager.ReportMetric(E.MetricType.BoughtCharmGold, petCharmDef.cost);
			Game.SoundM.Play2DSound(E.SoundList.UIPurchase, 1f);
			Game.PopupM.RemoveActivePopup();
		}
		else
		{
			UIManager.ShowNotEnoughGoldPopup();
		}
		Game.UI.UpdatePlayerHeader();
	}

	public void SetContent(PetCharmDef _petCharmDef)
	{
		petCharmDef = _petCharmDef;
		labelCost.text = petCharmDef.cost.ToString();
	}
		
}
