/*
 * Tracks the current player's progress toward each achievement and grants each achievement's
 * reward once its goal is met. Progress is kept as a float per achievement in the player's
 * progress array, and a 0/1 flag in achievementRewarded records whether the reward was paid.
 * UpdateProgress and ResetProgress change only achievements still below their goal. RewardCheck
 * runs after updates and calls Reward at most once per achievement, because Reward sets the flag.
 * CheckProgress turns raw progress into a fraction from 0 to 1 that every other method compares
 * against 1.
 */
using UnityEngine;

public class AchievementManager
{
  public AchievementData achievementData = new AchievementData();

  public AchievementManager()
  {
  }

  public AchievementDef GetAchievementDefByID(int id)
  {
    return achievementData.achievementData[id];
  }

  /// <summary>
  /// With specificID -1, zeroes the progress of every unfinished achievement whose goal type
  /// matches. Otherwise it zeroes only that id and ignores type. Completed achievements keep their
  /// progress.
  /// </summary>
  public void ResetProgress(int type, int specificID = -1)
  {
    if (specificID == -1)
    {
      for (int i = 0; i < achievementData.achievementData.Length; i++)
      {
        AchievementDef def = achievementData.achievementData[i];
        if (def.GetGoalType() == type)
        {
          if (CheckProgress(def) < 1)
          {
            Game.PlayerM.CurPlayer.achievementProgress[i] = 0;
          }
        }
      }
    }
    else
    {
      AchievementDef def = achievementData.achievementData[specificID];
      if (CheckProgress(def) < 1)
      {
        Game.PlayerM.CurPlayer.achievementProgress[specificID] = 0;
      }
    }
  }
  
  /// <summary>
  /// When def is given, only that achievement changes: value is added, or it overwrites progress
  /// when forceEqualValue is set. Example: progress 3, goal 5, value 2 gives 5, a fraction of 1,
  /// and RewardCheck pays out.
  /// </summary>
  public void UpdateProgress(int type = -1, float value = 0, int subID = -1, AchievementDef def = null, bool forceEqualValue = false)
  {
    if (def != null)
    {
      if (CheckProgress(def) < 1)
      {
        Game.PlayerM.CurPlayer.achievementProgress[def.id] = forceEqualValue ? value : (Game.PlayerM.CurPlayer.achievementProgress[def.id] + value);
        RewardCheck(def);
      }
    }

    // def is not reassigned above, so this scan runs only when the caller passed no def.
    if (def == null)
    {
      for (int i = 0; i < achievementData.achievementData.Length; i++)
      {
        if(i < achievementData.achievementData.Length && i >=0)
        {
          if (Game.PlayerM.CurPlayer.achievementRewarded[i] == 0)
          {
          def = achievementData.achievementData[i];

          if (def.GetGoalType() == type)
          {
            if (CheckProgress(def) < 1)
            {
              // subID -1 matches every achievement of the type, and an achievement whose goal ID
              // is -1 accepts any subID.
              if (subID == -1 || def.GetGoalID() == subID || def.GetGoalID() == -1)
              {
                Game.PlayerM.CurPlayer.achievementProgress[def.id] = forceEqualValue ? value : (Game.PlayerM.CurPlayer.achievementProgress[def.id] + value);
              }
            }
          }

          // Runs for every unrewarded achievement, even ones whose type didn't match, so one
          // already at its goal but unpaid is rewarded here.
          RewardCheck(def);
          }
        }
      }
    }
  }

  public int GetCompletedTotal()
  {
    int total = 0;
    for (int i = 0; i < achievementData.achievementData.Length; i++)
    {
      if (CheckProgress(achievementData.achievementData[i]) >= 1)
      {
        total++;
      }
    }
    return total;
  }

  public float CheckProgress(AchievementDef def)
  {
  // Example: progress 7 with goal 10 gives 0.7, and progress 12 is clamped to 1.
  return Mathf.Min(Game.PlayerM.CurPlayer.achievementProgress[def.id] / (float)def.GetGoalQuantity(), 1f);
  }

  private void RewardCheck(AchievementDef def)
  {
    if (CheckProgress(def) >= 1 && Game.PlayerM.CurPlayer.achievementRewarded[def.id] == 0)
    {
      Reward(def);
      // Progress is 1 here, so 100 is submitted as the completion percentage.
      UnityServices.SubmitAchievement(CheckProgress(def) * 100, def.GetAchievementId(), false);
    }
  }

  /// <summary>
  /// Public, so it can be called without RewardCheck's guard. A reward type outside 0 to 6 grants
  /// nothing but still shows the unlock, sets the rewarded flag and saves.
  /// </summary>
  public void Reward(AchievementDef def)
  {
    switch (def.GetRewardType())
    {
      case 0:
        Game.PlayerM.IncreaseCurrency(E.Currency.Gold, def.GetRewardQuantity());
        break;
      case 1:
        Game.PlayerM.CurPlayer.ownedUseItems[def.GetRewardID()] = Game.PlayerM.CurPlayer.ownedUseItems[def.GetRewardID()] + def.GetRewardQuantity();
        break;
      case 2:
        Game.PlayerM.CurPlayer.specialUnlocks[def.GetRewardID()] = 1;
        break;
      case 3:
        Game.PlayerM.CurPlayer.PetInfo.PetOrbs += def.GetRewardQuantity();
        break;
      case 4:
        Game.PlayerM.IncreaseCurrency(E.Currency.Epic, def.GetRewardQuantity());
        break;
      case 5:
        Game.PlayerM.IncreaseCurrency(E.Currency.Tickets, def.GetRewardQuantity());
        break;
      case 6:
        Game.KeyItemM.AddKeyItemLevel(def.GetRewardID(), false);
        break;
    }
    Game.UI.ShowAchievementUnlocked(def);
    Game.PlayerM.CurPlayer.achievementRewarded[def.id] = 1;
    SaveDataManager.SavePlayerData(false);
  }

  public string GetRewardText(AchievementDef achievement)
  {
    // Stays empty for an unknown reward type, or when no special unlock is found for type 2.
    string reward = string.Empty;
    switch (achievement.GetRewardType())
    {
      case 0:
        reward = achievement.GetRewardQuantity().ToString() + " Gold";
        break;
      case 1:
        reward = achievement.GetRewardQuantity().ToString() + "x " + Game.UseItemM.GetItemById(achievement.GetRewardID()).name;
        break;
      case 2:
        GearDef def = Game.GearM.GetSpecialUnlock(achievement.GetRewardID());
        if (def != null)
        {
          reward = def.name;
        }
        break;
      case 3:
        reward = achievement.GetRewardQuantity().ToString() + " Pet Orbs";
        break;
      case 4:
        reward = achievement.GetRewardQuantity().ToString() + " Epic Coins";
        break;
      case 5:
        reward = achievement.GetRewardQuantity().ToString() + " Challenge Tickets";
        break;
      case 6:
        reward = Game.KeyItemM.GetKeyItemByID(achievement.GetRewardID()).name;
        break;
    }
    return reward;
  }
}
