using UnityEngine;

/// <summary>
/// One grid cell of the merchant shop: the item's icon and the selection mark. gridID is the cell's
/// index in the popup's list; the child buttonSelect selects it.
/// </summary>
public class CmpShopIcon : MonoBehaviour
{
	[HideInInspector]
	public int gridID;
	[HideInInspector]
	public PopupItemShop popup;

	private UISprite spriteIcon;
	private UISprite spriteSelected;
	private BaseItemDef itemDef;

	private void Awake()
	{
		spriteIcon = transform.FindChild("spriteIcon").GetComponent<UISprite>();
		spriteSelected = transform.FindChild("spriteSelected").GetComponent<UISprite>();
	}

	public void SetContents(BaseItemDef _itemDef, int _gridID, PopupItemShop _popup)
	{
		itemDef = _itemDef;
		gridID = _gridID;
		popup = _popup;
		spriteIcon.spriteName = PopupItemShop.GetIconName(itemDef);
		transform.FindChild("buttonSelect").GetComponent<ButtonSelectShopIcon>().Init(this);
		SetSelect(false);
		UpdateState();
	}

	/// <summary>
	/// Items that can no longer be bought are dimmed to 65% brightness, as unowned gear is in the gear
	/// shop.
	/// </summary>
	public void UpdateState()
	{
		spriteIcon.color = itemDef.CanBeBought() ? new Color(1, 1, 1, 1) : new Color(.65f, .65f, .65f, 1);
	}

	public void SetSelect(bool on)
	{
		spriteSelected.gameObject.SetActive(on);
	}
}
