using UnityEngine;

/// <summary>
/// Use items: the player's stock (PlayerDef.ownedUseItems, by item id), buying and finding them,
/// and what using one does. The items are the UseItemData rows, indexed by id.
/// </summary>
public class UseItemManager : MonoBehaviour
{
    public UseItemData useItemData = new UseItemData();

    /// <summary>
    /// The item with this id, or null (id -1 is an empty slot).
    /// </summary>
    public UseItemDef GetItemById(int id)
    {
        return Utils.GetByID(useItemData.useItemData, id, "use item");
    }

    /// <summary>
    /// The description with "[value]" and "[duration]" filled in.
    /// </summary>
    public string GetItemDesc(int id)
    {
        UseItemDef item = GetItemById(id);
        return item.desc.Replace("[value]", "[4CFF4C]" + item.props[3] + "[-]").Replace("[duration]", "[4CFF4C]" + item.props[4] + "[-]");
    }

    public int GetItemQuantity(int id)
    {
        return Game.PlayerM.CurPlayer.ownedUseItems[id];
    }

    /// <summary>
    /// The item slot holding the item, or -1.
    /// </summary>
    public int IsItemEquipped(int id)
    {
        for (int i = 0; i < Game.PlayerM.CurPlayer.curUseItems.Length; i++)
        {
            if (id == Game.PlayerM.CurPlayer.curUseItems[i]) { return i; }
        }

        return -1;
    }

    /// <summary>
    /// Seconds before the item can be used again; the ItemCooldown attribute scales it as
    /// SpellCooldown does spells.
    /// </summary>
    public float GetItemCooldown(int id)
    {
        UseItemDef item = GetItemById(id);
        return Mathf.Max(item.props[2] * (1 + Game.PlayerM.GetAttribValue(E.Attribs.ItemCooldown, true)), 0.1f);
    }

    /// <summary>
    /// Adds one to the player's stock. With deductGold it is a purchase: charged in epic coins for
    /// costType 1 and gold otherwise, reported and saved. Loot, prizes and rewards are free.
    /// </summary>
    public void BoughtItem(UseItemDef item, bool deductGold = false)
    {
        if (deductGold)
        {
            bool isEpic = item.costType == (int)E.CurrencyTypes.EpicCoins;
            ServerManager.ReportMetric(isEpic ? E.MetricType.BoughtItemEpic : E.MetricType.BoughtItemGold, item.cost);
            ServerManager.ReportMetric(E.MetricType.BoughtItemId, item.id);
            Game.PlayerM.DecreaseCurrency(isEpic ? E.Currency.Epic : E.Currency.Gold, item.cost);
        }

        Game.PlayerM.CurPlayer.ownedUseItems[item.id]++;

        if (deductGold)
        {
            SaveDataManager.SavePlayerData();
        }
    }

    /// <summary>
    /// Uses an item; id -1 (an empty slot) does nothing. A use by the player (not isFree) counts in
    /// the stats and gives the UseItemMana bonus, and with consume takes one from the stock unless
    /// an item that canBeDuped rolls ItemDupeChance. Free uses (procs, effects, run start) and
    /// items bought straight into use (consume false) leave the stock alone.
    /// </summary>
    public void UseItem(int id, bool isFree = false, bool consume = true)
    {
        if (id == -1)
        {
            return;
        }

        UseItemDef item = GetItemById(id);
        PlayerDef player = Game.PlayerM.CurPlayer;

        if (!isFree)
        {
            if (consume && !(item.canBeDuped && Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.ItemDupeChance), 0)))
            {
                player.ownedUseItems[id] = Mathf.Max(player.ownedUseItems[id] - 1, 0);
            }

            float mana = Game.PlayerM.GetAttribValue(E.Attribs.UseItemMana);
            if (mana > 0)
            {
                Game.PlayerM.ModifyMagic(mana);
            }

