/*
 * Describes one player bonus keyed by its PlayerBonuses value, which also becomes id; the
 * constructor sets four levels and a requireKeyItem of -1, leaving attribs and attribValues unset.
 */
using UnityEngine;

public class BonusDef {
	public int id;
	public string name;
	public string desc;
	
	public E.PlayerBonuses bonus;
	public bool enabled;
	
	
	//attribs lists the attributes; attribValues holds their per-level values
	public E.Attribs[] attribs;
	public float[,] attribValues;
	
	public int[] reqValues;
	public int levels;
	public int requireKeyItem;
	
	public BonusDef(E.PlayerBonuses _bonus, string _name, string _desc, int[] _reqValues)
	{
		id = (int)_bonus;
		bonus = _bonus;
		name = _name;
		desc = _desc;
		reqValues = _reqValues;
		
		enabled = true;
		levels = 4;
        requireKeyItem = -1;
	}
}
