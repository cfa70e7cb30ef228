using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class for all buffs and debuffs both for player and creatures
/// </summary>
public class StatusEffectManager
{
    public StatusEffectData statusEffectData = new StatusEffectData();

	public StatusEffectManager()
    { }

    /// <summary>
    /// Get effect definition by id
    /// </summary>
    public StatusEffectDef GetEffectByID(int id, bool creatureEffect = true)
    {
        // Creature and player effects are separate tables indexed directly by id. The default is
        // the creature table.
        if(creatureEffect)
            return statusEffectData.creatureEffectData[id];
        else
            return statusEffectData.playerEffectData[id];
    }

    /// <summary>
    /// Check how many current effects (or only positive ones) the player has
    /// </summary>
    public int GetPlayerEffectCount(bool positiveOnly = false)
    {
        int c = 0;
        for (int i = 0; i < Game.PlayerM.curStatusEffects.Count; i++)
        {
            // ignore negative effects?
            if ((!Game.PlayerM.curStatusEffects[i].isNegative && positiveOnly) || !positiveOnly)
                c++;
        }
        return c;
    }
	
    /// <summary>
    /// Create a clone for a status effect
    /// </summary>
	private StatusEffectDef CreateEffect(int id, bool creatureEffect = true)
    {
        // A fresh instance gets its own timeRemaining. The effects, attribs and values arrays are
        // shared with the definition, so changing them on an instance changes the definition too.
        StatusEffectDef newEff = new StatusEffectDef();
        StatusEffectDef baseEff = GetEffectByID(id, creatureEffect);
        newEff.name = baseEff.name;
        newEff.effects = baseEff.effects;
        newEff.attribs = baseEff.attribs;
        newEff.values = baseEff.values;
        newEff.desc = baseEff.desc;
        newEff.duration = baseEff.duration;
        newEff.id = baseEff.id;
        newEff.timeRemaining = baseEff.duration;
        newEff.isNegative = baseEff.isNegative;
        newEff.permanent = baseEff.permanent;
        newEff.isPercent = baseEff.isPercent;

        return newEff;
    }

    /// <summary>
    /// Add or update creature effect
    /// </summary>
    public void AddCreatureEffect(Enemy enemy, int effectId)
    {
        if (enemy != null)
        {
            // we already have the effect - update it
            for (int i = 0; i < enemy.curStatusEffects.Count; i++)
            {
                if (enemy.curStatusEffects[i].id == effectId)
                {
                    // Reapplying extends by one full duration. Example: 3 s left with a duration
                    // of 5 gives 8. Attributes are not applied again, so stacking never compounds
                    // the stat change.
                    enemy.curStatusEffects[i].timeRemaining += enemy.curStatusEffects[i].duration;
                    return;
                }
            }

            // add new buff
            enemy.curStatusEffects.Add(CreateEffect(effectId));

            // apply adjustments to the attribs that are affected
            for (int j = 0; j < GetEffectByID(effectId).effects.Length; j++)
            {
                // The adjustments come from the definition and are applied once per new instance.
                enemy.SetAttribute(GetEffectByID(effectId).effects[j], GetEffectByID(effectId).values[j], GetEffectByID(effectId).isPercent);
            }
        }
    }

    /// <summary>
    /// Removes a negative effect from an enemy
    /// </summary>
    public void RemoveCreatureEffect(Enemy enemy, int index)
    {
        StatusEffectDef effect = enemy.curStatusEffects[index];
        enemy.curStatusEffects.RemoveAt(index);

        for (int i = 0; i < effect.effects.Length; i++)
        {
            // The trailing true reverses the adjustment made when the effect was added.
            enemy.SetAttribute(effect.effects[i], effect.values[i], effect.isPercent, true);
        }
    }

    /// <summary>
    /// Adds/updates a player effect
    /// </summary>
    public void AddPlayerEffect(int effectId, bool checkResist = true)
    {
        // check if negative effect and resist it if we can
        if (checkResist && GetEffectByID(effectId, false).isNegative)
            if (Game.PlayerM.ResistAilmentCheck()) return;

        // A negative effect may be resisted and never applied. Passing checkResist false forces it
        // on.
        for (int u = 0; u < Game.PlayerM.curStatusEffects.Count; u++)
        {
            if (Game.PlayerM.curStatusEffects[u].id == effectId)
            {
                // Same stacking rule as for creatures: time is extended and stats are not
                // reapplied.
                Game.PlayerM.curStatusEffects[u].timeRemaining += Game.PlayerM.curStatusEffects[u].duration;
                return;
            }
        }

        Game.PlayerM.curStatusEffects.Add(CreateEffect(effectId, false));

        // turn on any graphic FX of the effect
        CheckHasFXGraphic(GetEffectByID(effectId, false), true);

        // apply adjustments to the attribs that are affected
        for (int j = 0; j < GetEffectByID(effectId, false).attribs.Length; j++)
            Game.PlayerM.StatusEffectBuff(GetEffectByID(effectId, false).attribs[j],
                GetEffectByID(effectId, false).values[j],
                GetEffectByID(effectId, false).isPercent);
    }

