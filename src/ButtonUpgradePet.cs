/*
 * Pet upgrade button. It shows the orb price of the next level. On click it raises an owned,
 * non-max pet through the pet manager when the player has enough orbs, then has the pets tab
 * redraw.
 */
using UnityEngine;

public class ButtonUpgradePet : ButtonNGUI
{
	UILabel labelCost;

	CmpPets cmpPets;
	PetDef petDef;

	public override void Awake()
	{
		base.Awake();
		labelCost = transform.FindChild("labelOkay").GetComponent<UILabel>();
	}

	public void SetContents(CmpPets cmp, int id)
	{
		cmpPets = cmp;
		petDef = Game.PetM.GetPetByID(id);
		if(petDef.GetLevel() > 0)
		{
			// upgradeCost is indexed by level minus one; a level 2 pet shows upgradeCost[1].
			// Unowned pets keep the previous text.
			labelCost.text = petDef.upgradeCost[petDef.GetLevel() - 1].ToString();
		}
	}

	public override void OnClick()
	{
		base.OnClick();

		if(petDef != null)
		{
			if(petDef.GetLevel() > 0 && !petDef.GetIsMaxLevel())
			{
				int cost = petDef.upgradeCost[petDef.GetLevel() - 1];
				if (Game.PlayerM.CurPlayer.PetInfo.PetOrbs >= cost)
				{
					// The metric is reported before the level changes.
					ServerManager.ReportMetric(E.MetricType.BoughtPetGold, cost);
					BuyPet();
				}
				else
				{
					UIManager.ShowNotEnoughPetOrbPopup();
				}
			}
			// The tab redraws even when nothing was bought.
			cmpPets.UpdateInformation(petDef);
		}
	}
	
	void BuyPet()
	{
		Game.UI.StartCoroutine(DQUtils.ScaleBounce(cmpPets.labelLevel.transform, 0.15f, 0.07f, 0.07f));
		Game.UI.StartCoroutine(DQUtils.ScaleBounce(cmpPets.labelOrbs.transform, 0.15f, 0.07f, 0.07f));
		Game.PetM.AddPetLevel(petDef.id, true);
		cmpPets.UpdateInformation(petDef);
		Game.SoundM.Play2DSound(E.SoundList.UIAchievementComplete, 1f);
	}
}
