/*
 * Drives one HUD item button, which is either a regular slot reading the item at itemIndex in the
 * player's current use items or, when isSpecialItem is set, the player's special item. Init or
 * InitSpecial must run after Awake has cached the child sprites, because they load the item, icon
 * and label through those fields. Each frame Update shows the remaining cooldown as the fill of
 * the cooldown sprite and, once the cooldown reaches zero or below, sets isActive and decides
 * canUse a single time. OnClick uses the item only while canUse holds and the player is alive,
 * then clears both flags so the cycle starts over.
 */
using UnityEngine;

public class ButtonHUDUseItem : ButtonNGUI
{
	
	//Public Variables
	public int itemIndex;
	public bool isSpecialItem;
	
	//Private Variables
	private bool canUse;
	private bool isActive;
	private UILabel labelQuantity;
	private UISprite spriteIcon;
	private UISprite spriteCooldown;
	private UISprite spriteItemFlash;
	private UISprite spriteMudGoop;
	private UISprite spriteFrozen;
	private UseItemDef item;
	
	//MonoBehaviours ---------------------------------------------------------------------------
	public override void Awake()
	{
		base.Awake();
		
		hasOver = false;
		
		// Each child must exist under exactly this name, since a null from FindChild makes the
		// GetComponent call throw.
		labelQuantity = transform.FindChild("labelQuantity").GetComponent<UILabel>();
		spriteIcon = transform.FindChild("spriteIcon").GetComponent<UISprite>();
		spriteCooldown = transform.FindChild("spriteCooldown").GetComponent<UISprite>();
		spriteItemFlash = transform.FindChild("spriteFlash").GetComponent<UISprite>();
		spriteMudGoop = transform.FindChild("spriteMudGoop").GetComponent<UISprite>();
		spriteFrozen = transform.FindChild("spriteFrozen").GetComponent<UISprite>();
	}
	
	public override void Update()
	{
		base.Update();
		
		if(isSpecialItem)
		{
			// While specialItemId is -1, none of this runs and the button keeps whatever state it
			// last had.
			if(Game.PlayerM.specialItemId != -1)
			{
				// In special mode itemIndex is overwritten with the special item id, so here it
				// holds an item id rather than a slot index.
				itemIndex = Game.PlayerM.specialItemId;
				spriteCooldown.fillAmount = (Game.PlayerM.specialItemCooldown / Game.UseItemM.GetItemCooldown(Game.PlayerM.specialItemId));
				
				// Readiness is decided once per cooldown cycle; UsedItem and UsedSpecial clear
				// isActive so this block runs again after the next use.
				if(isActive == false)
				{
					if(Game.PlayerM.specialItemCooldown <= 0.0f)
					{
						isActive = true;
						// When specialItemParameter is 0 the ready button stays blocked: canUse is
						// false and the cooldown sprite is drawn full, matching the yellow
						// "ACTIVE" label set by InitSpecial.
						canUse = !(Game.PlayerM.specialItemParameter == 0);
						spriteCooldown.fillAmount = (Game.PlayerM.specialItemParameter == 0) ? 1 : 0;
						spriteIcon.color = new Color(1.0f, 1.0f, 1.0f);
						labelQuantity.color = Color.white;
					}
				}
			}
		}
		else
		{
			spriteCooldown.fillAmount = (Game.PlayerM.GetCooldown(E.PlayerHUDActions.Item, itemIndex) / Game.UseItemM.GetItemCooldown(Game.PlayerM.CurPlayer.curUseItems[itemIndex]));
			
			if(isActive == false)
			{
				if(Game.PlayerM.GetCooldown(E.PlayerHUDActions.Item, itemIndex) <= 0.0f)
				{
					isActive = true;
					canUse = (item.GetQuantity() > 0);
					
					// A quantity of 0 leaves the slot fully covered (fill 1) and unusable even
					// though its cooldown is over.
					spriteCooldown.fillAmount = (item.GetQuantity() > 0) ? 0 : 1;
					
					spriteIcon.color = new Color(1.0f, 1.0f, 1.0f);
					labelQuantity.color = (Game.PlayerM.CurPlayer.ownedUseItems[item.id] > 0) ? Color.white : GameDetails.GetColor(E.Colors.DamageRed);
				}
			}
		}
	}
	
