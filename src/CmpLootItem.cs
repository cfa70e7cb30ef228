/*
 * Displays one loot item. SetContents stores the item id and sets the "itemIcon_" + id sprite and
 * the quantity label; id stays -1 until then.
 */
using UnityEngine;

public class CmpLootItem : MonoBehaviour {
	private UILabel labelQuantity;
	private UISprite spriteItemIcon;

	[HideInInspector]
	public int id=-1;

	private void Awake() {
		labelQuantity = transform.FindChild("labelQuantity").GetComponent<UILabel>();
		spriteItemIcon = transform.FindChild("spriteItemIcon").GetComponent<UISprite>();
	}

	// Set id
	public void SetContents(UseItemDef item, int quantity) {
		// Cache
		id = item.id;

		// Set
		spriteItemIcon.spriteName = "itemIcon_" + id.ToString();
		labelQuantity.text = quantity.ToString();
	}
}
