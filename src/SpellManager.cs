using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Analytics;
using System;

// we're using spell pooling
// each time we create a spell of the same type - it looks in list of 
// all the same current spells, checks if one is inactive
// and reuses it if there is, otherwise - it creates a new one
public class SpellManager : MonoBehaviour
{
    public SpellData spellData;

    // our spell dictionaries
    private Dictionary<string, Spell> spellPrefabs;
    /// <summary>
    /// Keyed by prefab name "Spell_&lt;id&gt;". Each list holds every instance of that spell,
    /// active and inactive.
    /// </summary>
    private Dictionary<string, List<Spell>> spellPool;

    // used to scale the effects to intelligence 
    // higher the mod - less it affects magic
    private float intModDam = 50f;  
    /// <summary>
    /// Intelligence divided by these gives the bonus fraction. Example: Int 25 gives damage x1.5
    /// and duration x1.25.
    /// </summary>
    private float intModDur = 100; 

    public void Init()
    {
        spellData = new SpellData();
        spellPrefabs = new Dictionary<string, Spell>();
        spellPool = new Dictionary<string, List<Spell>>();

        // Load our spell prefabs into the dictionary
        Spell[] prefabs = Resources.LoadAll<Spell>("Prefabs/Spells");
        foreach (var prefab in prefabs)
        {
            // Keyed by asset name, so UseSpell only finds prefabs named "Spell_<id>". With
            // duplicate names, the last one loaded wins.
            spellPrefabs[prefab.name] = prefab;
        }
    }

    /// <summary>
    /// Reoder spell dictionary because the listing for some reason resets and needs reordering
    /// </summary>
    public void ReoderDictionaries()
    {
        // Drops entries Unity reports as destroyed and re-parents the rest under this manager. The
        // i-- keeps the index on the element that slid into the removed slot.
        foreach (var kvp in spellPool)
        {
            List<Spell> spellList = kvp.Value;
            for (int i = 0; i < spellList.Count; i++)
            {
                Spell spell = spellList[i];
                if (spell == null || spell.gameObject == null)
                {
                    Game.LogError("[Warning] Null spell in spells list/pool. Removing it from the list");
                    spellList.RemoveAt(i);
                    i--;
                    continue;
                }
                spell.transform.SetParent(transform);
            }
        }
    }

    /// <summary>
    /// Get spell by its ID
    /// </summary>
    public SpellDef GetSpellById(int id)
    {
        for (int i = 0; i < spellData.spellData.Length; i++)
        {
            if (spellData.spellData[i].id == id)
            {
                return spellData.spellData[i];
            }
        }

        // id == -1 when we clear an equipped spell
        if (id != -1)
        {
            Debug.LogError("[Error] That spell doesn't exist");
        }
        return null;
    }


    /// <summary>
    /// Level up a spell and deduct gold if checked
    /// </summary>
    public void AcquiredSpell(SpellDef spell, bool deductGold = false)
    {
        // Buys only up to the max level. costType 1 pays in epic currency; any other value pays
        // gold.
        if (Game.PlayerM.CurPlayer.ownedSpells[spell.id] < spell.GetMaxLevel())
        {
            if (deductGold)
            {
                // pay for spell
                if (spell.costType == (int)E.CurrencyTypes.EpicCoins)
                {
                    Game.PlayerM.DecreaseCurrency(E.Currency.Epic, spell.costLevels[spell.GetLevel()]);
                }
                else
                {
                    Game.PlayerM.DecreaseCurrency(E.Currency.Gold, spell.costLevels[spell.GetLevel()]);
                }
            }

            Game.PlayerM.CurPlayer.ownedSpells[spell.id]++;

            // Unity Analytics
            Analytics.CustomEvent("Bought Spell - " + spell.name, new Dictionary<string, object>());

            // auto-equip the spell if you haven't
            if (Game.PlayerM.CurPlayer.ownedSpells[spell.id] == 1 && GetEmptySlot() != -1 &&
                        IsSpellEquipped(spell.id) == -1)
            {
                EquipSpell(spell);
            }
        }
    }

