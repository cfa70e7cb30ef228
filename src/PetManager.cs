using UnityEngine;

/// <summary>
/// Pets: buying, leveling, equipping, and the equipped pet's companion object in a run. The saved
/// state is the current player's PetInfo; the pets are PetData rows and their charms PetCharmData
/// rows, both indexed by id.
/// </summary>
public class PetManager
{
    /// <summary>
    /// The equipped pet's object while a run is on; null otherwise.
    /// </summary>
    public GameObject curPetGO;

    public PetManager()
    {
    }

    private PetInfo CurPetInfo
    {
        get { return Game.PlayerM.CurPlayer.PetInfo; }
    }

    public PetDef GetPetByID(int id)
    {
        return Utils.GetByID(Game.Data.pets.petData, id, "pet");
    }

    public PetCharmDef GetPetCharmByID(int id)
    {
        return Utils.GetByID(Game.Data.petCharms.petCharmData, id, "pet charm");
    }

    /// <summary>
    /// The equipped pet, or null when none is.
    /// </summary>
    public PetDef GetEquippedPetDef()
    {
        return GetPetByID(CurPetInfo.CurPet);
    }

    public void EquipPet(int id)
    {
        CurPetInfo.CurPet = id;
    }

    public void UnequipPet()
    {
        CurPetInfo.CurPet = (int)E.Pets.None;
    }

    /// <summary>
    /// Takes a pet from level 0 to 1. Charged in gold, or epic coins for costType 1, unless
    /// removeCurrency is false.
    /// </summary>
    public void BuyPet(int id, bool removeCurrency = true)
    {
        PetDef pet = GetPetByID(id);
        if (pet.GetLevel() > 0)
        {
            return;
        }

        if (removeCurrency)
        {
            ServerManager.ReportMetric(E.MetricType.BoughtPetGold, pet.cost);
            if (pet.costType == (int)E.CurrencyTypes.EpicCoins)
            {
                Game.PlayerM.DecreaseCurrency(E.Currency.Epic, pet.cost);
            }
            else
            {
                Game.PlayerM.DecreaseCurrency(E.Currency.Gold, pet.cost);
            }
        }

        CurPetInfo.petLevels[id] = 1;
        CurPetInfo.petXP[id] = 0;
        SaveDataManager.SavePlayerData();
    }

    /// <summary>
    /// Next level for an owned pet below max; charged upgradeCost[level - 1] pet orbs unless
    /// removeCurrency is false. The xp toward the level is used up.
    /// </summary>
    public void AddPetLevel(int id, bool removeCurrency = true)
    {
        PetDef pet = GetPetByID(id);
        if (pet.GetLevel() == 0 || pet.GetIsMaxLevel())
        {
            return;
        }

        if (removeCurrency)
        {
            Game.PlayerM.DecreaseCurrency(E.Currency.Orbs, pet.upgradeCost[pet.GetLevel() - 1]);
        }

        CurPetInfo.petLevels[id]++;
        CurPetInfo.petXP[id] = 0;
        SaveDataManager.SavePlayerData();
    }

    /// <summary>
    /// Pet xp for an owned pet below max level, kept at most at what its level needs; id -1 (None)
    /// means the equipped pet.
    /// </summary>
    public void AddXP(int amount, int id = (int)E.Pets.None)
    {
        PetDef pet = id == (int)E.Pets.None ? GetEquippedPetDef() : GetPetByID(id);
        if (pet == null || pet.GetLevel() == 0 || pet.GetIsMaxLevel())
        {
            return;
        }

        int[] xp = pet.GetXP();
        CurPetInfo.petXP[pet.id] = Mathf.Min(xp[0] + amount, xp[1]);
    }

    /// <summary>
    /// Xp still needed before the pet can be leveled; 0 or less means it can.
    /// </summary>
    public int GetXPNeeded(int id)
    {
        int[] xp = GetPetByID(id).GetXP();
        return xp[1] - xp[0];
    }

    /// <summary>
    /// Debug: every pet back to unowned, no xp, none equipped.
    /// </summary>
    public void RemovePetLevels()
    {
        for (int i = 0; i < CurPetInfo.petLevels.Count; i++)
        {
            CurPetInfo.petLevels[i] = 0;
        }
        for (int i = 0; i < CurPetInfo.petXP.Count; i++)
        {
            CurPetInfo.petXP[i] = 0;
        }
        // The setter saves.
        CurPetInfo.CurPet = (int)E.Pets.None;
    }

