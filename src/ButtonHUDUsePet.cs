/*
 * Drives the HUD pet button for the player's current pet. Init sets the pet icon and shows the
 * button only when the pet key item status is 1, the pet has an action and the mode's PetStatic
 * rule is 0. UpdateCooldown derives canUse and the greyed look from whether a pet is chosen and
 * its cooldown has run out. Update draws the remaining pet cooldown and calls UpdateCooldown once
 * when it reaches zero, and OnClick triggers the pet action and starts a new cooldown.
 */
using UnityEngine;

public class ButtonHUDUsePet : ButtonNGUI
{
	//Private Variables
	private bool canUse;
	private bool isActive;
	private UISprite spriteIcon;
	private UISprite spriteCooldown;
	private UISprite spriteItemFlash;
	private UISprite spriteMudGoop;
	private UISprite spriteFrozen;
	private PetDef petDef;

	//MonoBehaviours ---------------------------------------------------------------------------
	public override void Awake()
	{
		base.Awake();
		
		hasOver = false;
		
		spriteIcon = transform.FindChild("spriteIcon").GetComponent<UISprite>();
		spriteCooldown = transform.FindChild("spriteCooldown").GetComponent<UISprite>();
		spriteItemFlash = transform.FindChild("spriteFlash").GetComponent<UISprite>();
		spriteMudGoop = transform.FindChild("spriteMudGoop").GetComponent<UISprite>();
		spriteFrozen = transform.FindChild("spriteFrozen").GetComponent<UISprite>();
	}
	
	public override void Update()
	{
		base.Update();
		
		// The fill is the remaining cooldown divided by the value from GetPetCooldown(true), so it
		// shrinks toward empty as the cooldown runs down.
		spriteCooldown.fillAmount = (Game.PlayerM.GetCooldown(E.PlayerHUDActions.Pet, 0) / Game.PetM.GetPetCooldown(true));
		
		if(isActive == false)
		{
			if(Game.PlayerM.GetCooldown(E.PlayerHUDActions.Pet, 0) <= 0.0f)
			{
				// Setting isActive first keeps UpdateCooldown from running again on later frames
				// until UsedPet clears it.
				isActive = true;
				UpdateCooldown();
			}
		}
	}
	
	//Private Functions ------------------------------------------------------------------------
	public override void OnClick()
	{
		base.OnClick();
		
		if(canUse == true && Game.PlayerM.isAlive && !Game.PlayerM.isDying)
		{
			Game.PetM.DoPetAction();
			
			UsedPet();
			
			SetScaleEffect(0.1f, -0.25f);
			SetFadeEffect(0.1f, 0.75f, spriteItemFlash);
			Game.SoundM.Play2DSound(E.SoundList.PlayerUseSpell, 1.0f, 1.0f);
			
			Game.UI.hud.CheckUseArrows();
		}
	}
	
	private void UsedPet()
	{
		canUse = false;
		isActive = false;
		spriteIcon.color = new Color(0.35f, 0.35f, 0.35f);
		Game.PlayerM.ResetCooldown(E.PlayerHUDActions.Pet, -1); 
	}
	
	//Public Functions -------------------------------------------------------------------------
	public void Init()
	{
		petDef = Game.PetM.GetPetByID(Game.PlayerM.CurPlayer.PetInfo.CurPet);
		
		spriteMudGoop.gameObject.SetActive(false);
		
		if(petDef != null)
		{
			gameObject.SetActive((Game.KeyItemM.GetKeyItemStatus((int)E.KeyItems.CaveOfTrial_Pet) == 1) && Game.PetM.GetDoesPetHaveAction() && Game.ActiveGameMode.modeRules[(int)ModeRules.PetStatic] == 0);
			spriteIcon.spriteName = "petIcon_" + petDef.id.ToString();
			UpdateCooldown();
		}
		else
		{
			gameObject.SetActive(false);
		}
		
		SetScaleEffect(0.1f, 0.25f);
		
		// This also runs when no pet definition is found; the CurPet check in UpdateCooldown then
		// leaves canUse false.
		UpdateCooldown();
		
		isActive = (Game.PlayerM.GetCooldown(E.PlayerHUDActions.Pet, 0) == 0.0f);
	}
	
	public void SetMudGoop(bool isOn)
	{
		spriteMudGoop.gameObject.SetActive(isOn);
	}

	public void SetFrozen(bool isFrozen)
	{
		spriteFrozen.gameObject.SetActive(isFrozen);
	}
	
	public void UpdateCooldown()
	{
		// Both conditions must hold: with CurPet at -1 or any cooldown left, canUse is false, the
		// cooldown sprite is drawn full and the icon is greyed.
		canUse = (Game.PlayerM.CurPlayer.PetInfo.CurPet != -1 && Game.PlayerM.GetCooldown(E.PlayerHUDActions.Pet, 0) <= 0.0f);
		spriteCooldown.fillAmount = (canUse == false) ? 1 : 0;
		spriteIcon.color = (canUse == true) ? new Color(1.0f, 1.0f, 1.0f) : new Color(0.35f, 0.35f, 0.35f);
	}
}
