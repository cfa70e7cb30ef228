using UnityEngine;

/// <summary>
/// Reads and changes the current player's skill levels. ownedSkills is indexed by skill id, and the
/// lookups below also index skillData.skillData by id, so a skill's id must equal its position in
/// that array.
/// </summary>
public class SkillManager
{
    public SkillData skillData = new SkillData();

    public SkillManager()
    {
    }

    /// <summary>
    /// Check if current skills meet the max for the players level
    /// (this happens when player lowers level)
    /// </summary>
    public bool CheckIfSkillsExceeed()
    {
        // Stays false when no player is loaded. Stops at the first skill whose level is above its
        // current max points.
        bool exceeded = false;

        if (Game.PlayerM.CurPlayer != null)
        {
            for (int i = 0; i < skillData.skillData.Length; i++)
            {
                if (Game.PlayerM.CurPlayer.ownedSkills[i] >
                    skillData.skillData[i].GetPropsMaxPoints())
                {
                    exceeded = true;
                    break;
                }
            }
        }

        return exceeded;
    }

    // Get Skill By Id
    public SkillDef GetSkillById(int id)
    {
        for (int i = 0; i < skillData.skillData.Length; i++)
        {
            if(skillData.skillData[i].id == id)
            {
                return skillData.skillData[i];
            }
        }

        Debug.LogError("[Error] That skill doesn't exist");
        return null;
    }

    /// <summary>
    /// Level up skillfrom skill panel
    /// </summary>
    public void AcquiredSkill(SkillDef skill)
    {
        // Does nothing once the skill is at max points or no skill points remain. The save below
        // only runs after a point has actually been spent.
        if (Game.PlayerM.CurPlayer.ownedSkills[skill.id] < skill.GetPropsMaxPoints())
        {
            if (Game.PlayerM.CurPlayer.skillPoints != 0)
            {
                Game.PlayerM.CurPlayer.ownedSkills[skill.id]++;
                Game.PlayerM.CurPlayer.skillPoints--;
            }
            else
            {
                return;
            }

            // update curr stamina if skill is health skill
            if (skill.GetPropsAttrib() == E.Attribs.MaxHP && Game.playerActive)
            {
                // A health skill also adds one point's value to current stamina right away, but
                // only while the player is active.
                Game.PlayerM.ModifyStamina(skill.GetPropsValue(), false);
            }

            // save changes
            SaveDataManager.SavePlayerData(false);
        }
    }

    /// <summary>
    /// Get skill level from skill id
    /// </summary>
    public int GetSkillLevel(int id)
    {
        return Game.PlayerM.CurPlayer.ownedSkills[id];
    }

    /// <summary>
    /// Get next level value.
    /// We use this value to figure out how much 
    /// the next skill point increase will have for the buff
    /// </summary>
    public float GetNextSkillDifference(SkillDef skill)
    {
        if (GetSkillLevel(skill.id) < skill.GetPropsMaxPoints())
        {
            // Every level adds the same per-point value, so the next step is just that value. It
            // is made positive for skills whose value is negative. Example: value -0.05 at level 2
            // of 5 gives 0.05; at 5 of 5 it gives 0.
            return Mathf.Abs(skill.GetPropsValue());
        }

        return 0;
    }

    /// <summary>
    /// Check if skill level is at maximum level
    /// </summary>
    public bool IsSkillMaxed(int id)
    {
        return GetSkillById(id).GetPropsMaxPoints() == Game.PlayerM.CurPlayer.ownedSkills[id];
    }

    /// <summary>
    /// Check if player meets skill requirements for a skill
    /// </summary>
    public bool IsSkillUnlocked(SkillDef skill)
    {
        // check if level is met
        if (Game.PlayerM.CurPlayer.level < skill.reqLevel)
            return false;

        // make sure other skill pre req are met
        for (int i = 0; i < skill.skillsReq.Length; i++)
        {
            // A prerequisite skill only counts once it is maxed, not merely learned.
            if (GetSkillLevel(skill.skillsReq[i]) < skillData.skillData[skill.skillsReq[i]].GetPropsMaxPoints())
                return false;
        }

        return true;
    }

    /// <summary>
    /// Show skill requirements
    /// </summary>
    public string GetSkillReq(SkillDef skill)
    {
        if (Game.PlayerM.CurPlayer.level < skill.reqLevel)
            return "lv. " + skill.reqLevel;

        // The level requirement is reported before any skill requirement. An empty result means
        // everything is met.
        for (int i = 0; i < skill.skillsReq.Length; i++)
        {
            if (GetSkillLevel(skill.skillsReq[i]) < skillData.skillData[skill.skillsReq[i]].GetPropsMaxPoints())
                return "'" + skillData.skillData[skill.skillsReq[i]].name + "' skill";
        }

        return string.Empty;
    }

    /// <summary>
    /// Get the final calculated value for our skill (current value based on the level)
    /// </summary>
    public float GetPlayerSkillValue(int id)
    {
        if(Game.PlayerM.CurPlayer.ownedSkills[id] > 0)
        {
            // The value grows linearly with level. Example: 2 per point at level 3 gives 6.
            return skillData.skillData[id].GetPropsValue() * Game.PlayerM.CurPlayer.ownedSkills[id];
        }

        return 0;
    }

    /// <summary>
    /// Calculate the cost of respeccing based on the number of purchased skills
    /// </summary>

    public int GetRespecCost()
    {
        // Counts 3 points per level after the first, plus bonus points, minus unspent points.
        // Example: level 5, bonus 2, unspent 4 gives 12 + 2 - 4 = 10 bought, so the cost is 10 *
        // respecCost.
        int totalSkillsBought = (Game.PlayerM.CurPlayer.level - 1) * Game.PlayerM.skillPointsLevel +
                                Game.PlayerM.CurPlayer.skillPointsBonus - Game.PlayerM.CurPlayer.skillPoints;

        return Mathf.RoundToInt(totalSkillsBought * GameDetails.respecCost);
    }

    /// <summary>
    /// Reset current player skills
    /// </summary>
    public void RespecSkills(int index = -1, bool all = false)
    {
        if (all)
        {
            for (int i = 0; i < skillData.skillData.Length; i++)
                Game.PlayerM.CurPlayer.ownedSkills[i] = 0;

            // Refunds every earned point: skillPointsLevel per level above 1, plus bonus points.
            Game.PlayerM.CurPlayer.skillPoints = Game.PlayerM.skillPointsLevel * (Game.PlayerM.CurPlayer.level - 1) + Game.PlayerM.CurPlayer.skillPointsBonus;

            // Slot 0 is kept. Equipped spells and items are cleared from slot 1 onward, which
            // needs curUseItems to be at least as long as curSpells.
            for (int i = 1; i < Game.PlayerM.CurPlayer.curSpells.Length; i++)
            {
                Game.PlayerM.CurPlayer.curSpells[i] = -1;
                Game.PlayerM.CurPlayer.curUseItems[i] = -1;
            }
        }
        else
        {
            // respec single skill
            Game.PlayerM.CurPlayer.skillPoints += Game.PlayerM.CurPlayer.ownedSkills[index];
            // Refunds only this skill's points. index must be a valid skill id when all is false.
            Game.PlayerM.CurPlayer.ownedSkills[index] = 0;
        }
    }
}