    /// <summary>
    /// The pet's value for valueIndex 0 to 3 at its level, plus the value of each of its charms
    /// that is on (the same sum as Pet.GetModifiedValue).
    /// </summary>
    public float GetPetValue(int id, int valueIndex)
    {
        PetDef pet = GetPetByID(id);
        float[] values;
        switch (valueIndex)
        {
            case 0: values = pet.values0; break;
            case 1: values = pet.values1; break;
            case 2: values = pet.values2; break;
            default: values = pet.values3; break;
        }

        float value = values[Mathf.Max(pet.GetLevel(), 1) - 1];
        for (int i = 0; i < pet.charmIds.Length; i++)
        {
            PetCharmDef charm = GetPetCharmByID(pet.charmIds[i]);
            if (charm.GetStatus() == (int)E.ItemStatus.Bought)
            {
                value += charm.values[valueIndex];
            }
        }

        return value;
    }

    /// <summary>
    /// Seconds between the equipped pet's actions, 0 without a pet. modified applies the
    /// PetActionRate attribute and the charms that are on, as Pet.GetModifiedTriggerRate does.
    /// </summary>
    public float GetPetCooldown(bool modified)
    {
        PetDef pet = GetEquippedPetDef();
        if (pet == null || pet.GetLevel() == 0)
        {
            return 0f;
        }

        float time = pet.effectTimes[pet.GetLevel() - 1];
        if (modified)
        {
            time *= 1 - Mathf.Clamp(Game.PlayerM.GetAttribValue(E.Attribs.PetActionRate), 0, 0.95f);
            for (int i = 0; i < pet.charmIds.Length; i++)
            {
                PetCharmDef charm = GetPetCharmByID(pet.charmIds[i]);
                if (charm.GetStatus() == (int)E.ItemStatus.Bought)
                {
                    time += charm.effectTimeModifier;
                }
            }
        }

        return time;
    }

    /// <summary>
    /// Whether the equipped pet acts at all (its time between actions is above 0).
    /// </summary>
    public bool GetDoesPetHaveAction()
    {
        return GetPetCooldown(true) > 0;
    }

    /// <summary>
    /// The player's pet button: the pet out in the run acts now.
    /// </summary>
    public void DoPetAction()
    {
        if (curPetGO == null)
        {
            return;
        }

        curPetGO.GetComponent<Pet>().PlayAnimAndDoEffect();
        Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.PetActions]++;
    }

    /// <summary>
    /// The equipped pet's attribute bonus (PetDef.attribs, indexed by attribute, as key items have).
    /// In a run it counts only while the pet is out with the player; with ignoreSpawn (outside a
    /// run) the equipped pet counts as it is.
    /// </summary>
    public float GetPetAttribValue(E.Attribs attrib, bool ignoreSpawn)
    {
        PetDef pet = GetEquippedPetDef();
        if (pet == null || pet.GetLevel() == 0 || pet.attribs == null)
        {
            return 0f;
        }
        if (!ignoreSpawn && (curPetGO == null || !curPetGO.activeSelf))
        {
            return 0f;
        }

        return pet.attribs[(int)attrib];
    }

    /// <summary>
    /// Puts the equipped, owned pet beside the player for the run, replacing any pet already out.
    /// The pet prefab under "Prefabs/Pets" is the one whose petDefID is the pet's id.
    /// </summary>
    public void SpawnPet()
    {
        DestroyPet();

        PetDef pet = GetEquippedPetDef();
        if (pet == null || pet.GetLevel() == 0)
        {
            return;
        }

        Pet[] prefabs = Resources.LoadAll<Pet>("Prefabs/Pets");
        for (int i = 0; i < prefabs.Length; i++)
        {
            if (prefabs[i].petDefID == pet.id)
            {
                curPetGO = GameResources.Instantiate(prefabs[i].gameObject, Game.PlayerPos, Quaternion.identity);
                return;
            }
        }

        Game.LogError("[PetManager] No pet prefab in Prefabs/Pets for pet id: " + pet.id);
    }

    public void DestroyPet()
    {
        if (curPetGO != null)
        {
            Object.Destroy(curPetGO);
        }
        curPetGO = null;
    }
}
