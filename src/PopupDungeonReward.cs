/*
 * Fills the dungeon reward popup in one of two modes: a plain prize reached partway through the
 * run, or the day's legendary gear, shown either as a teaser of the next level or as the level
 * just earned. Initialize caches every label and sprite by child name and must run before either
 * Show method. Both modes share the progress bar, which shows accumulated distance against the
 * dungeon's target. SetLabelState swaps which widgets are visible, and the gear path then fills
 * level text, special attributes and stat comparisons.
 */
using UnityEngine;
using System;

public class PopupDungeonReward : MonoBehaviour {
	/// <summary>
	/// Sizes both the stat-comparison labels and the special-attribute slots.
	/// </summary>
	const int kNumItemStats = 3;
	/// <summary>
	/// Compared against the gear level passed to SetGearAttribDisplay and GetGearDisplayText. Level
	/// 0 gets first-earn wording, and level 10 gets the maxed wording with all three attributes.
	/// </summary>
	const int kNextMinLevel = 0;
	const int kNextMaxLevel = 10;
	
	UILabel labelItemName;
	UILabel labelItemStatus;
	UILabel labelItemLevel;
	UILabel labelProgress;
	UILabel labelReward;
	UILabel labelHeader;
	UILabel labelAccessoryDesc;
	UILabel[] labelAttributes;
	UILabel[] labelItemStats;
	
	UISprite spriteItem;
	UISprite spriteBar;
	UISprite spriteBorder;
	
	ButtonNGUI buttonOkay;
	
	//--------------
	// Public
	//--------------
	public void Initialize() {
		Transform container = transform.FindChild("container");
		
		labelItemStatus = container.GetComponentInChild<UILabel>("labelItemStatus");
		labelItemName = container.GetComponentInChild<UILabel>("labelItemName");
		buttonOkay = container.GetComponentInChild<ButtonNGUI>("buttonOkay");
		labelHeader = container.FindChild("header").GetComponentInChild<UILabel>("labelHeader");
		
		Transform parentProgressBar = container.FindChild("parentProgressBar");
		spriteBar = parentProgressBar.GetComponentInChild<UISprite>("spriteBar");
		labelProgress = parentProgressBar.GetComponentInChild<UILabel>("labelProgress");
		
		Transform parentItem = container.FindChild("parentItem");
		labelAccessoryDesc = parentItem.GetChildLabel("labelAccessoryDesc");
		spriteItem = parentItem.GetComponentInChild<UISprite>("spriteItem");
		labelItemLevel = parentItem.GetComponentInChild<UILabel>("labelLevel");
		labelReward = parentItem.GetComponentInChild<UILabel>("labelReward");
		spriteBorder = parentItem.GetComponentInChild<UISprite>("spriteBGInnerBorder");
		
		Transform parentStats = parentItem.FindChild("parentStats");
		labelItemStats = new UILabel[kNumItemStats];
		for (int i = 0; i < kNumItemStats; i++) {
			labelItemStats[i] = parentStats.GetComponentInChild<UILabel>("labelStats" + i);
		}
		
		Transform parentAttribs = parentItem.FindChild("parentAttribs");
		labelAttributes = new UILabel[kNumItemStats];
		for (int i = 0; i < kNumItemStats; i++) {
			Transform item = parentAttribs.FindChild("attrib" + i);
			labelAttributes[i] = item.GetComponentInChild<UILabel>("labelAttribute");
		}
	}
	
