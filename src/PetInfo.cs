/*
 * Saved pet progress: the current pet, orb count, per-pet levels and XP, and per-charm values. The
 * CurPet and PetOrbs setters save player data on each write, while direct field writes do not.
 * Init creates null lists and pads them with zeros, using the pet count for levels and XP and the
 * charm count for charms, and never shrinks them.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class PetInfo
{
	public int curPet;
	public int petOrbs;
	public List<int> petLevels;
	public List<int> petXP;
	public List<int> petCharms;
	
	public int CurPet {
		get { return curPet; }
		set { 
			curPet = value;
			SaveDataManager.SavePlayerData();
		}
	}
	public int PetOrbs {
		get { return petOrbs; }
		set { 
			petOrbs = value;
			SaveDataManager.SavePlayerData();
		}
	}

	public PetInfo ()
    {
        Init();
    }

    public void Init ()
	{
		int arrayCount = 0;

		if ( petLevels == null )
			petLevels = new List<int>();
		
		arrayCount = Game.Data.pets.petData.Length - petLevels.Count;
		if ( arrayCount > 0 ) {
			for (int i = 0; i < arrayCount; ++i) {
				petLevels.Add(0);
			}
		}


		if ( petXP == null )
			petXP = new List<int>();
		
		arrayCount = Game.Data.pets.petData.Length - petXP.Count;
		if ( arrayCount > 0 ) {
			for (int i = 0; i < arrayCount; ++i) {
				petXP.Add(0);
			}
		}


		if ( petCharms == null )
			petCharms = new List<int>();
		
		arrayCount = Game.Data.petCharms.petCharmData.Length - petCharms.Count;
		if ( arrayCount > 0 ) {
			for (int i = 0; i < arrayCount; ++i) {
				petCharms.Add(0);
			}
		}
	}
}
