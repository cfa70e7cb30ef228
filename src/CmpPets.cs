/*
 * Pets tab of the player panel. Awake finds its widgets, eight pet icons and five charm slots.
 * Init and every selection change funnel into UpdateInformation, which stores one pet as selected
 * and redraws its details, XP bar, upgrade area, icons and charm slots. The equip, upgrade, select
 * and orb buttons hold a reference back to this tab and call it after acting, so their changes
 * show at once.
 */
using UnityEngine;


public class CmpPets : CmpActiveTab 
{
	/// <summary>
	/// Also used as an index into cmpPetIcons; the code treats slot i as pet id i.
	/// </summary>
	int selectedID;
	PetDef selectedPet;

	UIWidget containerCharms;
	UIWidget containerUpgrade;
	UIWidget containerPetInfo;
	UIWidget containerOrbs;
	UIWidget containerPetSelect;
	UIWidget containerFind;

	UILabel labelName;
	UILabel labelDesc;
	UILabel labelXP;
	UILabel labelUpgradeDesc;
	UILabel labelUpgradeCost;
	UILabel labelUpgrade;
	UILabel labelFind;

	/// <summary>
	/// Public so the equip and upgrade buttons can bounce-animate these labels.
	/// </summary>
	[HideInInspector]
	public UILabel labelLevel;
	[HideInInspector]
	public UILabel labelOrbs;

	UISprite spriteIcon;
	UISprite spriteBarFill;
	UISprite spriteFrame;
	UISprite spriteLevelFrame;

	ButtonEquipPet buttonEquipPet;
	ButtonUpgradePet buttonUpgradePet;


	/// <summary>
	/// Sized for the children cmpPetIcon0-7 and cmpPetCharmIcon0-4 looked up in Awake.
	/// </summary>
	CmpPetIcon[] cmpPetIcons = new CmpPetIcon[8];
	CmpPetCharmIcon[] cmpPetCharmIcons = new CmpPetCharmIcon[5];

	void Awake()
	{
		containerCharms = transform.FindChild("containerCharms").GetComponent<UIWidget>();
		containerUpgrade = transform.FindChild("containerUpgrade").GetComponent<UIWidget>();
		containerPetInfo = transform.FindChild("containerPetInfo").GetComponent<UIWidget>();
		containerOrbs = transform.FindChild("containerOrbs").GetComponent<UIWidget>();
		containerPetSelect = transform.FindChild("containerPetSelect").GetComponent<UIWidget>();
		containerFind = transform.FindChild("containerFind").GetComponent<UIWidget>();

		labelName = containerPetInfo.transform.FindChild("labelName").GetComponent<UILabel>();
		labelDesc = containerPetInfo.transform.FindChild("labelDesc").GetComponent<UILabel>();
		labelLevel = containerPetInfo.transform.FindChild("labelLevel").GetComponent<UILabel>();	
		labelXP = containerPetInfo.transform.FindChild("spriteBarFill").transform.FindChild("labelXP").GetComponent<UILabel>();
		labelUpgradeDesc = containerUpgrade.transform.FindChild("labelUpgrade").GetComponent<UILabel>();
		labelUpgradeCost = containerUpgrade.transform.FindChild("buttonUpgrade").FindChild("labelOkay").GetComponent<UILabel>();
		labelOrbs = containerOrbs.transform.FindChild("labelOrbs").GetComponent<UILabel>();
		labelUpgrade = transform.FindChild("labelUpgrade").GetComponent<UILabel>();
		labelFind = containerFind.transform.FindChild("labelFind").GetComponent<UILabel>();

		spriteIcon = containerPetInfo.transform.FindChild("spritePetIcon").GetComponent<UISprite>();
		spriteBarFill = containerPetInfo.transform.FindChild("spriteBarFill").GetComponent<UISprite>();
		spriteFrame = containerPetInfo.transform.FindChild("spritePetFrame").GetComponent<UISprite>();
		spriteLevelFrame = labelLevel.transform.FindChild("spriteFrame").GetComponent<UISprite>();

		for(int i = 0; i < cmpPetIcons.Length; i++)
		{
			cmpPetIcons[i] = containerPetSelect.transform.FindChild("cmpPetIcon" + i.ToString()).GetComponent<CmpPetIcon>();
		}

		for(int i = 0; i < cmpPetCharmIcons.Length; i++)
		{
			cmpPetCharmIcons[i] = containerCharms.transform.FindChild("cmpPetCharmIcon" + i.ToString()).GetComponent<CmpPetCharmIcon>();
		}

		buttonEquipPet = transform.FindChild("buttonEquip").GetComponent<ButtonEquipPet>();
		buttonUpgradePet = containerUpgrade.transform.FindChild("buttonUpgrade").GetComponent<ButtonUpgradePet>();
	}

	void Start()
	{
		// Start fills the icons once and links the equip and orb buttons; Init repeats the icon
		// fill each time the tab opens.
		for(int i = 0; i < cmpPetIcons.Length; i++)
		{
			cmpPetIcons[i].SetContent(this, i);
		}
		buttonEquipPet.SetContents(this, selectedID);
		containerOrbs.transform.FindChild("buttonOrbs").GetComponent<ButtonGetOrbs>().SetContents(this);

		if(Game.KeyItemM.GetKeyItemStatus(1) > (int)E.ItemStatus.Locked)
		{
			Game.CheckTip((int)E.Tips.RelicTip1);
		}
	}

	public override void Init()
	{
		base.Init();
		for(int i = 0; i < cmpPetIcons.Length; i++)
		{
			cmpPetIcons[i].SetContent(this, i);
		}
		// With nothing equipped, pet id 0 is selected.
		selectedID = Game.PetM.GetEquippedPetDef() == null ? 0 : Game.PetM.GetEquippedPetDef().id;

		UpdateInformation(Game.PetM.GetPetByID(selectedID));
	}

