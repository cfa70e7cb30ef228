/*
 * Fills one shop gear panel from a GearDef: its name, level or requirement text, type icon, up to
 * three special attribute rows, three base stat rows and the buy button. Awake caches the child
 * widgets by name, so SetContents only works after Awake has run. SetContents compares the shown
 * gear with the player's equipped gear of the same type. It shows stat differences when they
 * differ and plain values otherwise. For legendary gear (legendaryLevelCount above zero),
 * attribute values scale with the player's level for that item. A locked special unlock, checked
 * near the end, overrides much of what was set before it.
 */
using UnityEngine;

public class CmpShopGearInfo : MonoBehaviour {

	private UILabel   	 labelName;
	/// <summary>
	/// Three stat rows and three special rows, matching the child names containerValue0..2 and
	/// containerSpecial0..2 that Awake looks up.
	/// </summary>
	private UILabel[]    labelStats = new UILabel[3];
	private UILabel[]    labelValues = new UILabel[3];
	private UILabel   labelDesc;
	private UILabel   labelLevel;
	private UILabel   labelNext;
	private UILabel[]    labelSpecials = new UILabel[3];
	
	private UISprite spriteMagicDamage;
	private UISprite spriteIconType;
	private UISprite[] spriteSpecials = new UISprite[3];

	[System.NonSerialized]
	public ButtonBuyGear buttonBuy;

	private PopupShopGear popup;
	
	void Awake(){
		// Each lookup needs the named child to exist under this transform, because GetComponent is
		// called directly on the FindChild result.
		labelName = transform.FindChild("labelName").GetComponent<UILabel>();
		labelDesc = transform.FindChild("labelDesc").GetComponent<UILabel>();
		labelLevel = transform.FindChild("labelLevel").GetComponent<UILabel>();
		labelNext = transform.FindChild("labelNext").GetComponent<UILabel>();
		for(int i=0; i<3;i++){
			labelStats[i] = transform.FindChild("containerValue" + i).FindChild("labelStat").GetComponent<UILabel>();
			labelValues[i] = transform.FindChild("containerValue" + i).FindChild("labelValue").GetComponent<UILabel>();
		}
		for(int i=0; i<3;i++){
			labelSpecials[i] = transform.FindChild("containerSpecial" + i).FindChild("labelSpecial").GetComponent<UILabel>();
			spriteSpecials[i] = transform.FindChild("containerSpecial" + i).FindChild("spriteSpecialIcon").GetComponent<UISprite>();
		}
		// The magic damage icon sits inside the first stat row.
		spriteMagicDamage = transform.FindChild("containerValue0").FindChild("spriteMagicDamage").GetComponent<UISprite>();
		spriteIconType = transform.FindChild("spriteIconType").GetComponent<UISprite>();
		buttonBuy = transform.FindChild("buttonBuy").GetComponent<ButtonBuyGear>();
	}
	
