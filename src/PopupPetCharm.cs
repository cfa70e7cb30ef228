/*
 * Shows a pet charm and turns on the panels that fit the player's state. container2 appears when
 * the pet is missing or below the charm's required level. container0, with a buy button, appears
 * when the level is met and the charm is locked. container1, with an on/off toggle, appears when
 * the charm is not locked. Every panel is hidden first, so a reused popup keeps no earlier panel.
 */
using UnityEngine;


public class PopupPetCharm : NGUIPopup {

	private UILabel labelTitle;
	private UILabel labelDesc;
	private UILabel labelRequiresPet;
	private UILabel labelStatus;
	private UISprite spriteIcon;
	private ButtonBuyCharm buttonBuyCharm;
	private ButtonToggleCharm buttonToggleCharm;
	private Transform[] containers = new Transform[3];
	
	public override void Awake()
	{
		base.Awake();
		
		labelTitle = transform.FindChild("containerBG").FindChild("labelTitle").GetComponent<UILabel>();
		labelDesc = transform.FindChild("containerBG").FindChild("labelDesc").GetComponent<UILabel>();
		spriteIcon = transform.FindChild("containerBG").FindChild("spriteIcon").GetComponent<UISprite>();
		for(int i = 0; i<containers.Length; i++)
		{
			containers[i] = transform.FindChild("containerBG").FindChild("container"+i);
			containers[i].gameObject.SetActive(false);
		}
		
		
		buttonBuyCharm = containers[0].transform.FindChild("buttonBuy").GetComponent<ButtonBuyCharm>();
		buttonToggleCharm = containers[1].transform.FindChild("buttonOkay").GetComponent<ButtonToggleCharm>();
		
		labelStatus = containers[1].transform.FindChild("labelStatus").GetComponent<UILabel>();
		labelRequiresPet = containers[2].transform.FindChild("label").GetComponent<UILabel>();
	}
	
	public void SetContent(PetCharmDef petCharmDef, PetDef petDef = null)
	{		
		labelTitle.text = petCharmDef.name;
		labelDesc.text = petCharmDef.desc;
		
		spriteIcon.spriteName = "petCharmIcon_" + petCharmDef.id;
		for(int i = 0; i<containers.Length; i++)
		{
			containers[i].gameObject.SetActive(false);
		}
		// For reqLevel 5 and a pet at level 3, the own-the-pet text is replaced by "Requires
		// <name> level 5". At level 0, the ownership text remains.
		if(petDef == null || petDef.GetLevel() == 0 || petDef.GetLevel() < petCharmDef.reqLevel)
		{
			containers[2].gameObject.SetActive(true);
			
			labelRequiresPet.text = petDef != null ? "Requires you own " + petDef.name : "Requires you own the pet";

			if(petDef != null && petDef.GetLevel() > 0 && petDef.GetLevel() < petCharmDef.reqLevel)
				labelRequiresPet.text = "Requires " + petDef.name + " level " + petCharmDef.reqLevel; 

		}
		if(petCharmDef != null && petDef != null && petDef.GetLevel() > 0 && petDef.GetLevel() >= petCharmDef.reqLevel && petCharmDef.GetStatus() == (int)E.ItemStatus.Locked)
		{
			containers[0].gameObject.SetActive(true);
			buttonBuyCharm.SetContent(petCharmDef);
		}
		if(petCharmDef != null && petCharmDef.GetStatus() != (int)E.ItemStatus.Locked)			
		{
			containers[1].gameObject.SetActive(true);
			buttonToggleCharm.SetContent(petCharmDef, this);
			SetStatusLabel(petCharmDef);
		}
	}

	public void SetStatusLabel(PetCharmDef petCharmDef)
	{
		// A Bought status reads as On and any other status as Off, each tinted with NGUI color
		// markup.
		string status = petCharmDef.GetStatus() == (int)E.ItemStatus.Bought ? "[4CFF4C]On[-]" : "[FF5454]Off[-]";
		labelStatus.text = "Charm is: " + status;
	}
}