	public void UpdateSelected(int id)
	{
		selectedID = id;
		UpdateInformation(Game.PetM.GetPetByID(selectedID));
		SetSelectedAndEquipped();
	}

	public void UpdateInfoSelected()
	{
		// Reads petData directly by selectedID rather than through the pet manager.
		UpdateInformation(Game.Data.pets.petData[selectedID]);
	}

	public void UpdateInformation(PetDef pet)
	{
		// Set first because the charm slots filled below read it through GetSelectedPet.
		selectedPet = pet;
		labelName.text = pet.name;
		// A locked pet with a special unlock shows that unlock's description instead of its own,
		// in red.
		labelDesc.text = !pet.GetIsUnlocked() && pet.specialUnlockID != (int)E.SpecialUnlocks.None ? Game.Data.specialUnlocks.data[pet.specialUnlockID].unlockDesc : pet.desc; 
		labelDesc.color = pet.GetIsUnlocked() ? (new Color(1f, 1f, 1f)) : (new Color(1f, 0f, 0f));
		labelLevel.text = pet.GetLevel().ToString();
		labelLevel.gameObject.SetActive(pet.GetLevel() > 0);
		// GetXP gives current and needed XP as elements 0 and 1; for example, 30/120 fills the bar
		// to 0.25.
		labelXP.text = pet.GetXP()[0].ToString() + "/" + pet.GetXP()[1].ToString();
		spriteIcon.spriteName = "petIcon_" + pet.id.ToString();

		spriteLevelFrame.spriteName = pet.GetIsMaxLevel() ? "frame_petLevel_purple" : "frame_petLevel";
		spriteFrame.spriteName = pet.GetIsMaxLevel() ? "frame_pet_purple" : "frame_pet";

		buttonEquipPet.SetContents(this, selectedID);

		SetSelectedAndEquipped();

		spriteBarFill.fillAmount = (float)pet.GetXP()[0] / (float)pet.GetXP()[1];
		// The bar shows only while an owned, non-max pet still needs XP.
		spriteBarFill.gameObject.SetActive(pet.GetLevel() > 0 && !pet.GetIsMaxLevel() && Game.PetM.GetXPNeeded(selectedPet.id) > 0);

		// Upgrading opens once no XP is needed; the orb-cost area then replaces the XP text and
		// bar.
		bool canUpgrade = pet.GetLevel() > 0 && !pet.GetIsMaxLevel() && Game.PetM.GetXPNeeded(pet.id) <= 0;
		containerUpgrade.gameObject.SetActive(canUpgrade);
		labelUpgrade.gameObject.SetActive(pet.GetLevel() > 0 && !canUpgrade);
		labelUpgrade.text = pet.GetIsMaxLevel() ? pet.name + " is at max level" : "requires [4CFF4C]" + Game.PetM.GetXPNeeded(pet.id).ToString() + "[-] xp to level up";
		// The max-level text sits higher, at -339 instead of -397.
		float newY = pet.GetIsMaxLevel() ? -339f : -397f; 
		labelUpgrade.transform.localPosition = new Vector3(0f, newY, 0f);
		labelUpgrade.color = pet.GetIsMaxLevel() ? GameDetails.GetColor(E.Colors.CautionYellow) : Color.white;
		if(canUpgrade)
		{
			// upgradeText and upgradeCost share the level-minus-one index.
			labelUpgradeDesc.text = pet.upgradeText[pet.GetLevel() - 1];
			labelUpgradeCost.text = pet.upgradeCost[pet.GetLevel() - 1].ToString();
			buttonUpgradePet.SetContents(this, pet.id);
		}
		labelXP.gameObject.SetActive(!canUpgrade && pet.GetLevel() > 0 && !pet.GetIsMaxLevel());
		labelOrbs.text = Game.PlayerM.CurPlayer.PetInfo.PetOrbs.ToString();

		cmpPetIcons[selectedID].SetColor();
		for(int i = 0; i < cmpPetCharmIcons.Length; i++)
		{
			// charmIds needs at least five entries, one per slot.
			cmpPetCharmIcons[i].SetContent(this, pet.charmIds[i]);
		}

		// At max level, the upgrade label is hidden as well, because the find area below shows the
		// max-level text instead.
		if(pet.GetIsMaxLevel())
		{
			containerUpgrade.gameObject.SetActive(false);
			labelUpgrade.gameObject.SetActive(false);

		}

		labelFind.text = pet.GetIsMaxLevel() ? pet.name + " is at max level" : "You don't own this pet yet";
		labelFind.color = pet.GetIsMaxLevel() ? GameDetails.GetColor(E.Colors.CautionYellow) : Color.white;

		containerFind.gameObject.SetActive(pet.GetLevel() == 0 || pet.GetIsMaxLevel());

		// Refreshes the player panel header and its legendary mark.
		panelPlayer.UpdateHeader();
	}

	void SetSelectedAndEquipped()
	{
		for(int i = 0; i < cmpPetIcons.Length; i++)
		{
			cmpPetIcons[i].SetSelected(i == selectedID);
			// The equipped mark shows only for an owned equipped pet, as in the equip button's
			// Unequip case.
			cmpPetIcons[i].SetEquipped(Game.PetM.GetEquippedPetDef() != null && i == Game.PetM.GetEquippedPetDef().id && Game.PetM.GetEquippedPetDef().GetLevel() > 0);
			cmpPetIcons[i].SetColor();
		}
	}

	public PetDef GetSelectedPet()
	{
		return selectedPet;
	}
}
