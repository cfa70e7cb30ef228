/*
 * One charm slot in the pets tab. It loads the charm for an id, names its sprite from that id,
 * links its select button, and shades the icon by charm status and the selected pet's level.
 * SetColor reads the tab's selected pet, so the tab must have set one before SetContent runs.
 */
using UnityEngine;

public class CmpPetCharmIcon : MonoBehaviour
{

	UISprite spriteIcon;
	UISprite spriteSelect;
	UISprite spriteLock;

	PetCharmDef petCharmDef;

	CmpPets CmpPets;

	void Awake()
	{
		spriteIcon = transform.FindChild("spriteIcon").GetComponent<UISprite>();
		spriteSelect = transform.FindChild("spriteSelect").GetComponent<UISprite>();
		spriteLock = transform.FindChild("spriteLock").GetComponent<UISprite>();
	}
	
	public void SetContent(CmpPets cmp, int id)
	{
		CmpPets = cmp;
		if(id != (int)E.PetCharmID.None)
		{
			petCharmDef = Game.PetM.GetPetCharmByID(id);
		}
		else
		{
			petCharmDef = null;
		}
		spriteIcon.spriteName = "petCharmIcon_" + id.ToString();
		spriteIcon.GetComponent<ButtonSelectCharm>().SetContent(CmpPets, id, this);
		SetColor();
	}
	
	public void SetColor()
	{
		// Locked charms are tinted darkest (0.2), Complete ones mid grey (0.5), and all others
		// white.
		if(petCharmDef != null && petCharmDef.id != (int)E.PetCharmID.None)
		{
			spriteIcon.color = Color.white;
			if(petCharmDef.GetStatus() == (int)E.ItemStatus.Locked)
			{
				spriteIcon.color = new Color(0.2f, 0.2f, 0.2f);
			}
			if(petCharmDef.GetStatus() == (int)E.ItemStatus.Complete)
			{
				spriteIcon.color = new Color(0.5f, 0.5f, 0.5f);
			}
		}
		else
		{
			spriteIcon.color = Color.white;
		}
	
		// Highlights a still-Locked charm that an owned selected pet has reached the level for;
		// with reqLevel 3, pet level 3 shows it and level 2 does not.
		spriteSelect.gameObject.SetActive(petCharmDef != null && petCharmDef.GetStatus() == (int)E.ItemStatus.Locked && CmpPets.GetSelectedPet().GetLevel() >= petCharmDef.reqLevel && CmpPets.GetSelectedPet().GetLevel() > 0);
		spriteSelect.GetComponent<TweenAlpha>().ResetToBeginning();
		// The lock mark shows while the selected pet's level is below reqLevel.
		spriteLock.gameObject.SetActive(petCharmDef != null && CmpPets.GetSelectedPet().GetLevel() < petCharmDef.reqLevel);
	}
}
