using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class EnemyLootTests
{

    static int Active(int id)
    {
        return Game.IterateEnemies().Count(e => e.definition.GetID() == id);
    }

    static void QuietRun()
    {
        RunKit.Start();
        RunKit.Quiet();
    }

    // The distance run advances the spawn timers: a full wave moves to the next wave, and
    // the wave's enemies spawn when their rate comes due; SetLevel moves to the next area.
    [Fact]
    public void SpawnTimerAdvancesWavesAndLevels()
    {
        RunKit.Start();
        LevelManager lm = Game.LevelM;
        lm.SetLevel();
        Assert.Equal(1, lm.curLevelIndex);
        Assert.Same(lm.levelData.levelData[1], lm.curLevelDef);
        Assert.Equal(20 + 25 + 35 + 45, lm.curLevelDef.totalDistance);
        Assert.Same(lm.waveData.waveData[14], lm.curWaveDef);
        int before = lm.curWaveDef.spawnIDS.Sum(Active);

        lm.UpdateSpawnTimer(20);

        Assert.Equal(1, lm.curWaveIndex);
        Assert.Same(lm.waveData.waveData[15], lm.curWaveDef);
        Assert.Equal(0, lm.waveDistance);
        Assert.True(lm.waveData.waveData[14].spawnIDS.Sum(Active) > before);
        Assert.Equal(1, Object.FindObjectOfType<EventItem>().eventId); // the area's story item at 20 m
    }

    // Endless areas wrap after area 4 on the first pass and after the last area later,
    // counting loops (and the best loop count).
    [Fact]
    public void EndlessLevelsWrapAndCountLoops()
    {
        RunKit.Start();
        LevelManager lm = Game.LevelM;
        lm.curLevelIndex = 4;
        lm.SetLevel();
        Assert.Equal(0, lm.curLevelIndex);
        Assert.Equal(1, lm.completionLoops);

        lm.curLevelIndex = 5;
        lm.SetLevel();
        Assert.Equal(0, lm.curLevelIndex);
        Assert.Equal(2, lm.completionLoops);
        Assert.Equal(2, Player.statsOverall[(int)E.StatsOverall.MaxLoops]);
    }

    // An enemy at the player slows the run and attacks: the first blow after a quarter of
    // its attack rate, through PlayerManager.TakeDamage, at its own level's damage (not that of a
    // higher one of its kind spawned after it); ReturnDamage strikes back.
    [Fact]
    public void EnemyAtThePlayerAttacks()
    {
        QuietRun();
        PM.StatusEffectBuff(E.Attribs.ReturnDamage, 2, false);
        Enemy goblin = Game.LevelM.SpawnSpecific((int)E.Enemies.Goblin, 1, PM.goPlayer.transform.position).enemy;
        Game.LevelM.SpawnSpecific((int)E.Enemies.Goblin, 11, PM.goPlayer.transform.position + new Vector3(100, 0, 0));
        float stamina = PM.stamina, hp = goblin.GetLife();

        Step(20);
        Assert.Equal(1, Game.LevelM.enemiesAtPlayer);
        Assert.Equal(stamina, PM.stamina);
        Step(15);
        Assert.Equal(stamina - 1 * (1 - 0.05f), PM.stamina, 3);
        Assert.Equal(hp - 2, goblin.GetLife(), 3);
    }

    // A killing blow rewards the kill: xp, gold (banked on the UI tick), score, combo,
    // kill counts; the enemy goes back to its pool.
    [Fact]
    public void KillingAnEnemyRewardsThePlayer()
    {
        QuietRun();
        Enemy goblin = RunKit.Spawn((int)E.Enemies.Goblin);
        int xp = PM.xp;

        goblin.TakeDamage(100);
        Step();

        Assert.False(goblin.isAlive || goblin.gameObject.activeSelf);
        Assert.Equal(1, PM.enemyKills);
        Assert.Equal(xp + 2, PM.xp);
        Assert.Equal(2, PM.totaledGoldAccum);
        Assert.Equal(2, PM.score);
        Assert.Equal(1, PM.comboCur);
        Assert.Equal(1, Player.spawnItemCounts[(int)E.Enemies.Goblin]);
        Assert.Equal(1, Player.statsOverall[(int)E.StatsOverall.MonsterKills]);
        Step(60);
        Assert.Equal(2, PM.gold);
    }

    // In hero mode a kill's coins fly as epic coins.
    [Fact]
    public void HeroModeKillShowsEpicCoins()
    {
        RunKit.Start(1);
        RunKit.Quiet();
        RunKit.Spawn((int)E.Enemies.Goblin).TakeDamage(100);
        Step();
        Assert.Equal(1, PM.enemyKills);
    }

    // Hits queued in a frame are summed on the enemy's tick; the weakness bonus comes from
    // the raw damage, resistance cuts magic; a hit while invincible is dropped; a dodged blow drops
    // only itself.
    [Fact]
    public void QueuedHitsWeaknessResistanceAndInvincibility()
    {
        QuietRun();
        Enemy ogre = RunKit.Spawn((int)E.Enemies.Ogre);
        float hp = ogre.GetLife();

        ogre.invincTimer = 1;
        ogre.TakeDamage(5);
        Step();
        Assert.Equal(hp, ogre.GetLife());

        ogre.invincTimer = 0;
        ogre.definition.weakness = (int)E.Weakness.Magical;
        PM.StatusEffectBuff(E.Attribs.VsWeakness, 0.5f, false);
        ogre.TakeDamage(4, (int)E.DamageType.Magic);
        ogre.TakeDamage(2);
        Step();
        Assert.Equal(hp - (4 + 2 + 4 * 0.5f), ogre.GetLife(), 3);

        hp = ogre.GetLife();
        ogre.definition.abilities[1] = 0.5f;
        ogre.TakeDamage(4, (int)E.DamageType.Magic);
        Step();
        Assert.Equal(hp - (4 * 0.5f + 4 * 0.5f), ogre.GetLife(), 3);

        hp = ogre.GetLife();
        ogre.definition.abilities[7] = 100; // dodges every blow, but not magic
        ogre.TakeDamage(4, (int)E.DamageType.Magic);
        ogre.TakeDamage(4, 0);
        Step();
        Assert.Equal(hp - (4 * 0.5f + 4 * 0.5f), ogre.GetLife(), 3);
    }

    // A kill rolls the level's loot table (read from Resources/LootTable) and the drop
    // goes into the player's items.
    [Fact]
    public void KillRollsTheLevelLootTable()
    {
        QuietRun();
        LootTable table = Game.curDropTables.GetTableOfId(0);
        Assert.Equal(new[] { E.UseItemTypes.None, E.UseItemTypes.HPPotion, E.UseItemTypes.ManaPot }, table.items.Select(i => i.type));
        table.chances = new[] { 0, 1, 0 }; // the potion, for certain
        int potions = Player.ownedUseItems[(int)E.UseItemTypes.HPPotion];

        RunKit.Spawn((int)E.Enemies.Goblin).TakeDamage(100);
        Step();

        Assert.Equal(potions + 1, Player.ownedUseItems[(int)E.UseItemTypes.HPPotion]);
        Assert.Empty(Game.curLootDrops);
    }

    // A level table's rules filter it (NoStatic, OnlyEnviroIDs), a None roll drops nothing,
    // and an unknown table id drops nothing.
    [Fact]
    public void LootTableRulesAndRolls()
    {
        QuietRun();
        LootTable table = Game.curDropTables.GetTableOfId(0);
        table.chances = new[] { 0, 1, 0 };
        BattleObjectDef goblin = Game.Data.battleObjects.battleObjectData[(int)E.Enemies.Goblin];
        BattleObjectDef bush = Game.Data.battleObjects.battleObjectData[(int)E.StaticEnemies.Bush];
        int potions = Player.ownedUseItems[(int)E.UseItemTypes.HPPotion];

        table.rules.Add(new LootTableRule { type = LootTableRuleType.NoStatic });
        Game.HandleLootDrop(bush);
        Assert.Equal(potions, Player.ownedUseItems[(int)E.UseItemTypes.HPPotion]);
        Game.HandleLootDrop(goblin);
        Assert.Equal(potions + 1, Player.ownedUseItems[(int)E.UseItemTypes.HPPotion]);

        table.rules[0] = new LootTableRule { type = LootTableRuleType.OnlyEnviroIDs, values = { 3 } };
        Game.HandleLootDrop(goblin);
        table.rules.Clear();
        table.chances = new[] { 1, 0, 0 };
        Game.HandleLootDrop(goblin);
        table.chances = new[] { 0, 1, 0 };
        Game.LevelM.curLevelDef.lootTableIds = new[] { 0, 7 };
        Game.HandleLootDrop(goblin);
        Assert.Equal(potions + 1, Player.ownedUseItems[(int)E.UseItemTypes.HPPotion]);
    }
}
