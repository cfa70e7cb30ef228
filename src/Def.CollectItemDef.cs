/*
 * Plain record of a collectable item's type, value and upgrade chance, filled once by the
 * constructor.
 */
using UnityEngine;

public class CollectItemDef {
    public E.CollectItemTypes itemType;
    public float value;
    public int upgradeChance;

    public CollectItemDef(E.CollectItemTypes _itemType, float _value, int _upgradeChance)
    {
        itemType = _itemType; value = _value; upgradeChance = _upgradeChance;
    }
	
}