	public void ShowNonFinalPrize(PrizeDef prize, bool firstPrize) {
		// The accessory description belongs only to the gear view, so it is hidden before
		// switching to reward mode.
		labelAccessoryDesc.SetActive(false);
		Transform container = transform.FindChild("container");
		Transform parentItem = container.FindChild("parentItem");
		ButtonNGUI buttonOkay = container.GetComponentInChild<ButtonNGUI>("buttonOkay");
		GameObject okayGO = buttonOkay.gameObject;
		UILabel lblOkay = okayGO.GetComponentInChild<UILabel>("labelOkay"); 
		lblOkay.text = "OKAY";
		
		SetLabelState(true);
		
		spriteItem.spriteName = GetPrizeSpriteName(prize);
		spriteItem.atlas = GetPrizeSpriteAtlas(prize);
		
		DailyDungeonDef curDungeon = Game.DailyDungeon;
		
		labelItemName.text = "Congratulations!";
		// The next prize is announced at a third of the target distance, rounded, so a 900 m
		// target gives 300 m.
		int prizeDist = Mathf.RoundToInt(0.3333f * curDungeon.targetDistance);
		labelItemStatus.text = "Dash another [00FF00]" + prizeDist + "m[-] to earn the next one!";
		labelReward.text = "You've Received\n[00FF00]" + prize.desc + "![-]";
		
		UpdateDistanceProgress(curDungeon);
	}
	
	public void ShowFinalPrize(DailyDungeonDef dungeon, bool teaser) {
		labelHeader.text = teaser ? "Today's Reward" : "Congratulations";
		SetLabelState(false);
		
		int gearId = dungeon.itemId;
		GearDef gearDef = Game.GearM.GetGearByID(gearId);
		
		labelItemName.text = gearDef.name;
		spriteItem.spriteName = "gearIcon_" + gearId;
		spriteItem.atlas = Game.UI.gearAtlas;
		UpdateDistanceProgress(dungeon);
		
		PlayerDef playerDef = Game.PlayerM.CurPlayer;
		// The level is read before the teaser bump below, so both branches work from the stored
		// level.
		int gearLevel = playerDef.legendaryGearLevels[gearId];
		
		foreach (UILabel label in labelAttributes) {
			label.transform.parent.gameObject.SetActive(false);
		}
		
		// The teaser raises the stored level only while the attributes are built and then restores
		// it. The claimed view instead passes one less than the stored level.
		if (teaser) {
			// simulate gearLevel increase to display the next gearLevel attributes
			playerDef.legendaryGearLevels[gearId]++;
			SetGearAttribDisplay(dungeon, gearDef, gearLevel, true);
			playerDef.legendaryGearLevels[gearId]--;
		}
		else {
			SetGearAttribDisplay(dungeon, gearDef, gearLevel - 1, false);
		}
		
		SetGearStatsDisplay(gearDef);
	}

	/// <summary>
	/// All stat labels share one parent, so toggling the first label's parent shows or hides the
	/// whole stat block.
	/// </summary>
	private void ShowStats(bool state) {
		labelItemStats[0].transform.parent.gameObject.SetActive(state);
	}
	
	/// <summary>
	/// Reward mode shows only the reward label, while gear mode shows stats, attributes and the
	/// level label instead.
	/// </summary>
	private void SetLabelState(bool isRewardMode) {
		ShowStats(!isRewardMode);
		foreach (UILabel label in labelAttributes) {
			label.transform.parent.gameObject.SetActive(!isRewardMode);
		}
		labelItemLevel.gameObject.SetActive(!isRewardMode);
		labelReward.gameObject.SetActive(isRewardMode);
	}
	
	/// <summary>
	/// Currency and XP prizes use fixed icons. Gear, item, key item, spell and pet prizes append
	/// prizeValue cast to int to a type prefix, so Gear with value 12 gives gearIcon_12. Unlisted
	/// types get an empty name.
	/// </summary>
	public static string GetPrizeSpriteName(PrizeDef prize) {
		switch (prize.prizeType) {
			case PrizeTypes.EpicCoins:
				return "icon_shop_epic02";
			case PrizeTypes.Gold:
				return "icon_shop_gold02";
			case PrizeTypes.PetOrbs:
				return "icon_shop_orb01";
			case PrizeTypes.ChallengeTickets:
				return "icon_shop_ticket01";
			case PrizeTypes.Gear:
				return "gearIcon_" + (int) prize.prizeValue;
			case PrizeTypes.Item:
				return "itemIcon_" + (int) prize.prizeValue;
			case PrizeTypes.KeyItem:
				return "keyItemIcon_" + (int) prize.prizeValue;
			case PrizeTypes.Spell:
				return "spellIcon_" + (int) prize.prizeValue;
			case PrizeTypes.Pet:
				return "petIcon_" + (int) prize.prizeValue;
			case PrizeTypes.XP:
				return "Bonus_XP_Icon";
			default:
				return string.Empty;
		}
	}
	
