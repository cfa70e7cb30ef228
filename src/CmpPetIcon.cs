/*
 * One pet slot in the pets tab selector. It hides itself when its pet is missing, disabled, or
 * hidden-until-owned and still unowned. Otherwise it sets the icon, lock mark, tint and select
 * button. The tab toggles the selected and equipped markers.
 */
using UnityEngine;

public class CmpPetIcon : MonoBehaviour
{
	UISprite spriteIcon;
	UISprite spriteSelected;
	UISprite spriteEquipped;
	UISprite spriteLock;

	PetDef petDef;

	CmpPets CmpPets;
	
	public int petID = (int)E.Pets.None;

	ButtonSelectPet buttonSelectPet;

	void Awake()
	{
		spriteIcon = transform.FindChild("spriteIcon").GetComponent<UISprite>();
		spriteSelected = transform.FindChild("spriteSelected").GetComponent<UISprite>();
		spriteEquipped = transform.FindChild("spriteEquipped").GetComponent<UISprite>();
		spriteLock = transform.FindChild("spriteLock").GetComponent<UISprite>();
		buttonSelectPet = GetComponent<ButtonSelectPet>(); 
		SetSelected(false);
	}

	public void SetContent(CmpPets cmp, int id)
	{
		CmpPets = cmp;
		// The lookup uses the petID field; the id argument goes unused. If the lookup fails,
		// petDef keeps any earlier value.
		if(petID != (int)E.Pets.None && Game.PetM.GetPetByID(petID) != null)
		{
			petDef = Game.PetM.GetPetByID(petID);
		}

		if(petDef == null || (petDef.hiddenUntilOwned && petDef.GetLevel() == 0) || !petDef.enabled)
		{
			gameObject.SetActive(false);
			return;
		}
		else
		{
			gameObject.SetActive(true);
		}
	
		spriteIcon.spriteName = "petIcon_" + petID.ToString();
		spriteLock.gameObject.SetActive(!petDef.GetIsUnlocked());
		buttonSelectPet.SetContent(cmp, petID);
		SetColor();
	}

	public void SetSelected(bool on)
	{
		spriteSelected.gameObject.SetActive(on);
	}

	public void SetEquipped(bool on)
	{
		spriteEquipped.gameObject.SetActive(on);
	}

	public void SetColor()
	{
		if(petDef != null)
		{
			// Unowned pets get a 0.8 grey tint, and locked pets are overridden to 0.3 whatever
			// their level.
			spriteIcon.color = petDef.GetLevel() == 0 ? new Color(0.8f, 0.8f, 0.8f) : Color.white;
			spriteIcon.color = petDef.GetIsUnlocked() ? spriteIcon.color : new Color(0.3f, 0.3f, 0.3f);
		}
	}
}
