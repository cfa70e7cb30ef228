using UnityEngine;

/// <summary>
/// Tab button of the player panel. tabIndex is the E.PlayerTabs value it opens; requireKeyItem is the
/// key item id the tab needs (-1 for none) and desc names the tab in the locked message.
/// </summary>
public class ButtonPlayerTab : ButtonNGUI
{
	public int tabIndex;
	public int requireKeyItem = -1;
	public string desc;

	[HideInInspector] public bool isSelected;

	private PanelPlayer panel;
	private UISprite spriteSelected;

	public override void Awake()
	{
		base.Awake();
		spriteSelected = transform.FindChild("spriteTabSelected").GetComponent<UISprite>();
	}

	public override void OnClick()
	{
		// Clicking the tab that is already selected does nothing.
		if (!isSelected)
		{
			base.OnClick();
			panel.SetActiveTab(tabIndex);
		}
	}

	public void SetValues(PanelPlayer _panel)
	{
		panel = _panel;
	}

	public void SetState(bool isOn)
	{
		isSelected = isOn;
		spriteSelected.gameObject.SetActive(isOn);
	}
}
