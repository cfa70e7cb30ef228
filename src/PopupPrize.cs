/*
 * Shows a prize popup for one PrizeDef. SetValue stores the prize and a sound flag, then runs
 * Init. Init clears all item icons, then switches on the prize type: currency types fill the
 * currency icon and hide the item container, while gear, item, key item, spell and pet prizes are
 * looked up by the prize value to fill name, description and one icon slot. Shared labels then
 * take the popup title, type text and quantities, and the pickup sound plays unless it was turned
 * off.
 */
using UnityEngine;

public class PopupPrize : NGUIPopup 
{
	private PrizeDef prizeDef;
    private bool playSound;
	
	private UIWidget containerBG;

    private UIWidget containerCurrency;
    private UIWidget containerItem;
	
	private UILabel labelTitle;
	private UILabel labelName;
	private UILabel labelDesc;
	
	private UILabel labelQuantity;
    private UILabel labelItemQuantity;
    private UILabel labelItemDesc;

	private UISprite spriteIconCurrency;
    /// <summary>
    /// One icon slot per lookup type: 0 gear, 1 item, 2 key item, 3 spell, 4 pet.
    /// </summary>
    private UISprite[] spriteIcons = new UISprite[5];
	
	public override void Awake() {
		base.Awake();
        containerBG = transform.FindChild("containerBG").GetComponent<UIWidget>();

        //containers
        containerCurrency = containerBG.transform.FindChild("containerCurrency").GetComponent<UIWidget>();
        containerItem = containerBG.transform.FindChild("containerItem").GetComponent<UIWidget>();

		//labels
        labelTitle = containerBG.transform.FindChild("labelTitle").GetComponent<UILabel>();
		labelName = containerItem.transform.FindChild("labelName").GetComponent<UILabel>();
		labelDesc = containerBG.transform.FindChild("labelDesc").GetComponent<UILabel>();
		labelQuantity = containerCurrency.transform.FindChild("labelAmount").GetComponent<UILabel>();
        labelItemDesc = containerItem.transform.FindChild("labelDesc").GetComponent<UILabel>();
        labelItemQuantity = containerItem.transform.FindChild("labelItemQuantity").GetComponent<UILabel>();

		//sprites
        spriteIconCurrency = containerCurrency.transform.FindChild("spriteIcon").GetComponent<UISprite>();
        // Children are found by name, spriteIcon0 through spriteIcon4, so the array length has to
        // match the children present.
        for (int i = 0; i < spriteIcons.Length; i++) {
            spriteIcons[i] = containerItem.transform.FindChild("spriteIcon" + i).GetComponent<UISprite>();
        }
	}
	
	/// <summary>
	/// _playSound defaults to true, so the pickup sound plays unless the caller passes false.
	/// </summary>
	public void SetValue(PrizeDef _prizeDef, bool _playSound = true) {
        playSound = _playSound;
		prizeDef = _prizeDef;
		Init();
	}

