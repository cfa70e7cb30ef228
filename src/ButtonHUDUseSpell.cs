/*
 * Drives one HUD spell button for the spell at itemIndex in the player's current spells. Init sets
 * the cost label and icon, and UpdateCooldown decides canUse from whether the slot is filled,
 * whether the player has enough magic and whether the cooldown has run out. Update draws the
 * remaining cooldown and re-runs UpdateCooldown once when it reaches zero. OnClick casts the spell
 * only when canUse holds, the spell is owned, magic covers the cost and the player is alive, then
 * greys the button and restarts the cooldown.
 */
using UnityEngine;

public class ButtonHUDUseSpell : ButtonNGUI
{
	
	//Public Variables
	public int itemIndex;
	
	//Private Variables
	private bool canUse;
	private bool isActive;
	private UILabel labelCost;
	private UISprite spriteIcon;
	private UISprite spriteCooldown;
	private UISprite spriteItemFlash;
	private UISprite spriteMudGoop;
	private UISprite spriteFrozen;
	private SpellDef spell;
	
	//MonoBehaviours ---------------------------------------------------------------------------
	public override void Awake()
	{
		base.Awake();
		
		hasOver = false;
		
		labelCost = transform.FindChild("labelCost").GetComponent<UILabel>();
		spriteIcon = transform.FindChild("spriteIcon").GetComponent<UISprite>();
		spriteCooldown = transform.FindChild("spriteCooldown").GetComponent<UISprite>();
		spriteItemFlash = transform.FindChild("spriteFlash").GetComponent<UISprite>();
		spriteMudGoop = transform.FindChild("spriteMudGoop").GetComponent<UISprite>();
		spriteFrozen = transform.FindChild("spriteFrozen").GetComponent<UISprite>();
	}
	
	public override void Update()
	{
		base.Update();
		
		// The fill is the slot's remaining cooldown divided by the full cooldown of the spell in
		// that slot.
		spriteCooldown.fillAmount = (Game.PlayerM.GetCooldown(E.PlayerHUDActions.Spell, itemIndex) / Game.SpellM.GetSpellCooldown(Game.PlayerM.CurPlayer.curSpells[itemIndex]));
		
		if(isActive == false)
		{
			if(Game.PlayerM.GetCooldown(E.PlayerHUDActions.Spell, itemIndex) <= 0.0f)
			{
				isActive = true;
				UpdateCooldown();
			}
		}
	}
	
	//Private Functions ------------------------------------------------------------------------
	public override void OnClick()
	{
		base.OnClick();
		
		// Magic is compared with the cost again here, because canUse reflects the magic the player
		// had when UpdateCooldown last ran.
		if(canUse == true && Game.PlayerM.CurPlayer.ownedSpells[spell.id] > 0 && Game.PlayerM.GetMagic() >= Game.SpellM.GetSpellCost(spell.id) && Game.PlayerM.isAlive && !Game.PlayerM.isDying)
		{
			Game.SpellM.UseSpell(Game.PlayerM.CurPlayer.curSpells[itemIndex], false);
			
			UsedSpell();
			
			SetScaleEffect(0.1f, -0.25f);
			SetFadeEffect(0.1f, 0.75f, spriteItemFlash);
			Game.SoundM.Play2DSound(E.SoundList.PlayerUseSpell, 1.0f, 1.0f);
			
			Game.UI.hud.UpdateSpells();
			Game.UI.hud.CheckUseArrows();
		}
	}

	/// <summary>
	/// Clearing isActive lets Update call UpdateCooldown again once the reset cooldown has run out.
	/// </summary>
	private void UsedSpell()
	{
		canUse = false;
		isActive = false;
		spriteIcon.color = new Color(0.35f, 0.35f, 0.35f);
		Game.PlayerM.ResetCooldown(E.PlayerHUDActions.Spell, itemIndex); 
	}
	
	//Public Functions -------------------------------------------------------------------------
	public void Init()
	{
		spell = Game.SpellM.GetSpellById(Game.PlayerM.CurPlayer.curSpells[itemIndex]);
		
		spriteMudGoop.gameObject.SetActive(false);
		
		if(spell != null)
		{
			gameObject.SetActive(true);
			
			// For example, a cost of 5 shows "5", while a cost of 0 leaves the label blank.
			labelCost.text = (Game.SpellM.GetSpellCost(spell.id) > 0) ? Game.SpellM.GetSpellCost(spell.id).ToString() : string.Empty;
			labelCost.color = (Game.PlayerM.GetMagic() >= Game.SpellM.GetSpellCost(spell.id)) ? Color.white : GameDetails.GetColor(E.Colors.DamageRed);
			
			spriteIcon.spriteName = "spellIcon_" + spell.id.ToString();
			UpdateCooldown();
		}
		else
		{
			gameObject.SetActive(false);
		}
		
		SetScaleEffect(0.1f, 0.25f);
		
		// Runs after the null branch too; UpdateCooldown skips spell.id for an empty slot (-1), so
		// only an unknown non-empty spell id throws there.
		UpdateCooldown();
		
		isActive = (Game.PlayerM.GetCooldown(E.PlayerHUDActions.Spell, itemIndex) == 0.0f);
	}
	
	public void SetMudGoop(bool isOn)
	{
		spriteMudGoop.gameObject.SetActive(isOn);
	}

	public void SetFrozen(bool isOn)
	{
		spriteFrozen.gameObject.SetActive(isOn);
	}
	
	public void UpdateCooldown()
	{
		// For example, with 4 magic and a cost of 5, canUse is false, so the cooldown sprite stays
		// full, the cost label turns red and the icon is greyed until UpdateCooldown runs again.
		canUse = (Game.PlayerM.CurPlayer.curSpells[itemIndex] != -1 && Game.PlayerM.GetMagic() >= Game.SpellM.GetSpellCost(spell.id) && Game.PlayerM.GetCooldown(E.PlayerHUDActions.Spell, itemIndex) <= 0.0f);
		spriteCooldown.fillAmount = (canUse == false) ? 1 : 0;
		labelCost.color = (canUse == true) ? Color.white : GameDetails.GetColor(E.Colors.DamageRed);
		spriteIcon.color = (canUse == true) ? new Color(1.0f, 1.0f, 1.0f) : new Color(0.35f, 0.35f, 0.35f);
	}
}