    /// <summary>
    /// Remove a player effect
    /// </summary>
    /// <param name="index">index of effect in effects list</param>
    /// <param name="all">remove all effects</param>
    /// <param name="positiveOnly">check if we remove only positive effects</param>
    public void RemovePlayerEffect(int index, bool all = false, bool positiveOnly = false)
    {
        if (all)
        {
            // The i-- keeps the index on the element that slid into the removed slot.
            for (int i = 0; i < Game.PlayerM.curStatusEffects.Count; i++)
            {
                StatusEffectDef effect = Game.PlayerM.curStatusEffects[i];
                if ((positiveOnly && !effect.isNegative) || !positiveOnly)
                {
                    for (int j = 0; j < effect.attribs.Length; j++)
                        Game.PlayerM.StatusEffectBuff(effect.attribs[j], effect.values[j], effect.isPercent, true);

                    CheckHasFXGraphic(effect, false);
                    Game.PlayerM.curStatusEffects.RemoveAt(i);
                    i--;
                }
            }
        }
        else
        {
            // remove the effect
            StatusEffectDef effect = Game.PlayerM.curStatusEffects[index];

            // apply all adjustments for attribs that are affected
            for (int j = 0; j < effect.attribs.Length; j++)
                Game.PlayerM.StatusEffectBuff(effect.attribs[j], effect.values[j], effect.isPercent, true);
            CheckHasFXGraphic(effect, false);
            Game.PlayerM.curStatusEffects.RemoveAt(index);
        }
    }

    /// <summary>
    /// Check if status effect has graphic FX (remove it if needed)
    /// </summary>
    public void CheckHasFXGraphic(StatusEffectDef effect, bool turnOn)
    {
        for (int j = 0; j < effect.attribs.Length; j++)
        {
            // Dodge and Haste flags follow turnOn. Poison and Goo flags are only ever cleared
            // here, never set.
            if (effect.attribs[j] == E.Attribs.Dodge)
                Game.PlayerM.Controller.IsDodge = turnOn;
        }
        if (effect.name == "Haste") { Game.PlayerM.Controller.IsHaste = turnOn; }
        if (effect.id == (int)E.PlayerStatusEffects.Poison) { Game.PlayerM.Controller.IsPoisoned = false; }
        if (effect.id == (int)E.PlayerStatusEffects.Goo) { Game.PlayerM.Controller.IsGooed = false; }
    }

    /// <summary>
    /// Remove a negative effect or all of them (by -1)
    /// </summary>
    public void RemovePlayerNegativeEffect(int id = -1)
    {
        int c = 0;
        for (int i = 0; i < Game.PlayerM.curStatusEffects.Count; i++)
        {
            StatusEffectDef eff = Game.PlayerM.curStatusEffects[i];
            if (eff.isNegative)
            {
                // An id of -1 removes every negative effect.
                if (eff.id == id || id == -1)
                {
                    CheckHasFXGraphic(eff, false);
                    // reset all the attribute modifications
                    for (int j = 0; j < eff.attribs.Length; j++)
                        Game.PlayerM.StatusEffectBuff(eff.attribs[j], eff.values[j], eff.isPercent, true);

                    // remove the effect
                    Game.PlayerM.curStatusEffects.RemoveAt(i);
                    c++; i--;
                }
            }
        }
    }

    /// <summary>
    /// Create a custom effect - used by some spells, or consumable effects
    /// </summary>
    public StatusEffectDef CreateCustomEffect(E.Attribs attrib, float duration, float value, bool isPercent = false, string name = "Custom", E.StatusEffects effects = E.StatusEffects.None, bool isNegative = false)
    {
        StatusEffectDef eff = new StatusEffectDef();
        eff.name = name;
        eff.attribs = new E.Attribs[] { attrib };
        eff.values = new float[] { value };
        eff.desc = "Custom effect";
        eff.duration = duration;
        // Custom effects use id -1, so they never match a table effect looked up by id.
        eff.id = -1;
        eff.timeRemaining = duration;
        eff.isNegative = isNegative;
        eff.isPercent = isPercent;
        // effects is left unset when None. An enemy custom effect reads effects[0], so it needs
        // this set.
        if (effects != E.StatusEffects.None) { eff.effects = new E.StatusEffects[] { effects }; }

        // FX flags are switched on at creation, before the effect is added to anyone.
        CheckHasFXGraphic(eff, true);

        return eff;
    }

    /// <summary>
    /// Add a custom buff or debuff to the player or enemy (by enemy)
    /// </summary>
    public void AddCustomEffect(StatusEffectDef effect, Enemy enemy = null)
    {
        // A null enemy targets the player. Each call adds a new entry, with no stacking check.
        if (enemy == null)
        {
            Game.PlayerM.curStatusEffects.Add(effect);
            Game.PlayerM.StatusEffectBuff(effect.attribs[0], effect.values[0], effect.isPercent);
        }
        else
        {
            enemy.curStatusEffects.Add(effect);
            enemy.SetAttribute(effect.effects[0], effect.values[0], effect.isPercent, false);
        }
    }
}