            player.statsOverall[(int)E.StatsOverall.ItemsUsed]++;
        }

        HandleUseItemExecution(id);
    }

    /// <summary>
    /// The daily dungeon's special item: used from its own slot, nothing taken from the stock.
    /// </summary>
    public void UseSpecialItem(int id)
    {
        UseItem(id, false, false);
    }

    /// <summary>
    /// What the item does: restores, buffs, casts or throws. Items with a battle effect
    /// (useFXPrefab) create it with their values.
    /// </summary>
    public void HandleUseItemExecution(int id)
    {
        UseItemDef item = GetItemById(id);
        PlayerManager playerM = Game.PlayerM;
        float value = item.props[3];
        float duration = item.props[4];

        switch (id)
        {
            // Restores
            case (int)E.UseItemTypes.HPPotion:
            case (int)E.UseItemTypes.HPVial:
            case 52:
            case 53:
            case 54:
                playerM.ModifyStamina(value * (1 + playerM.GetAttribValue(E.Attribs.HPPotionBonus)));
                break;
            case (int)E.UseItemTypes.ManaPot:
            case (int)E.UseItemTypes.ManaVial:
                playerM.ModifyMagic(value * (1 + playerM.GetAttribValue(E.Attribs.ManaPotionBonus)));
                break;
            case (int)E.UseItemTypes.Elixir:
                playerM.ModifyStamina(value * (1 + playerM.GetAttribValue(E.Attribs.HPPotionBonus)));
                playerM.ModifyMagic(value * (1 + playerM.GetAttribValue(E.Attribs.ManaPotionBonus)));
                break;
            case (int)E.UseItemTypes.Megalixir:
                playerM.ModifyStamina(playerM.GetAttribValue(E.Attribs.MaxHP));
                playerM.ModifyMagic(playerM.GetAttribValue(E.Attribs.MaxMana));
                Game.StatusEffectM.RemovePlayerNegativeEffect();
                break;
            case (int)E.UseItemTypes.Antidote:
                Game.StatusEffectM.RemovePlayerNegativeEffect();
                break;

            // Buffs for the item's duration
            case (int)E.UseItemTypes.WarriorsDrink:
                AddItemBuff(item, E.Attribs.Damage);
                break;
            case (int)E.UseItemTypes.MagesJuice:
                AddItemBuff(item, E.Attribs.Int);
                break;
            case (int)E.UseItemTypes.MagicalApple:
                AddItemBuff(item, E.Attribs.MaxHP);
                break;
            case (int)E.UseItemTypes.KnightsDraught:
                AddItemBuff(item, E.Attribs.Defense);
                break;
            case (int)E.UseItemTypes.WarlocksTonic:
                AddItemBuff(item, E.Attribs.ManaRegen);
                break;
            case (int)E.UseItemTypes.SmokeBomb:
                AddItemBuff(item, E.Attribs.Invincibility);
                break;

            // Gifts
            case 21:
                // Skill Point Potion
                playerM.CurPlayer.skillPoints += (int)value;
                playerM.CurPlayer.skillPointsBonus += (int)value;
                break;
            case (int)E.UseItemTypes.PetTreat:
                Game.PetM.AddXP((int)value);
                break;
            case (int)E.UseItemTypes.MagicTicket:
                playerM.IncreaseCurrency(E.Currency.Tickets, (int)value);
                break;

            // Scrolls cast their spell for free at the item's level
            case 30:
            case (int)E.UseItemTypes.MagicMissileScroll:
            case (int)E.UseItemTypes.BarrierScroll:
            case (int)E.UseItemTypes.RecoverScroll:
            case (int)E.UseItemTypes.FireballScroll:
            case (int)E.UseItemTypes.LightningScroll:
            case (int)E.UseItemTypes.EnchantScroll:
            case (int)E.UseItemTypes.KnightsSoulShard:
                Game.SpellM.UseSpell((int)item.values[0], true, (int)item.values[1]);
                break;

            // Thrown
            case (int)E.UseItemTypes.Shuriken:
            case 49:
                ThrowProjectiles("NinjaStar", item);
                break;
            case 24:
                // Doom Skull
                ThrowProjectiles("Death", item);
                break;
            case (int)E.UseItemTypes.DaggerFan:
                ThrowProjectiles("DaggerFan", item);
                break;
            case (int)E.UseItemTypes.Bomb:
                // MegaBombChance turns a bomb into a mega bomb.
                LaunchBomb(Utils.RollChance(playerM.GetAttribValue(E.Attribs.MegaBombChance), 0) ? "MegaBomb" : "Bomb");
                break;
            case (int)E.UseItemTypes.MegaBomb:
                LaunchBomb("MegaBomb");
                break;
            case 29:
                // Holy Bomb
                LaunchBomb("HolyBomb");
                break;
            case (int)E.UseItemTypes.BombBrigade:
                DropBombBrigade(item);
                break;
            case 51:
                LaunchBoomerang("BoomerangBasic");
                break;
            case 60:
                LaunchBoomerang("Boomerang");
                break;

            // Climate: the freeze or thirst meter drops by the value
            case (int)E.UseItemTypes.WaterSkin:
            case 62:
            case (int)E.UseItemTypes.SunStone:
            case 64:
                EnviroEffect.curAmount = Mathf.Max(EnviroEffect.curAmount - value, 0);
                break;

            default:
                if (!string.IsNullOrEmpty(item.useFXPrefab))
                {
                    Game.BattleEffectM.CreateBattleEffect(item.useFXPrefab, item.values, Game.PlayerPos);
                }
                else
                {
                    Game.LogError("[UseItemManager] Item has no use: " + id);
                }
                break;
        }
    }

    /// <summary>
    /// The item's value added to the attribute for its duration.
    /// </summary>
    private void AddItemBuff(UseItemDef item, E.Attribs attrib)
    {
        StatusEffectDef effect = Game.StatusEffectM.CreateCustomEffect(attrib, item.props[4], item.props[3], false, item.name);
        Game.StatusEffectM.AddCustomEffect(effect);
    }

    /// <summary>
    /// values {speed, count}: count projectiles from the player toward a random enemy (straight up
    /// without one), fanned 15 degrees apart. Damage is the item's value plus ThrowingDamage.
    /// </summary>
    private void ThrowProjectiles(string projName, UseItemDef item)
    {
        float damage = item.props[3] + item.props[3] * Game.PlayerM.GetAttribValue(E.Attribs.ThrowingDamage);
        int count = (int)item.values[1];

        float angle = 0;
        Enemy enemy = Game.GetRandomEnemy(true);
        if (enemy != null)
        {
            Vector3 dir = (enemy.transform.position - Game.PlayerPos).normalized;
            angle = Quaternion.FromToRotation(Vector3.up, dir).eulerAngles.z;
        }

        for (int i = 0; i < count; i++)
        {
            float spread = (i - (count - 1) / 2f) * 15f;
            Projectile proj = Game.GetProjectile(projName, Game.PlayerPos, Quaternion.Euler(0, 0, angle + spread));
            proj.SetValues(item.values[0], damage, 0, null, null, false, 1, "Enemy", 5f);
        }
    }

    /// <summary>
    /// A pooled bomb; it aims and explodes by itself.
    /// </summary>
    private void LaunchBomb(string bombName)
    {
        ObjectLauncher bomb = Game.GetGeneric<ObjectLauncher>(bombName, Game.PlayerPos, Quaternion.identity);
        Game.AddGenericCleanup(bomb, bombName);
    }

    /// <summary>
    /// values {bombs, explosion size}: bombs dropped from the top at random spots. MegaBombChance
    /// makes it the mega brigade.
    /// </summary>
    private void DropBombBrigade(UseItemDef item)
    {
        string brigadeName = Utils.RollChance(Game.PlayerM.GetAttribValue(E.Attribs.MegaBombChance), 0) ? "MegaBombBrigade" : "BombBrigade";
        float damage = item.props[3] + item.props[3] * Game.PlayerM.GetAttribValue(E.Attribs.BombDamage);
        for (int i = 0; i < (int)item.values[0]; i++)
        {
            Vector3 pos = new Vector3(Random.Range(Game.boundsSpells.min.x, Game.boundsSpells.max.x), Game.boundsSpells.max.y, 0);
            BombBrigade bomb = Game.GetGeneric<BombBrigade>(brigadeName, pos, Quaternion.identity);
            bomb.SetValues(damage, 9, Random.Range(0.75f, 1.25f), item.values[1]);
            Game.AddGenericCleanup(bomb, brigadeName);
        }
    }

    private void LaunchBoomerang(string boomerangName)
    {
        BoomerangLauncher boomerang = Game.GetGeneric<BoomerangLauncher>(boomerangName, Game.PlayerPos, Quaternion.identity);
        Game.AddGenericCleanup(boomerang, boomerangName);
    }
}