	private void Init() {
        // Clearing every slot first means only the slot set for this prize shows an icon.
        for (int i = 0; i < spriteIcons.Length; i++) {
            spriteIcons[i].spriteName = "";
        }
        if (prizeDef != null) {
            string _nameText = "";
            string _descText = "";
            string _typeText = "";
            // Currency types change only the currency icon and its size, and hide the item
            // container, while the other listed types hide the currency container. A prize type
            // not listed here leaves both containers as they were and the name and type texts
            // empty.
            switch (prizeDef.prizeType) {
                case PrizeTypes.EpicCoins:
                    spriteIconCurrency.spriteName = "icon_epicCoin";
                    spriteIconCurrency.SetDimensions(18, 28);
                    containerItem.gameObject.SetActive(false);
                    _typeText = "You won some Epic Coins!";
                    break;
                case PrizeTypes.Gold:
                    spriteIconCurrency.spriteName = "icon_coin";
                    spriteIconCurrency.SetDimensions(18, 28);
                    containerItem.gameObject.SetActive(false);
                    _typeText = "You won some Gold!";
                    break;
                case PrizeTypes.PetOrbs:
                    spriteIconCurrency.spriteName = "icon_petorb";
                    spriteIconCurrency.SetDimensions(30, 32);
                    containerItem.gameObject.SetActive(false);
                    _typeText = "You won some Pet Orbs!";
                    break;
                case PrizeTypes.XP:
                    spriteIconCurrency.spriteName = "Bonus_XP_Icon";
                    spriteIconCurrency.SetDimensions(30, 32);
                    containerItem.gameObject.SetActive(false);
                    _typeText = "You won some XP!";
                    break;
                case PrizeTypes.ChallengeTickets:
                    spriteIconCurrency.spriteName = "icon_challengeTickets";
                    spriteIconCurrency.SetDimensions(29, 32);
                    containerItem.gameObject.SetActive(false);
                    _typeText = "You won some Tickets!";
                    break;
                case PrizeTypes.Gear:
                    // For gear, item, key item, spell and pet prizes, prizeValue is cast to int
                    // and used as the ID for both the lookup and the icon name; for example, 12
                    // gives gearIcon_12.
                    GearDef gearDef = Game.GearM.GetGearByID((int)prizeDef.prizeValue);
                    _nameText = gearDef.name;
                    _descText = gearDef.desc;
                    // Gear descriptions are kept only for accessories; other gear shows no
                    // description.
                    _descText = gearDef.gearType == E.GearTypes.Accessory ? _descText : "";
                    _typeText = "You won a piece of Gear!";
                    spriteIcons[0].spriteName = "gearIcon_" + ((int)prizeDef.prizeValue).ToString();
                    containerCurrency.gameObject.SetActive(false);
                    break;
                case PrizeTypes.Item:
                    UseItemDef itemDef = Game.UseItemM.GetItemById((int)prizeDef.prizeValue);
                    _nameText = itemDef.name;
                    // Item descriptions come from GetItemDesc by ID rather than from a field on
                    // the definition.
                    _descText = Game.UseItemM.GetItemDesc(itemDef.id);
                    _typeText = "You won an Item!";
                    spriteIcons[1].spriteName = "itemIcon_" + ((int)prizeDef.prizeValue).ToString();
                    containerCurrency.gameObject.SetActive(false);
                    break;
                case PrizeTypes.KeyItem:
                    KeyItemDef keyItemDef = Game.KeyItemM.GetKeyItemByID((int)prizeDef.prizeValue);
                    _nameText = keyItemDef.name;
                    _descText = keyItemDef.desc;
                    _typeText = "You won a Key Item!";
                    spriteIcons[2].spriteName = "keyItemIcon_" + ((int)prizeDef.prizeValue).ToString();
                    containerCurrency.gameObject.SetActive(false);
                    break;
                case PrizeTypes.Spell:
                    SpellDef spellDef = Game.SpellM.GetSpellById((int)prizeDef.prizeValue);
                    _nameText = spellDef.name;
                    _descText = spellDef.desc;
                    _typeText = "You won a Spell!";
                    spriteIcons[3].spriteName = "spellIcon_" + ((int)prizeDef.prizeValue).ToString();
                    containerCurrency.gameObject.SetActive(false);
                    break;
                case PrizeTypes.SpecialUnlock:
                    // Special unlocks show only the type text, with no name, description or icon.
                    _typeText = "You've unlocked something special...";
                    containerCurrency.gameObject.SetActive(false);
                    break;
                case PrizeTypes.Pet:
                    PetDef petDef = Game.PetM.GetPetByID((int)prizeDef.prizeValue);
                    _nameText = petDef.name;
                    _descText = petDef.desc;
                    _typeText = "You won a Pet!";
                    spriteIcons[4].spriteName = "petIcon_" + ((int)prizeDef.prizeValue).ToString();
                    containerCurrency.gameObject.SetActive(false);
                    break;
            }

            labelTitle.text = prizeDef.popupTitle;
            labelName.text = _nameText;
            // The type text goes to labelDesc, while the item's own description goes to
            // labelItemDesc.
            labelDesc.text = _typeText;

            // A quantity of 1 or less shows nothing and 3 shows "x3"; the label is active only for
            // Item prizes.
            labelItemQuantity.text = prizeDef.quantity <= 1 ? "" : "x" + prizeDef.quantity.ToString();
            labelItemQuantity.gameObject.SetActive(prizeDef.prizeType == PrizeTypes.Item);

            labelItemDesc.text = _descText;
            // For currency prizes, prizeValue is the amount shown here after an "x"; for the other
            // types it is the ID.
            labelQuantity.text = "x" + prizeDef.prizeValue.ToString();

            if(playSound)
                Game.SoundM.Play2DSound(E.SoundList.PlayerPickUpChest);
        }
	}
}