	//Private Functions ------------------------------------------------------------------------
	public override void OnClick()
	{
		base.OnClick();
		
		if(isSpecialItem == true)
		{
			if(canUse == true)
			{
				PlayerManager playerM = Game.PlayerM;

				// The parameter is checked again at click time, so a special item with parameter 0
				// cannot be used even if canUse was left true by InitSpecial.
				if(playerM.specialItemParameter != 0 && playerM.isAlive && !playerM.isDying)
				{
					Game.UseItemM.UseSpecialItem(Game.PlayerM.specialItemId);
					
					UsedSpecial();
					
					SetScaleEffect(0.1f, -0.25f);
					SetFadeEffect(0.1f, 0.75f, spriteItemFlash);
					Game.SoundM.Play2DSound(E.SoundList.PlayerUseItem, 1.0f, 1.0f);
					
					Game.UI.hud.CheckUseArrows();
				}
			}
		}
		else
		{
			// The owned count is read fresh here because canUse was only decided when the cooldown
			// ended.
			if(canUse == true && Game.PlayerM.CurPlayer.ownedUseItems[item.id] > 0 && Game.PlayerM.isAlive && !Game.PlayerM.isDying)
			{
				Game.UseItemM.UseItem(Game.PlayerM.CurPlayer.curUseItems[itemIndex], false);
				
				UsedItem();
				
				SetScaleEffect(0.1f, -0.25f);
				SetFadeEffect(0.1f, 0.75f, spriteItemFlash);
				Game.SoundM.Play2DSound(E.SoundList.PlayerUseItem, 1.0f, 1.0f);
				
				Game.UI.hud.CheckUseArrows();
			}
		}
	}
	
	/// <summary>
	/// Runs after UseItem so the quantity label shows the count as it stands after the use;
	/// resetting the cooldown makes Update cover the icon again until it runs out.
	/// </summary>
	private void UsedItem()
	{
		canUse = false;
		isActive = false;
		spriteIcon.color = new Color(0.35f, 0.35f, 0.35f);
		labelQuantity.text = Game.PlayerM.CurPlayer.ownedUseItems[item.id].ToString();
		Game.PlayerM.ResetCooldown(E.PlayerHUDActions.Item, itemIndex);
	}
	
	private void UsedSpecial()
	{
		canUse = false;
		isActive = false;
		spriteIcon.color = new Color(0.35f, 0.35f, 0.35f);
		
		Game.PlayerM.ResetSpecialCoolDown();
	}
	
	//Public Functions -------------------------------------------------------------------------
	public void InitSpecial()
	{
		item = Game.UseItemM.GetItemById(Game.PlayerM.specialItemId);
		
		spriteMudGoop.gameObject.SetActive(false);
		
		if(item != null)
		{
			gameObject.SetActive(true);
			
			labelQuantity.text = string.Empty;
			
			if(Game.PlayerM.specialItemParameter == 0) 
			{
				labelQuantity.color = Color.yellow;
				labelQuantity.text = "ACTIVE";
			}
			
			spriteIcon.spriteName = "itemIcon_" + item.id.ToString();
			canUse = true;
			spriteCooldown.fillAmount = 0.0f;
			spriteIcon.color = Color.white;
		}
		else
		{
			gameObject.SetActive(false);
		}
		
		SetScaleEffect(0.1f, 0.25f);
		// A cooldown above zero leaves isActive false, so Update re-enables the button when the
		// cooldown reaches zero.
		isActive = (Game.PlayerM.specialItemCooldown == 0.0f);
	}
	
	public void Init()
	{
		item = Game.UseItemM.GetItemById(Game.PlayerM.CurPlayer.curUseItems[itemIndex]);
		
		spriteMudGoop.gameObject.SetActive(false);
		
		if(item != null)
		{
			gameObject.SetActive(true);
			
			labelQuantity.text = Game.PlayerM.CurPlayer.ownedUseItems[item.id].ToString();
			labelQuantity.color = (Game.PlayerM.CurPlayer.ownedUseItems[item.id] > 0) ? Color.white : GameDetails.GetColor(E.Colors.DamageRed);
			
			spriteIcon.spriteName = "itemIcon_" + item.id.ToString();
			canUse = true;
			spriteCooldown.fillAmount = (Game.UseItemM.GetItemQuantity(Game.PlayerM.CurPlayer.curUseItems[itemIndex]) == 0) ? 0 : 0;
			// canUse is set true even for a quantity of 0; OnClick still refuses because it also
			// requires an owned count above 0.
			spriteIcon.color = ((Game.UseItemM.GetItemQuantity(Game.PlayerM.CurPlayer.curUseItems[itemIndex]) != 0) ? new Color(1.0f, 1.0f, 1.0f) : new Color(0.35f, 0.35f, 0.35f));
		}
		else
		{
			gameObject.SetActive(false);
		}
		
		SetScaleEffect(0.1f, 0.25f);
		isActive = (Game.PlayerM.GetCooldown(E.PlayerHUDActions.Item, itemIndex) == 0.0f);
	}
	
	public void SetMudGoop(bool isOn)
	{
		spriteMudGoop.gameObject.SetActive(isOn);
	}

	public void SetFrozen(bool isOn)
	{
		spriteFrozen.gameObject.SetActive(isOn);
	}
}
