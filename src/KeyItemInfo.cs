/*
 * Holds two int lists for key items, one per entry in the key item data. Init creates either list
 * if it is null and pads it with zeros up to that count; it never shrinks a longer list.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class KeyItemInfo
{
	public List<int> keyItems;
	public List<int> keyItemLevels;

    public KeyItemInfo ()
    {
        Init();
    }

    public void Init ()
	{
		int arrayCount = 0;

		if ( keyItems == null )
			keyItems = new List<int>();
		
		// If the list already has as many entries as the data, or more, the count is zero or
		// negative and nothing is added.
		arrayCount = Game.Data.keyItems.keyItemData.Length - keyItems.Count;
		if ( arrayCount > 0 ) {
			for (int i = 0; i < arrayCount; ++i) {
				keyItems.Add(0);
			}
		}

		if ( keyItemLevels == null )
			keyItemLevels = new List<int>();

		arrayCount = Game.Data.keyItems.keyItemData.Length - keyItemLevels.Count;
		if ( arrayCount > 0 ) {
			for (int i = 0; i < arrayCount; ++i) {
				keyItemLevels.Add(0);
			}
		}
	}
}
