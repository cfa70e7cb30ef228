/*
 * Lists one row per legend bonus definition. Initialize binds row i to child "item" + i, and must
 * run before SetContent. SetContent then marks rows below the player's legend level as earned,
 * labels the next one, and dims and masks the rest.
 */
using UnityEngine;

using UnityEngine.Assertions;


public class PopupLegendBonus : MonoBehaviour
{
	#region FIELDS
	private ItemEntry[] itemEntries;

	#endregion // FIELDS

	#region METHODS

	public void Initialize()
	{
		Transform root = transform;
		int numBonusDefs = LegendBonusData.BonusDefs.Length;
		itemEntries = new ItemEntry[numBonusDefs];
		for(int i=0; i<numBonusDefs; i++)
		{
			ItemEntry itemEntry = new ItemEntry();
			Transform parentItems = root.FindChild("parentItems");
			Transform itemT = parentItems.FindChild("item" + i);
			itemEntry.lblDesc = Utils.GetComponentInChild<UILabel>(itemT, "labelDesc");
			UISprite sprItem = Utils.GetComponentInChild<UISprite>(itemT, "spriteItem");
			itemEntry.sprItem = sprItem;
			itemEntry.lblNumber = Utils.GetComponentInChild<UILabel>(sprItem.transform, "labelItem");
			itemEntries[i] = itemEntry;
		}
	}
	

	public void SetContent()
	{
		// Rows and definitions must match one to one, which holds when Initialize ran on the
		// current data.
		Assert.IsTrue(itemEntries.Length == LegendBonusData.BonusDefs.Length);

		LegendInfo legendInfo = Game.PlayerM.CurPlayer.LegendInfo;
		int level = legendInfo.legendLevel;
		// With level 3 and 5 definitions, rows 0–2 are earned, row 3 shows "Next:" and row 4 is
		// dimmed. At or above the count, every row is earned and there is no next row.
		int numCompletedBonuses = Mathf.Min(level, LegendBonusData.BonusDefs.Length);
		for(int i=0; i<numCompletedBonuses; i++)
		{
			ItemEntry itemEntry = itemEntries[i];
			itemEntry.SetState(true);
			LegendBonusDef bonusDef = LegendBonusData.BonusDefs[i];
			itemEntry.lblDesc.text = bonusDef.desc;
			itemEntry.lblNumber.text = (i+1).ToString();
		}


		// current


		if(level < itemEntries.Length)
		{
			ItemEntry itemEntry = itemEntries[level];
			itemEntry.lblNumber.text = (level+1).ToString();
			// The bracketed codes are NGUI color markup that tints only the word "Next:".
			itemEntry.lblDesc.text = "[00FF00]Next:[-] " + LegendBonusData.BonusDefs[level].desc;
			for(int i=level+1; i<itemEntries.Length; i++)
			{
				ItemEntry itemEntry2 = itemEntries[i];
				itemEntry2.lblNumber.text = (i+1).ToString();
				itemEntry2.SetState(false);
			}
		}
	}
	#endregion // METHODS

	#region INTERNAL CLASSES

	/// <summary>
	/// Copying this struct still shares its label and sprite references, so SetState on a copy
	/// changes the same UI.
	/// </summary>
	private struct ItemEntry
	{
		public UILabel lblNumber;
		public UILabel lblDesc;
		public UISprite sprItem;

		public void SetState(bool value)
		{
			if(value)
			{
				sprItem.color = Color.white;
			}
			else
			{
				DQUtils.DimSprite(sprItem);
				lblDesc.text = "???";
			}
		}
	}
	#endregion // INTERNAL CLASSES
}