    /// <summary>
    /// Equip the spell and save changes
    /// </summary>
    public void EquipSpell(SpellDef spell, int index = -1)
    {

        // With index -1 the spell goes to the first -1 entry, without the SpellSlots limit
        // GetEmptySlot applies. When no entry is -1, nothing is equipped or saved.
        if (index == -1)
        {
            for (int i = 0; i < Game.PlayerM.CurPlayer.curSpells.Length; i++)
            {
                if (Game.PlayerM.CurPlayer.curSpells[i] == -1)
                {
                    Game.PlayerM.CurPlayer.curSpells[i] = spell.id;

                    SaveDataManager.SavePlayerData(false);

                    // The HUD is refreshed only while it is the current panel.
                    if (Game.UI.curPanel == UIManager.Panels.HUD)
                    {
                        Game.UI.hud.SetSpellsAndItems();
                    }
                    return;
                }
            }
        }
        else
        {
            Game.PlayerM.CurPlayer.curSpells[index] = spell.id;
            SaveDataManager.SavePlayerData(false);
            if (Game.UI.curPanel == UIManager.Panels.HUD)
            {
                Game.UI.hud.SetSpellsAndItems();
            }
        }
    }

    /// <summary>
    /// Remove spell from its current slot
    /// </summary>
    public void UnEquipSpell(int index)
    {
        Game.PlayerM.CurPlayer.curSpells[index] = -1;
        SaveDataManager.SavePlayerData(false);
    }

    /// <summary>
    /// Get the level we have reached for the spell
    /// </summary>
    public int GetSpellLevel(int id)
    {
        return Game.PlayerM.CurPlayer.ownedSpells[id];
    }

    /// <summary>
    /// Get modified cost of the spell based on current character bonus
    /// </summary>
    public int GetSpellCost(int id)
    {
        // ManaCost acts as a fraction. Example: cost 20 with -0.25 gives 15. The result is never
        // below 0.
        return Mathf.RoundToInt(Mathf.Max(0, spellData.spellData[id].magicCost *
                    (1 + Game.PlayerM.GetAttribValue(E.Attribs.ManaCost, true))));
    }

    /// <summary>
    /// Get spell cooldown based on bonus modifier values
    /// </summary>
    public float GetSpellCooldown(int id)
    {
        var spellDef = Game.SpellM.GetSpellById(id);
        // Example: cooldown 2 with -0.5 gives 1. The result is never below 0.1 s.
        return Mathf.Max(
            spellDef.cooldown *
            (1 + Game.PlayerM.GetAttribValue(E.Attribs.SpellCooldown, true)),
            0.1f);
    }

