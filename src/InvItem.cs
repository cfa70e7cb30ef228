using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class InvItem
{
	public string name;        //Generated name of the item
	public Rarity rarity;
	public InvItemType type;

    public E.GearTypes gearType;

    public int baseDefId;        //points to the specific Gear Def in Item Manager
	public int level;		  //holds the Level of the Item
    public bool canStack;
    /// <summary>
    /// Stack defaults: quantity 1 up to 99, used only when canStack is set.
    /// </summary>
    public int quantity = 1;
    public int maxStack = 99;

	/// <summary>
	/// Both collections start empty, never null, for each new item.
	/// </summary>
	public Dictionary<E.Attribs,float> normalizedMod = new Dictionary<E.Attribs, float>();	//Holds the attrib name and the modifier amount
	public List<SavedSpecialAttrib> specialAttribs = new List<SavedSpecialAttrib>(); //holds all the special attribute indexes and values
	
	public InvItem(InvItemType _type)
	{
		type = _type;
	}
}