	public void SetContents(GearDef gear, PopupShopGear pop){
		popup = pop;
		// The equipped gear is looked up by the gear type's integer value; it can be null, and
		// later branches check for that.
		GearDef curGear = Game.PlayerM.CurPlayer.curGear[(int)gear.gearType];
		labelName.text = gear.name;
		// Gear priced in epic coins gets a purple name; any other cost type gets yellow.
		labelName.color = gear.costType == (int)E.CurrencyTypes.EpicCoins ? Utils.HexToColor(GameDetails.UIColors[(int)E.UIColors.Purple]) : Utils.HexToColor(GameDetails.UIColors[(int)E.UIColors.Yellow]);
		// Only accessories show a description here, but the special unlock block below can show it
		// for any gear.
		labelDesc.gameObject.SetActive(gear.gearType == E.GearTypes.Accessory);
		labelDesc.text = gear.desc;
		labelDesc.color = Color.white;

		if(gear.legendaryLevelCount > 0)
		{
			labelLevel.gameObject.SetActive(true);
			labelNext.gameObject.SetActive(true);
			if(gear.GetIsOwned()){
				labelLevel.color = Color.white;
				System.Collections.Generic.List<int> levels = Game.PlayerM.CurPlayer.legendaryGearLevels;
				// The list is indexed by gear id, so it needs an entry for every legendary gear
				// id.
				int curLevel = levels[gear.id];
				// The maxed text is chosen when the level equals 10, not by comparing against
				// legendaryLevelCount.
				if(curLevel == 10){
					labelLevel.text = string.Format("Lv. [{0}] 10 [-]", GameDetails.UIColors[(int)E.UIColors.Yellow]);
					labelNext.color = GameDetails.GetColor(E.Colors.CautionYellow);
					labelNext.text = "Item Is Maxed!";
				}
				else{
					// For example, level 3 of 10 shows "Lv. 3/10" with the numbers in yellow.
					labelLevel.text = string.Format("Lv. [{0}] {1} [-]", GameDetails.UIColors[(int)E.UIColors.Yellow], (curLevel + "/" + gear.legendaryLevelCount));
					labelNext.color = Color.white;
					labelNext.text = string.Format("[{0}]Next: [-] {1}", GameDetails.UIColors[(int)E.UIColors.Yellow], gear.nextText);
				}
			}
			else{
				labelLevel.text = string.Format("Lv. [{0}] ??? [-]", GameDetails.UIColors[(int)E.UIColors.Yellow]);
				labelNext.color = GameDetails.GetColor(E.Colors.DamageRed);
				labelNext.text = "Found in Daily Dungeon";
			}
		}
		else{
			labelNext.gameObject.SetActive(false);
			// For non-legendary gear, the requirement is shown only while the gear is locked, and
			// a legend requirement above zero takes precedence over the plain level.
			labelLevel.text = gear.reqLegendLevel > 0 ? "Req. Legend " + gear.reqLegendLevel : "Req Lv. " + gear.reqLevel;
			labelLevel.gameObject.SetActive(!gear.GetIsUnlocked());
			labelLevel.color = gear.GetIsUnlocked() ? Color.white : GameDetails.GetColor(E.Colors.DamageRed);
		}

		// The magic icon shows for magic damage gear only once the player's level reaches
		// reqLevel.
		spriteMagicDamage.gameObject.SetActive(gear.damageType == (int)E.DamageType.Magic && gear.reqLevel <= Game.PlayerM.CurPlayer.level);
		string spriteIconName = "icon_smallSword";
		if(gear.gearType == E.GearTypes.Armor)
			spriteIconName = "icon_smallArmor";
		if(gear.gearType == E.GearTypes.Accessory)
			spriteIconName = "icon_smallAccessory";

		spriteIconType.spriteName = spriteIconName;

		// All three rows are hidden first, so rows past this gear's specialAttribs length stay
		// hidden.
		for(int j=0; j<3;j++){
			UILabel labelSpecial = labelSpecials[j];
			if(labelSpecial)
				labelSpecial.gameObject.SetActive(false);
			UISprite spriteSpecial = spriteSpecials[j];
			if(spriteSpecial)
				spriteSpecial.gameObject.SetActive(false);
		}
		for(int i=0; i < gear.specialAttribs.Length; i++){

			if(gear.legendaryLevelCount > 0)
			{
				bool lockGear = false;
				// For legendary gear, the first two specials unlock when the item is owned, and
				// later ones only at level 10.
				if(i > 1){
					PlayerDef player = Game.PlayerM.CurPlayer;
					int curLevel = player.legendaryGearLevels[gear.id];
					if(curLevel != 10)
						lockGear = true;
				}
				else
					lockGear = !gear.GetIsOwned();


				if(lockGear)
				{
					labelSpecials[i].gameObject.SetActive(true);
					spriteSpecials[i].gameObject.SetActive(true);
					labelSpecials[i].text = "???";
					// Skipping ahead bypasses the visibility step at the bottom, so the row stays
					// shown as "???".
					continue;
				}
			}

			
			bool showSpecial = gear.specialAttribs[i] != E.Attribs.None;
			if(showSpecial){
				// This branch is taken when the slot is empty, holds different gear, or holds an
				// accessory.
				if(curGear == null || (curGear != null && curGear.id != gear.id || curGear.gearType == E.GearTypes.Accessory)){
					if(Game.GearM.IsGearEquipped(Game.GearM.GetGearByID(gear.id))){
						labelSpecials[i].color = Color.white;
						string sign;
						// The plus sign is left off only for lower-is-better attributes that have
						// no display clamp.
						if(Game.Data.attributes.attributeData[(int)gear.specialAttribs[i]].displayClamp == null && 
							Game.Data.attributes.attributeData[(int)gear.specialAttribs[i]].isLowerBetter)
							sign = "";
						else
							sign = "+";
						float attribVal = Game.UI.GetAttribDisplayValue(gear.specialAttribs[i], gear.attribsD[gear.specialAttribs[i]]);

						// determine Legend attribute value
						if(gear.legendaryLevelCount > 0)
						{
							int curLevel = Game.PlayerM.GetLegendaryGearLevel(gear.id);
							// The display value counts as the level-10 amount, so it scales
							// linearly: a value of 20 at level 3 becomes 20 / 10 * 3 = 6.
							attribVal = (attribVal / 10) * curLevel;
						}

						labelSpecials[i].text = GameDetails.GetAttribText(gear.specialAttribs[i]) + " " + sign + attribVal;
					}
					else if(gear.legendaryLevelCount > 0){	// the attribute is not equipped but may already been unlocked
						float attribVal = Game.UI.GetAttribDisplayValue(gear.specialAttribs[i], gear.attribsD[gear.specialAttribs[i]]);
						int curLevel = Game.PlayerM.GetLegendaryGearLevel(gear.id);
						attribVal = (attribVal / 10) * curLevel;
						labelSpecials[i].text = GameDetails.GetAttribText(gear.specialAttribs[i]) + " +" + attribVal;
					}
					else{
						// This is the difference against the equipped gear. The first color tag
						// marks an improvement, which is a drop for lower-is-better attributes
						// without a clamp and a rise otherwise.
						float statDiff = Game.PlayerM.GetAttribDiff(gear.specialAttribs[i], gear, true);
						string sign;
						if(Game.Data.attributes.attributeData[(int)gear.specialAttribs[i]].isLowerBetter && 
							Game.Data.attributes.attributeData[(int)gear.specialAttribs[i]].displayClamp == null)
							sign = statDiff < 0 ? "[4CFF4C]" : "[FF5454]+";
						else
							sign = statDiff > 0 ? "[4CFF4C]+" : "[FF5454]";
							sign = statDiff == 0 ? "-" : sign;
						labelSpecials[i].text = GameDetails.GetAttribText(gear.specialAttribs[i]);
						// A zero difference appends "-" directly after the attribute name, with no
						// space.
						labelSpecials[i].text += statDiff == 0 ? "-" : " " + sign + statDiff;
					}
				}
				else{
					float attribVal = Game.UI.GetAttribDisplayValue(gear.specialAttribs[i], gear.attribsD[gear.specialAttribs[i]]);

					// determine Legend attribute value
					if(gear.legendaryLevelCount > 0)
					{
						int curLevel = Game.PlayerM.GetLegendaryGearLevel(gear.id);
						attribVal = (attribVal / 10) * curLevel;
					}

					string sign = attribVal > 0 ? "+" : "";
					// Only this branch rounds the value to an integer.
					labelSpecials[i].text = GameDetails.GetAttribText(gear.specialAttribs[i]) + " " + sign + Mathf.RoundToInt(attribVal);
				}
			}

			// Mystery attributes always read "???", whatever text was built above.
			if(gear.specialAttribs[i] == E.Attribs.Mystery)
				labelSpecials[i].text = "???";

			// A row is visible only when its attribute is not None.
			labelSpecials[i].gameObject.SetActive(showSpecial);
			spriteSpecials[i].gameObject.SetActive(showSpecial);
		}
		// Rows are picked by the gear type's integer value. Accessories never index these tables,
		// because of the guard below.
		string[,] stats = new string[,]{{"DAM", "ATK", "RNG"}, {"DAM", "ATK", "RNG"}, {"DEF", "HP", "SPD"},{"","",""}};
		E.Attribs[,] attribs = new E.Attribs[,] {
			{E.Attribs.Damage,E.Attribs.AtkRate, E.Attribs.Range}, 
			{E.Attribs.Damage,E.Attribs.AtkRate, E.Attribs.Range}, 
			{E.Attribs.Defense,E.Attribs.MaxHP, E.Attribs.MoveSpeedMax},
		};

		for(int i=0; i < 3; i++){
			labelStats[i].gameObject.SetActive(gear.gearType != E.GearTypes.Accessory);
			labelValues[i].gameObject.SetActive(gear.gearType != E.GearTypes.Accessory);
			if(gear.gearType != E.GearTypes.Accessory){
				labelStats[i].text = stats[(int)gear.gearType, i];
				float statDiff = Game.PlayerM.GetAttribDiff(attribs[(int)gear.gearType, i], gear, true);

				// When different gear is equipped, the signed difference is shown: for example,
				// -2.5 shows as "-2.5" in red, a gain shows in green, and zero shows as a white "
				// -".
				if(curGear != null && curGear.id != gear.id){
					labelValues[i].color = statDiff < 0 ? GameDetails.GetColor(E.Colors.DamageRed) : GameDetails.GetColor(E.Colors.HealGreen);
					labelValues[i].color = statDiff == 0 ? Color.white : labelValues[i].color;
					labelValues[i].text = statDiff < 0 ? "-" + Mathf.Abs(statDiff) : "+" + Mathf.Abs(statDiff);
					labelValues[i].text = statDiff == 0 ? " -" : labelValues[i].text;
				}
				else{
					// When the same gear or nothing is equipped, the absolute value is shown, in
					// green only when the slot is empty.
					labelValues[i].color = curGear == null ? GameDetails.GetColor(E.Colors.HealGreen) : Color.white;
					labelValues[i].text = " " + Mathf.Abs(Game.UI.GetAttribDisplayValue(attribs[(int)gear.gearType, i], gear.attribsD[attribs[(int)gear.gearType, i]], false, gear));
				}
			}
		}

		// Unowned legendary gear hides the button without calling its SetContents.
		if(gear.legendaryLevelCount > 0 && !gear.GetIsOwned())
			buttonBuy.gameObject.SetActive(false);
		else{
			buttonBuy.SetContents(gear, popup);
			buttonBuy.gameObject.SetActive(gear.GetIsUnlocked());
		}

		// This runs after the earlier steps so that a locked special unlock overrides the button,
		// the magic icon, the description and the stat rows.
		if(gear.specialUnlockID != -1 && Game.PlayerM.GetSpecialLocked(gear.specialUnlockID)){
			buttonBuy.gameObject.SetActive(false);
			spriteMagicDamage.gameObject.SetActive(false);
			labelDesc.gameObject.SetActive(true);
			labelDesc.text = Game.Data.specialUnlocks.data[gear.specialUnlockID].unlockDesc;
			labelDesc.color = GameDetails.GetColor(E.Colors.DamageRed);
			for(int i2=0; i2 < gear.specialAttribs.Length; i2++){
				// Only the text changes; each row keeps the visibility set in the loop above.
				labelSpecials[i2].text = "???";
			}
			for(int i2=0; i2 < 3; i2++){
				labelStats[i2].gameObject.SetActive(false);
				labelValues[i2].gameObject.SetActive(false);
			}
		}
		// An equipped weapon hides the buy button last, overriding any earlier visibility.
		if(Game.GearM.IsGearEquipped(gear) && gear.gearType == E.GearTypes.Weapon){
			buttonBuy.gameObject.SetActive(false);
		}
		}


		
	}
