/*
 * Computes the player's bonus tiers from progress and sums the attribute bonuses of active tiers.
 * Progress means owned gear, spells at max level, or login streak, each checked against per-bonus
 * thresholds. Statuses are cached in bonusStatus, which is built on first read and never refreshed
 * by itself, so progress changes show only after CacheBonusStatus runs again. Bonus indexes are
 * cast to E.PlayerBonuses, so bonusData order must follow that enum.
 */
using UnityEngine;

public class BonusManager
{
  private int[] bonusStatus;

  public BonusManager()
  {
  }

  public void CacheBonusStatus()
  {
    bonusStatus = new int[Game.Data.bonuses.bonusData.Length];
    for (int i = 0; i < bonusStatus.Length; i++)
    {
      bonusStatus[i] = GetBonusStatus((E.PlayerBonuses)i);
    }
  }

  public int GetActiveBonusCount()
  {
    if (bonusStatus == null)
    {
      CacheBonusStatus();
    }

    int result = 0;
    for (int i = 0; i < bonusStatus.Length; i++)
    {
      if (bonusStatus[i] > 0) result++;
    }
    return result;
  }

  public int GetCachedBonusStatus(E.PlayerBonuses bonus)
  {
    if (bonusStatus == null)
    {
      CacheBonusStatus();
    }
    return bonusStatus[(int)bonus];
  }

  public BonusDef GetBonusDef(int id)
  {
    return Game.Data.bonuses.bonusData[id];
  }

  public BonusDef GetBonusDef(E.PlayerBonuses bonus)
  {
    return Game.Data.bonuses.bonusData[(int)bonus];
  }

  public int GetBonusStatus(E.PlayerBonuses bonus)
  {
    int value = 0;
    int reqValue = 0;
    BonusDef def = GetBonusDef(bonus);
    switch (def.bonus)
    {
      case E.PlayerBonuses.Gear:
        for (int i = 0; i < Game.PlayerM.CurPlayer.ownedGear.Count; i++)
        {
          if (Game.PlayerM.CurPlayer.ownedGear[i] == true)
          {
            reqValue++;
          }
        }
        break;
      case E.PlayerBonuses.Spells:
        for (int i = 0; i < Game.PlayerM.CurPlayer.ownedSpells.Count; i++)
        {
          SpellDef spell = Game.SpellM.GetSpellById(i);
          if (Game.PlayerM.CurPlayer.ownedSpells[i] >= spell.GetMaxLevel())
          {
            reqValue++;
          }
        }
        break;
      case E.PlayerBonuses.Logins:
        // A player just made by the constructor (an erased slot, saved before InitAll) has no
        // login info yet.
        reqValue = Game.PlayerM.CurPlayer.LoginInfo == null ? 0 : Game.PlayerM.CurPlayer.LoginInfo.LoginStreak;
        break;
    }

    // value becomes the index of the highest threshold reached, and reaching the last threshold
    // jumps to 4. Example: with reqValues [1,5,10], a count of 6 gives 1 and a count of 10 gives
    // 4. Meeting only the first threshold gives 0, the same as meeting none.
    for (int i = 0; i < def.reqValues.Length; i++)
    {
      if (reqValue >= def.reqValues[i])
      {
        value = i;
        if (reqValue >= def.reqValues[def.reqValues.Length - 1])
        {
          value = 4;
        }
      }
    }

    // A bonus tied to a key item stays at 0 until that item has a level above 0.
    if (def.requireKeyItem != -1 && Game.KeyItemM.GetKeyItemLevel(def.requireKeyItem) == 0)
    {
      value = 0;
    }

    return value;
  }

  public float GetAttribValue(E.Attribs attrib)
  {
    float toReturn = 0;
    for (int i = 0; i < Game.Data.bonuses.bonusData.Length; i++)
    {
      BonusDef def = Game.Data.bonuses.bonusData[i];
      if (def.enabled
        && def.attribs != null
        && def.attribs.Length > 0
        && GetCachedBonusStatus(def.bonus) > 0)
      {
        for (int j = 0; j < def.attribs.Length; j++)
        {
          if (def.attribs[j] == attrib)
          {
            // Rows of attribValues follow attribs and columns follow status, so the status must be
            // a valid column (up to 4). Status 0 never adds because of the check above.
            toReturn += def.attribValues[j, GetCachedBonusStatus(def.bonus)];
          }
        }
      }
    }

    return toReturn;
  }
}