	/// <summary>
	/// Only gear and item prizes have their own atlases; every other type, named or not, falls back
	/// to the shared UI atlas.
	/// </summary>
	public static UIAtlas GetPrizeSpriteAtlas(PrizeDef prize) {
		switch (prize.prizeType) {
			case PrizeTypes.Gear:
				return Game.UI.gearAtlas;
			case PrizeTypes.Item:
				return Game.UI.itemAtlas;
			case PrizeTypes.Gold:
				return Game.UI.uiAtlas;
			default:
				return Game.UI.uiAtlas;
		}
	}
	
	//--------------
	// Private
	//--------------
	
	private static string[] attribTexts = new string[kNumItemStats];
	/// <summary>
	/// Scratch arrays shared by all instances, rewritten by SetGearStatsDisplay before each read.
	/// </summary>
	private static E.Attribs[] attribTypes = new E.Attribs[kNumItemStats];
	private static string GetAttribText(E.Attribs attrib) {
		return GameDetails.GetAttribText(attrib);
	}
	
	private void UpdateDistanceProgress(DailyDungeonDef dungeon) {
		// Adding 0.5 before the int cast rounds non-negative distances to the nearest metre, so
		// 123.6 becomes 124. The current value is then clamped to the target so the bar never
		// passes full.
		int curDistance = (int) (dungeon.totalAccumulatedDist + 0.5f);
		int targetDistance = (int) (dungeon.targetDistance + 0.5f);
		if (curDistance > targetDistance) {
			curDistance = targetDistance;
		}
		labelProgress.text = curDistance + "/" + targetDistance + "m";
		spriteBar.fillAmount = (float) curDistance / (float) targetDistance;
	}
	
