/*
 * Runs the upgrade button in the spell shop: when clicked, it charges the next level of the shown
 * spell and then refreshes the owning PopupSpells. SetContents must run before any click, because
 * it supplies both the spell and the popup that OnClick reads. A successful click reports two
 * metrics and calls Game.SpellM.AcquiredSpell. It then redraws the popup and finally calls
 * SetContents on itself again, which hides the button once the spell is maxed.
 */
using UnityEngine;

public class ButtonBuySpell : ButtonNGUI
{
	SpellDef spell;
	UILabel labelButton;
    UISprite spriteGoldIcon;
    PopupSpells popup;

    // Use this for initialization
    public override void Awake ()
    {
        base.Awake();
        labelButton = transform.FindChild("labelCost").GetComponent<UILabel>();
        spriteGoldIcon = transform.FindChild("spriteGoldIcon").GetComponent<UISprite>();
	}
	
	public override void OnClick () 
	{
		// A maxed spell ignores the click. Below max, the price is costLevels indexed by the
		// current level, so a level-1 spell charges costLevels[1].
		if(spell.GetLevel() < spell.GetMaxLevel())
		{
			// The spell's costType decides which balance is compared, epic coins or gold.
			int currTotal = spell.costType == (int)E.CurrencyTypes.EpicCoins ? Game.PlayerM.CurPlayer.CurrencyEpicCoins : Game.PlayerM.CurPlayer.CurrencyGold;
			float cost = spell.costLevels[spell.GetLevel()];
			
			if (cost <= currTotal)
			{
				E.MetricType metricType = spell.costType == (int)E.CurrencyTypes.Gold ? E.MetricType.BoughtSpellGold : E.MetricType.BoughtSpellEpic;
				ServerManager.ReportMetric(metricType, cost);
				ServerManager.ReportMetric(E.MetricType.BoughtSpellId, spell.id);

				base.OnClick();
				Game.SpellM.AcquiredSpell(spell, true);

				// The level is read again after AcquiredSpell. The completion sound therefore
				// plays only when that call has brought the spell to its maximum.
				if(spell.GetLevel() == spell.GetMaxLevel())
				{
					Game.SoundM.Play2DSound(E.SoundList.UIAchievementComplete, 1f, 1f);
				}
				else
				{
					Game.SoundM.Play2DSound(E.SoundList.UIPurchase, 1f, 1f);
				}
				
				popup.UpdateSpellInformation(spell);
				popup.SetEquippedIcons();

				// Flashes the grid icon at popup.selectedID. This expects the popup's selection
				// index to point at this spell's icon.
				Game.UI.StartCoroutine(DQUtils.FlashWidgetAlpha( popup.gridIcons[popup.selectedID].transform.FindChild("spriteFlash").GetComponent<UISprite>(), .1f ) );
				
				SetContents(spell, popup);
			}
			else
			{
				UIManager.ShowNotEnoughGoldPopup();
			}
		}
	}

    public void SetContents(SpellDef spellDef, PopupSpells pop)
    {
        // The button is hidden while the player is below the spell's required level. It is also
        // hidden again further down once Game.SpellM reports the spell at max level.
        gameObject.SetActive(Game.PlayerM.CurPlayer.level >= spellDef.reqLevel);
		spell = spellDef;
		popup = pop;

        // The label shows the next level's price, or "Maxed" when there is no next level.
        labelButton.text = spell.GetLevel() < spell.GetMaxLevel() ? spell.costLevels[spell.GetLevel()].ToString() : "Maxed";
		int currTotal = spell.costType == (int)E.CurrencyTypes.EpicCoins ? Game.PlayerM.CurPlayer.CurrencyEpicCoins : Game.PlayerM.CurPlayer.CurrencyGold;
		// The price turns red only when it is strictly above the balance. The flash below needs
		// the price to be strictly below it, so a price equal to the balance gives a white label
		// and no flash.
		labelButton.color = (spell.GetLevel() < spell.GetMaxLevel() && spell.costLevels[spell.GetLevel()] > currTotal) ? GameDetails.GetColor(E.Colors.DamageRed) : Color.white;
		SetFlash(spell.GetLevel() < spell.GetMaxLevel() && spell.costLevels[spell.GetLevel()] < currTotal);
        spriteGoldIcon.spriteName = spellDef.costType == (int)E.CurrencyTypes.EpicCoins ? "icon_epicCoin" : "icon_coin";
		
        if (Game.SpellM.GetSpellLevel(spell.id) >= spell.GetMaxLevel())
        {
            gameObject.SetActive(false);
        }
    }
}