    /// <summary>
    /// Check if player has enough magic for the spell to cast the spell
    /// </summary>
    public void UseSpell(int id, bool isFreeCast = false, int forceLevel = -1, bool preInstantiate = false)
    {
        // -1 is an empty slot and casts nothing.
        if (id != -1)
        {
            int magicCost = GetSpellCost(id);

            // A free cast skips both the magic check and the magic deduction.
            if (Game.PlayerM.GetMagic() >= magicCost || isFreeCast)
            {
                // Do pain damage
                if (Game.GetRule(ModeRules.PainfulMagic))
                {
                    // The PainfulMagic rule deals half the cost as pierce damage, using integer
                    // division (cost 15 deals 7). Stamina is then raised to at least 0.1.
                    Game.PlayerM.TakeDamage(new DamageDef(null, magicCost / 2, (int)E.DamageType.Special,
                                null, false, 4f));
                    Game.PlayerM.stamina = Mathf.Max(Game.PlayerM.GetStamina(), 0.1f);
                }

                // do we refund magic and stamina deduction?
                if (Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.SpellBonusHP, true), 0))
                {
                    // A successful SpellBonusHP roll restores stamina equal to the magic cost.
                    Game.PlayerM.ModifyStamina(magicCost, false);
                }


                if (!preInstantiate)
                {
                    // Pre-instantiation skips the cast animation.
                    Game.PlayerM.Controller.AnimSpell();
                }

                if (!isFreeCast)
                {
                    // calc any free usage roll
                    int randFree = UnityEngine.Random.Range(0, 100);
                    int paidMagic = (randFree < Game.PlayerM.GetAttribValue(E.Attribs.FreeCast, true)) ? 0 : magicCost;

                    if (paidMagic == 0 && magicCost > 0)
                    {
                        Game.UI.hud.ShowEffectText("Free Cast!", GameDetails.GetColor(E.Colors.CautionYellow));
                    }

                    Game.PlayerM.ModifyMagic(-paidMagic);


                    // calc if you cast the spell twice
                    // luck improves the chance
                    float randDouble = UnityEngine.Random.Range(0, 100);
                    // Luck lowers the roll by half its value. Example: luck 20 lowers it by 10,
                    // making a double cast likelier.
                    randDouble -= Game.PlayerM.GetAttribValue(E.Attribs.Luck, true) / 2;

                    if (randDouble < Game.PlayerM.GetAttribValue(E.Attribs.CopySpellChance, true) && !isFreeCast)
                    {
                        // The repeat is a free cast, so it costs nothing and cannot roll another
                        // double cast.
                        StartCoroutine(DelayedCast(id));
                    }
                }

                string prefabName = "Spell_" + id;

                // Get the spell from the pool
                Spell spell = null;

                // We're creating our spell pools at runtime
                List<Spell> spellList;
                // The first cast of a spell creates its list. MakeSpell adds to
                // spellPool[prefabName], so the list must exist before it is called.
                if (!spellPool.TryGetValue(prefabName, out spellList))
                {
                    spellPool[prefabName] = spellList = new List<Spell>();

                    Spell prefab;
                    if (spellPrefabs.TryGetValue(prefabName, out prefab))
                    {
                        spell = MakeSpell(prefab, Vector3.zero, prefabName);
                    }
                }
                else
                {
                    foreach (Spell s in spellList)
                    {
                        // Reuses the first inactive instance and skips destroyed entries.
                        if (s && s.gameObject && !s.gameObject.activeSelf)
                        {
                            spell = s;
                            s.gameObject.SetActive(true);
                            break;
                        }
                    }
                    // instantiate new spell every time if there are no inactive spells
                    Spell prefab;
                    if (!spell && spellPrefabs.TryGetValue(prefabName, out prefab))
                    {
                        spell = MakeSpell(prefab, Vector3.zero, prefabName);
                    }
                }
                if (preInstantiate)
                {
                    spell.preInstantiate = true;
                }

                // set spell values based on level (which can be modified from consumables)
                int level = forceLevel == -1 ? GetSpellById(id).GetLevel() : Mathf.Clamp(forceLevel, 0, GetSpellById(id).GetMaxLevel());
                spell.SetValues(level);

                // update stats for player
                if (!isFreeCast)
                {
                    // Free casts (random spells, double casts) don't count toward stats,
                    // achievements or quests.
                    Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.SpellsUsed]++;
                    Game.AchievementM.UpdateProgress(2, 1, -1);

                    Game.QuestM.UpdateQuestProgress(1, (int)E.QuestType.SpellUse);
                }
            }
        }
    }

    /// <summary>
    /// Stop all spells
    /// </summary>
    public void StopAllSpells()
    {
        foreach (var kvp in spellPool)
        {
            List<Spell> spellList = kvp.Value;

            for (int i = 0; i < spellList.Count; i++)
            {
                // Instances are deactivated, not destroyed, so the pool can reuse them.
                spellList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Called on level load to remove all level spells (so we don't have a spell cache);
    /// </summary>
    public void DestroyAllSpells()
    {
        foreach (var kvp in spellPool)
        {
            List<Spell> spellList = kvp.Value;

            for (int i = 0; i < spellList.Count; i++)
                Destroy(spellList[i].gameObject);

            // We don't want to try referencing them again
            spellList.Clear();
        }
    }

    private Spell MakeSpell(Spell prefab, Vector3 _pos, string prefabName)
    {
        Spell spell = Instantiate(prefab, _pos, Quaternion.identity);
        spell.transform.SetParent(transform);

        spellPool[prefabName].Add(spell);
        return spell;
    }

    /// <summary>
    /// Activates random spell (consumable has this effect)
    /// </summary>
    public void DoRandomOwnedSpell()
    {
        List<int> availableSpells = new List<int>();

        // Candidates are spell ids with a level above 0. The sound below plays even when no spell
        // is owned.
        for (int i = 0; i < Game.PlayerM.CurPlayer.ownedSpells.Count; i++)
        {
            if (Game.PlayerM.CurPlayer.ownedSpells[i] > 0)
                availableSpells.Add(i);
        }

        if (availableSpells.Count > 0)
        {
            int randomSpell = UnityEngine.Random.Range(0, availableSpells.Count);
            Game.SpellM.UseSpell(availableSpells[randomSpell], true);
        }

        Game.SoundM.Play2DSound(E.SoundList.PlayerUseSpell);
    }

    /// <summary>
    /// Check if spell is equipped
    /// </summary>
    public int IsSpellEquipped(int id)
    {
        for (int i = 0; i < Game.PlayerM.CurPlayer.curSpells.Length; i++)
        {
            if (id == Game.PlayerM.CurPlayer.curSpells[i]) { return i; }
        }

        return -1;
    }

    /// <summary>
    /// Check if player owns the spell
    /// </summary>
    public bool OwnsSpell(int id)
    {
        return Game.PlayerM.CurPlayer.ownedSpells[id] > 0;
    }

    /// <summary>
    /// Do spell 2 times
    /// </summary>
    IEnumerator DelayedCast(int id, float delay = 0.25f)
    {
        Game.UI.hud.ShowEffectText("Double Cast!", GameDetails.GetColor(E.Colors.CautionYellow));
        yield return new WaitForSeconds(delay);

        // The repeat cast is free and skips the paid-cast stats.
        UseSpell(id, true);
    }

    /// <summary>
    /// Get a spells float value based on its index/type
    /// </summary>
    public float GetSpellValue(int _spellId, int _valueIndex)
    {
        // Only indexes 1 to 5 are valid; any other value returns 0. The level used is GetLevel,
        // not forceLevel.
        switch (_valueIndex)
        {
            case 1:
                return GetSpellById(_spellId).value1[GetSpellById(_spellId).GetLevel()];
            case 2:
                return GetSpellById(_spellId).value2[GetSpellById(_spellId).GetLevel()];
            case 3:
                return GetSpellById(_spellId).value3[GetSpellById(_spellId).GetLevel()];
            case 4:
                return GetSpellById(_spellId).value4[GetSpellById(_spellId).GetLevel()];
            case 5:
                return GetSpellById(_spellId).value5[GetSpellById(_spellId).GetLevel()];
        }

        return 0;
    }

    /// <summary>
    /// Get sll spell values of a level
    /// </summary>
    public float[] GetAllSpellValues(int _spellId, int _level)
    {
        var spell = GetSpellById(_spellId);
        float[] values = { spell.value1[_level], spell.value2[_level], spell.value3[_level], spell.value4[_level], spell.value5[_level] };
        return values;
    }

    /// <summary>
    /// Modify spell duration by intelligence value
    /// </summary>
    public float GetModifiedDuration(float val)
    {
        float modifiedVal = val;
        modifiedVal += val * (Game.PlayerM.GetAttribValue(E.Attribs.Int, true) / intModDur);
        return modifiedVal;
    }

    /// <summary>
    /// Modify spell damage by intelligence value
    /// </summary>
    public float GetModifiedDamage(float val)
    {
        float modifiedVal = val;
        modifiedVal += val * (Game.PlayerM.GetAttribValue(E.Attribs.Int, true) / intModDam);
        return modifiedVal;
    }

    /// <summary>
    /// Get empty slot for a spell
    /// </summary>
    public int GetEmptySlot()
    {
        for (int i = 0; i < Game.PlayerM.CurPlayer.curSpells.Length; i++)
        {
            // A slot is usable only when its index is below the SpellSlots attribute. Example: 2
            // slots allows indexes 0 and 1.
            if (Game.PlayerM.CurPlayer.curSpells[i] == -1 && Game.PlayerM.GetAttribValue(E.Attribs.SpellSlots, true) > i)
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Count total equipped spells
    /// </summary>
    public int GetEquippedSpellCount()
    {
        int count = 0;

        // Counts only the first 3 slots, whatever the array length.
        for (int i = 0; i < 3; i++)
        {
            if (Game.PlayerM.CurPlayer.curSpells[i] != -1)
                count++;
        }

        return count;
    }
}