	/// <summary>
	/// Hides every attribute slot, then picks status text, level text, button caption and how many
	/// special attributes to show from the level. Level 0 gives Lv.1 and two attributes, 10 gives
	/// MAX! and three, and any other n gives LV.(n+1) and two.
	/// </summary>
	private void SetGearAttribDisplay(DailyDungeonDef dungeon, GearDef gear, int gearLevel, bool teaser) {
		foreach (UILabel label in labelAttributes) {
			label.transform.parent.gameObject.SetActive(false);
		}
		
		string itemStatus, itemLevel;
		int numStats;
		string okayText = "OKAY";
		
		// we display a different number of stats based on current itemLevel
		
		int realDistRemaining;
		
		// Only the teaser mentions remaining distance, taken from the dungeon's rounded distances,
		// so 700 of 1000 m reads as 300 m.
		if (teaser) {
			int curDist = dungeon.GetRoundedCurrentDistance();
			int targetDist = dungeon.GetRoundedTargetDistance();
			realDistRemaining = targetDist - curDist;
		} else {
			realDistRemaining = 0;
		}
		
		switch (gearLevel) {
			case kNextMinLevel:
				if (teaser) {
					itemStatus = "Dash another " + realDistRemaining + "m to earn it!";
				} else {
					itemStatus = "You've received the: ";
					okayText = "CLAIM";
				}
				itemLevel = "Lv.1";
				numStats = 2;
				break;
			// The maxed case ignores teaser, so it reads the same whether previewing or claiming.
			case kNextMaxLevel:
				itemStatus = "You've maxed out the: ";
				itemLevel = "MAX!";
				numStats = kNumItemStats;
				break;
			default:
				if (teaser) {
					itemStatus = "Dash another " + realDistRemaining + "m to upgrade it!";
					itemLevel = "LV." + (gearLevel + 1);
				} else {
					itemStatus = "You've received the: ";
					itemLevel = "LV." + (gearLevel + 1);
					okayText = "UPGRADE";
				}
				numStats = 2;
				break;
		}
		
		labelItemStatus.text = itemStatus;
		labelItemLevel.text = itemLevel;
		GameObject okayGO = buttonOkay.gameObject;
		UILabel lblOkay = okayGO.GetChildLabel("labelOkay"); 
		lblOkay.text = okayText;
		
		// Reads the first numStats entries of the gear's specialAttribs, so the gear must define
		// at least that many.
		for (int i = 0; i < numStats; i++) {
			E.Attribs crtAttrib = gear.specialAttribs[i];
			labelAttributes[i].text = GetGearDisplayText(gearLevel, crtAttrib, gear);
			labelAttributes[i].transform.parent.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Levels 0 and 10 show only the current value. Any other level also shows a per-level share
	/// computed with integer division, so a value of 30 at level 2 shows +10.
	/// </summary>
	private string GetGearDisplayText(int itemLevel, E.Attribs attrib, GearDef gear) {
		string text;
		
		switch (itemLevel) {
			case kNextMinLevel:
			case kNextMaxLevel: {
				int curValue = GetDisplayValue(attrib, gear);
				text = string.Format("{0} [4CFF4C]{1}[-]", GetAttribText(attrib), curValue);
				break;
			}
			default: {
				int curValue = GetDisplayValue(attrib, gear);
				int improvement = curValue / (itemLevel + 1);
				text = string.Format("{0} [4CFF4C]{1}[-] ([4CFF4C]+{2}[-])", GetAttribText(attrib), curValue, improvement);
				break;
			}
		}
		
		return text;
	}
	
	/// <summary>
	/// Accessories swap the stat block for the gear description. Weapons and armor compare three
	/// fixed attributes against the player's current values, shown green when positive, red when
	/// negative and as a dash when equal. Other gear types leave both widgets as they were.
	/// </summary>
	private void SetGearStatsDisplay(GearDef gear) {
		switch (gear.gearType) {
			case E.GearTypes.Accessory: {
				labelItemStats[0].transform.parent.gameObject.SetActive(false);
				labelAccessoryDesc.gameObject.SetActive(true);
				labelAccessoryDesc.text = gear.desc;
				break;
			}
			case E.GearTypes.Weapon:
			case E.GearTypes.Armor:
				labelItemStats[0].transform.parent.gameObject.SetActive(true);
				labelAccessoryDesc.gameObject.SetActive(false);
				
				if (gear.gearType == E.GearTypes.Weapon) {
					attribTypes[0] = E.Attribs.Damage;
					attribTypes[1] = E.Attribs.AtkRate;
					attribTypes[2] = E.Attribs.Range;
					attribTexts[0] = "DAM";
					attribTexts[1] = "ATK";
					attribTexts[2] = "RNG";
				} else {
					attribTypes[0] = E.Attribs.Defense;
					attribTypes[1] = E.Attribs.MaxHP;
					attribTypes[2] = E.Attribs.MoveSpeedMax;
					attribTexts[0] = "DEF";
					attribTexts[1] = "HP";
					attribTexts[2] = "SPD";
				}
				
				for (int i = 0; i < kNumItemStats; i++) {
					E.Attribs curAttrib = attribTypes[i];
					float diff = Game.PlayerM.GetAttribDiff(attribTypes[i], gear, true);
					string statusText;
					if (diff == 0) {
						statusText = "-";
					} else if (diff > 0) {
						statusText = "[4CFF4C]+" + diff + "[-]";
					} else {
						statusText = "[FF5454]" + diff + "[-]";
					}
					
					labelItemStats[i].text = attribTexts[i] + " " + statusText;
				}
				break;
		}
	}
	
	/// <summary>
	/// Truncates the UI's float display value toward zero, so 7.9 shows as 7.
	/// </summary>
	private static int GetDisplayValue(E.Attribs attrib, GearDef gear) {
		float rawValue = Game.UI.GetAttribDisplayValue(attrib, -9999f, false, gear);
		return (int) rawValue;
	}
}
