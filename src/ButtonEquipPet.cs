/*
 * Pet action button that equips, unequips or buys the pet selected in the pets tab. SetContents
 * reads the pet's level and equip state to choose the label, color and cost text, and hides the
 * button while the pet is locked. OnClick repeats the same checks to act, then asks CmpPets to
 * redraw.
 */
using UnityEngine;

public class ButtonEquipPet : ButtonNGUI
{

	UILabel labelEquip;
	UILabel labelCost;
	UISprite spriteFlasher;


	CmpPets cmpPets;
	PetDef petDef;

	public override void Awake()
	{
		base.Awake();
		labelEquip = transform.FindChild("labelEquip").GetComponent<UILabel>();
		labelCost = transform.FindChild("labelCost").GetComponent<UILabel>();
		spriteFlasher = transform.FindChild("spriteFlash").GetComponent<UISprite>();
	}

	public void SetContents(CmpPets cmp, int id)
	{
		cmpPets = cmp;
		petDef = Game.PetM.GetPetByID(id);

		labelEquip.gameObject.SetActive(true);
		labelCost.gameObject.SetActive(false);
		// Yellow is the starting look; the checks below override it for owned pets.
		SetButtonColor(GameDetails.UIColors[(int)GameDetails.ButtonColor.Yellow]);

		spriteFlasher.gameObject.SetActive(true);
		
		// Unequip appears only for an owned pet that is the equipped one; an equipped pet at level
		// 0 keeps the cost view below.
		if(Game.PetM.GetEquippedPetDef() != null && Game.PetM.GetEquippedPetDef().id == petDef.id && petDef.GetLevel() > 0)
		{
			labelEquip.text = "Unequip";
			SetButtonColor(GameDetails.UIColors[(int)GameDetails.ButtonColor.Red]);
			spriteFlasher.gameObject.SetActive(false);
		}
		if(petDef.GetLevel() > 0)
		{
			// && binds tighter than ||, so with nothing equipped any owned pet gets Equip, even
			// the None id.
			if (Game.PetM.GetEquippedPetDef() == null || Game.PetM.GetEquippedPetDef().id != petDef.id && petDef.id != (int)E.Pets.None)
			{
				labelEquip.text = "Equip";
				SetButtonColor(GameDetails.UIColors[(int)GameDetails.ButtonColor.Green]);
			}

		}

		if(petDef.GetLevel() == 0)
		{
			labelEquip.gameObject.SetActive(false);
			labelCost.gameObject.SetActive(true);
			labelCost.text = petDef.cost.ToString();
		}
		// Copies the button's final color so the flash overlay matches it.
		spriteFlasher.color = GetComponent<UISprite>().color;

		// The button is still configured while locked, then hidden.
		gameObject.SetActive(petDef.GetIsUnlocked());
	}

	public override void OnClick()
	{
		base.OnClick();
		bool isUnequip = false;
		
		if(petDef != null)
		{
			// Unequip is checked first and flagged, so the equip branch below cannot re-equip the
			// same pet in the same click.
			if(Game.PetM.GetEquippedPetDef() != null && Game.PetM.GetEquippedPetDef().id == petDef.id)
			{
				Game.PetM.UnequipPet();
				isUnequip = true;
			}
			
			if(petDef.GetLevel() > 0 && !isUnequip)
			{
				if (Game.PetM.GetEquippedPetDef() == null || Game.PetM.GetEquippedPetDef().id != petDef.id && petDef.id != (int)E.Pets.None)
				{
					Game.PetM.EquipPet(petDef.id);
				}
			}

			// Level 0 means unowned; gold is compared with the cost here, and BuyPet hands the
			// purchase to the pet manager.
			if(petDef.GetLevel() == 0)
			{
				if(Game.PlayerM.CurPlayer.CurrencyGold >= petDef.cost)
				{
					BuyPet();
				}
				else
				{
					UIManager.ShowNotEnoughGoldPopup();
				}
			}

			cmpPets.UpdateInformation(petDef);
			Game.SoundM.Play2DSound(E.SoundList.UIEquip, 1f);
		}
	}

	void BuyPet()
	{
		Game.UI.StartCoroutine(DQUtils.ScaleBounce(cmpPets.labelLevel.transform, 0.15f, 0.07f, 0.07f));
		Game.PetM.BuyPet(petDef.id, true);
		cmpPets.UpdateInformation(petDef);
	}
}
