/*
 * Stores legend level, XP, perk points and one perk level per perk definition, padding perkLevels
 * with zeros up to the perk data count.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class LegendInfo
{
	public int legendLevel;
	public int legendXP;
	public int perkPoints;
    public List<int> perkLevels;

    public LegendInfo ()
    {
        Init();
    }

    public void Init()
    {
        int arrayCount = 0;

        if (perkLevels == null)
			perkLevels = new List<int>();

		arrayCount = Game.Data.perkData.data.Length - perkLevels.Count;
		if ( arrayCount > 0 ) {
			for (int i = 0; i < arrayCount; ++i) {
				perkLevels.Add(0);
			}
		}
	}
}
