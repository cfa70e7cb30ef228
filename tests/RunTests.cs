using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// A run started as a map node starts one.
/// </summary>
public static class RunKit
{
    /// <summary>Boots (setup runs before the scene) and starts the mode as a map node would.</summary>
    public static void Start(int modeId = 0, Action<PlayerDef> player = null, bool sawTutorial = true, Action setup = null)
    {
        Boot(setup);
        PlayerDef pd = Player;
        pd.sawTutorial = sawTutorial;
        if (player != null)
        {
            player(pd);
        }
        Game.StartGame(Game.Data.gameModes.gameModeData[modeId]);
        Step();
    }

    /// <summary>
    /// After Start: no more spawns and an empty field, so only a test's own enemies act; the
    /// player's dodge roll (0..100) always loses.
    /// </summary>
    public static void Quiet()
    {
        Game.LevelM.Stop();
        Game.CleanUp();
        PM.StatusEffectBuff(E.Attribs.Dodge, -1, false);
    }

    /// <summary>An enemy of that kind, spawned at the top of the screen.</summary>
    public static Enemy Spawn(int id)
    {
        return Game.LevelM.SpawnSpecific(id).enemy;
    }
}

public class RunTests
{

    // StartGame shows the HUD, sets up the level, spawns the player, uses the loadout
    // (items, then a real cast of each spell), caches the attributes and starts the clock.
    [Fact]
    public void StartGameSpawnsPlayerAndUsesLoadout()
    {
        RunKit.Start(0, pd =>
        {
            pd.curUseItems[0] = (int)E.UseItemTypes.WarriorsDrink;
            pd.curSpells[0] = 4;
        });

        Assert.Equal(UIManager.Panels.HUD, Game.UI.curPanel);
        Assert.Same(Game.LevelM.levelData.levelData[0], Game.LevelM.curLevelDef);
        Assert.True(PM.isAlive && Game.playerActive && PM.usingFinalAttribValues);
        Assert.Equal("Player(Clone)", PM.goPlayer.name);
        Assert.Contains(PM.curStatusEffects, fx => fx.attribs[0] == E.Attribs.Damage);
        Assert.Contains(PM.curStatusEffects, fx => fx.attribs[0] == E.Attribs.MoveSpeedMax);
        Assert.True(PM.GetMagic() < PM.GetAttribValue(E.Attribs.MaxMana));
        Assert.False(Game.Clock.isPaused);

        // The drink's bonus counts once in the cached values; a rebuild during the run reads a
        // changed base and still counts the bonus once.
        float damage = PM.GetAttribValue(E.Attribs.Damage);
        PM.attribs[(int)E.Attribs.Damage] += 1;
        PM.SetAllFinalAttribValues();
        Assert.Equal(damage + 1, PM.GetAttribValue(E.Attribs.Damage));
        PM.usingFinalAttribValues = false;
        Assert.Equal(damage + 1, PM.GetAttribValue(E.Attribs.Damage));
    }

    // Each frame ticks the clock, the player, the controller and the enemies; while paused
    // only the clock runs.
    [Fact]
    public void GameLoopTicksThePlayerAndHoldsWhilePaused()
    {
        RunKit.Start();
        float dash = PM.dashTime, distance = PM.distance;
        Step(10);
        Assert.True(PM.dashTime > dash && PM.distance > distance);

        Game.Clock.Pause();
        dash = PM.dashTime;
        distance = PM.distance;
        float time = Game.Clock.time;
        Step(10);
        Assert.Equal(dash, PM.dashTime);
        Assert.Equal(distance, PM.distance);
        Assert.True(Game.Clock.time > time);
    }

    // An endless run before the tutorial skips the level; at its spot the player gets the
    // instructions, which advance only on the current step's action and then start the level.
    [Fact]
    public void TutorialStepsThroughActionsThenStartsTheLevel()
    {
        RunKit.Start(0, null, false);
        Assert.Null(Game.LevelM.curLevelDef);
        Step(200);
        Assert.Equal(UIManager.Panels.Instructions, Game.UI.curPanel);
        Assert.True(Game.instructionsActive);

        PM.Controller.ChargeAttack(2); // not the current step
        PM.Controller.ArenaAttack();
        Step(70);
        PM.Controller.ArenaBlock();
        Step(40);
        Assert.Equal(UIManager.Panels.Instructions, Game.UI.curPanel);
        PM.Controller.ChargeAttack(2);

        Assert.False(Game.instructionsActive);
        Assert.True(Player.sawTutorial);
        Assert.Equal(UIManager.Panels.HUD, Game.UI.curPanel);
        Assert.Same(Game.LevelM.levelData.levelData[0], Game.LevelM.curLevelDef);
    }

    // The controller's speed is MoveSpeedMax - Slow - 1.85 per enemy at the player; the
    // distance is the speed over distanceFactor; near the high score the flag and the cheer come.
    [Fact]
    public void DashSpeedRuleDistanceAndBestFlag()
    {
        RunKit.Start(0, pd => pd.highScore = 30);
        PM.StatusEffectBuff(E.Attribs.MoveSpeedAccel, 100, false);
        PM.StatusEffectBuff(E.Attribs.Slow, 3, false);
        PM.distance = 22;
        Game.LevelM.enemiesAtPlayer = 2;
        float run = PM.runStats[0];

        Step(1, 0.1f);

        Assert.Equal(10 - 3 - 2 * 1.85f, PM.Controller.curSpeed, 3);
        Assert.Equal(22 + 3.3f * 0.1f / 2, PM.distance, 3);
        Assert.Equal(3.3f * 0.1f / 2, PM.runStats[0] - run, 3);
        Assert.True(Game.LevelM.createdFlag);
        Assert.False(PM.didNewBestEffect);

        PM.distance = 30;
        Step();
        Assert.True(PM.didNewBestEffect);
        Assert.Equal(PlayerState.Cheer, PM.Controller.CurrentState);
    }

    // A swing's hitbox hurts the enemy it touches (once a swing; damage applied on the enemy's
    // tick), a charge attack at 1 is a quarter of ChargeDamage, the charge's area ticks ChargeAOE
    // every 0.5 s, a hit taken while the shield is up is blocked and struck back with BlockDamage,
    // and a swing's procs fire (NinjaStar throws a star).
    [Fact]
    public void AttackChargeAndBlockHurtTheEnemy()
    {
        RunKit.Start();
        RunKit.Quiet();
        Enemy ogre = RunKit.Spawn((int)E.Enemies.Ogre);
        float hp = ogre.GetLife();

        ogre.transform.position = PM.goPlayer.transform.position + new Vector3(0, 1.4f, 0); // in the swing's reach
        PM.Controller.ArenaAttack();
        Step();
        Assert.InRange(hp - ogre.GetLife(), 6 * 0.9f, 6 * 1.1f);

        hp = ogre.GetLife();
        Step(40);
        Assert.Equal(hp, ogre.GetLife()); // one hit a swing
        PM.Controller.ChargeAttack(1);
        for (int i = 0; i < 20 && ogre.GetLife() == hp; i++) // the charge flies up into the ogre
        {
            Step();
        }
        Assert.Equal(hp - 10 * 0.25f, ogre.GetLife(), 3);
        // Knocked back, the ogre can meet the charge again on its way up.
        UnityEngine.Object.Destroy(UnityEngine.Object.FindObjectOfType<ChargeAttack>().gameObject);

        hp = ogre.GetLife();
        PM.StatusEffectBuff(E.Attribs.ChargeAOE, 3, false);
        ChargeAoEDamage area = new GameObject("area").AddComponent<ChargeAoEDamage>();
        for (int i = 0; i < 35; i++)
        {
            Step();
            Send(area, "OnTriggerStay2D", ogre.collider);
        }
        Step();
        Assert.Equal(hp - 3, ogre.GetLife(), 3);

        hp = ogre.GetLife();
        float stamina = PM.stamina;
        PM.Controller.ArenaBlock();
        Step();
        Assert.True(PM.Controller.isBlocking);
        Assert.True(ogre.AttackPlayer());
        Step();
        Assert.Equal(stamina, PM.stamina);
        Assert.Equal(hp - PM.GetAttribValue(E.Attribs.BlockDamage), ogre.GetLife(), 3);
        Step(40);
        Assert.False(PM.Controller.isBlocking);

        PM.StatusEffectBuff(E.Attribs.NinjaStar, 100, false); // Ninjitsu's: every swing throws a star (item 19)
        PM.Controller.ArenaAttack();
        Step();
        Assert.Single(Game.Instance.transform.Find("ProjectilePool").GetComponentsInChildren<Projectile>(true), star => star.name == "NinjaStar"); // thrown, maybe spent on the ogre
    }

    // A challenge mode's rules: no shield, and the player takes double damage.
    [Fact]
    public void ChallengeRulesDoubleDamageAndNoBlock()
    {
        RunKit.Start(6);
        PM.Controller.ArenaBlock();
        Step();
        Assert.False(PM.Controller.isBlocking);

        float stamina = PM.stamina;
        PM.TakeDamage(new DamageDef(null, 2, (int)E.DamageType.Special));
        Assert.Equal(stamina - 4, PM.stamina, 3);
    }

    // Invincibility and dodging negate a hit, Special (and Field) damage goes straight
    // through, Defense takes at most 90% off.
    [Fact]
    public void TakeDamageNegationDirectDamageAndDefenceCap()
    {
        RunKit.Start();
        RunKit.Quiet();
        float stamina = PM.stamina;

        PM.StatusEffectBuff(E.Attribs.Invincibility, 1, false);
        Assert.True(PM.TakeDamage(new DamageDef(null, 5)));
        Assert.Equal(stamina, PM.stamina);
        PM.TakeDamage(new DamageDef(null, 5, (int)E.DamageType.Special));
        Assert.Equal(stamina - 5, PM.stamina, 3);
        PM.StatusEffectBuff(E.Attribs.Invincibility, 1, false, true);

        stamina = PM.stamina;
        PM.StatusEffectBuff(E.Attribs.Defense, 5, false);
        Assert.False(PM.TakeDamage(new DamageDef(null, 10)));
        Assert.Equal(stamina - 1, PM.stamina, 3);
        Assert.Equal(1, PM.hitByEnemyCount);

        PM.StatusEffectBuff(E.Attribs.Dodge, 200, false);
        PM.TakeDamage(new DamageDef(null, 10));
        Assert.Equal(stamina - 1, PM.stamina, 3);
        Assert.Equal(1, PM.hitByEnemyCount);
    }

    // A hit's ailments land on their chance (here certain) unless the ailment is resisted:
    // slow, poison, stun (a knock back at its start), mana burn, blind and goo.
    [Fact]
    public void TakeDamageAilmentsAndResist()
    {
        RunKit.Start();
        RunKit.Quiet();
        float[] chances = { 101, 101, 101, 101, 101, 101, 101 };
        // MBurn, Poison, Stun, Blind, Steal, Slow, Gooed
        float[] values = { 3, 1, 2, 0.5f, 0, 2, 1 };
        float magic = PM.magic;

        PM.TakeDamage(new DamageDef(null, 1, -1, chances, false, 4, values));

        Assert.Equal(magic - 3, PM.magic, 3);
        Assert.True(PM.Controller.IsSlowed && PM.Controller.IsPoisoned && PM.Controller.IsGooed);
        Assert.Equal(2, PM.Controller.stunTimer, 3);
        Assert.Equal(new[] { "Slow", "Poison", "Fog", "Goo" }, PM.curStatusEffects.Select(fx => fx.name));

        PM.StatusEffectBuff(E.Attribs.ResistAilment, 200, false);
        PM.TakeDamage(new DamageDef(null, 1, -1, chances, false, 4, values));
        Assert.Equal(4, PM.curStatusEffects.Count);
        Assert.Equal(2, PM.Controller.stunTimer, 3);
        Step();
        float stunnedAt = PM.goPlayer.transform.position.y;
        Step(10);
        Assert.True(PM.goPlayer.transform.position.y > stunnedAt); // not knocked back again
    }

    // A pickup flies to the player and is collected; gold waits for the next UI tick.
    [Fact]
    public void PickupFliesToThePlayerAndIsCollected()
    {
        RunKit.Start();
        CollectItem coin = Game.GetGeneric<CollectItem>("CollectItem", PM.goPlayer.transform.position, Quaternion.identity);
        coin.SetValue(new CollectItemDef(E.CollectItemTypes.Gold, 7, 0));
        CollectItem orb = Game.GetGeneric<CollectItem>("CollectItem", PM.goPlayer.transform.position, Quaternion.identity);
        orb.SetValue(new CollectItemDef(E.CollectItemTypes.PetOrb, 2, 0));
        int orbs = Player.PetInfo.PetOrbs;

        Step(120);
        Assert.False(coin.gameObject.activeSelf || orb.gameObject.activeSelf);
        Assert.Equal(orbs + 2, Player.PetInfo.PetOrbs);
        Assert.Equal(7, PM.gold + PM.totaledGoldAccum);
        Step(60);
        Assert.Equal(7, PM.gold);
    }

    // XP raises as many levels as it covers (3 skill points each, leftover kept); level 2
    // pauses for its tip; double XP doubles; nothing past the max level.
    [Fact]
    public void XPRaisesLevelsAndSkillPoints()
    {
        RunKit.Start();
        int points = Player.skillPoints;
        PM.ModifyXP(GameDetails.xpLevels[0] + GameDetails.xpLevels[1] + 5);
        Assert.Equal(3, Player.level);
        Assert.Equal(points + 6, Player.skillPoints);
        Assert.Equal(5, Player.xp);
        Assert.True(Game.Clock.isPaused);
        Game.PopupM.RemoveActivePopup();
        Assert.False(Game.Clock.isPaused);

        SaveDataManager.Settings.purchaseDoubleXP = true;
        PM.ModifyXP(10);
        Assert.Equal(25, Player.xp);

        Player.level = GameDetails.maxLevel + 1;
        PM.ModifyXP(1000);
        Assert.Equal(25, Player.xp);
    }

    // The level-up popup holds the clock while open; its skills button opens the skills
    // popup, its close button resumes and closes.
    [Fact]
    public void LevelUpPopupPausesAndOpensSkills()
    {
        RunKit.Start();
        GameObject popup = Game.PopupM.SetActivePopup(E.PopupList.LevelUp);
        Step();
        Assert.True(Game.Clock.isPaused);

        popup.GetComponentInChildren<ButtonLevelUpSkills>().OnClick();
        Assert.Equal("popupSkills", Game.PopupM.GetActivePopup().name);
        Game.PopupM.RemoveActivePopup(false);
        popup.GetComponentInChildren<ButtonLevelUpClose>().OnClick();
        Assert.False(Game.Clock.isPaused);
        Assert.Null(Game.PopupM.GetActivePopup());
    }

    // A fatal hit slows the player to a stop, then (no revive) wipes and ends the run on the
    // game over panel, banking the run's gold.
    [Fact]
    public void DeathWipesAndEndsTheRun()
    {
        RunKit.Start();
        PM.ModifyGold(12);
        Step(61);
        PM.TakeDamage(new DamageDef(null, 100, (int)E.DamageType.Special));
        Assert.True(PM.isDying);
        Step(300);
        Assert.False(PM.isAlive);
        Assert.False(Game.playerActive);
        Assert.Equal(UIManager.Panels.GameOver, Game.UI.curPanel);
        Assert.Equal(12, Player.CurrencyGold);
    }

    // With a revive chance the fatal hit revives the player with ReviveStamina.
    [Fact]
    public void ReviveRestoresThePlayer()
    {
        RunKit.Start();
        PM.StatusEffectBuff(E.Attribs.ReviveChance, 100, false);
        PM.StatusEffectBuff(E.Attribs.ReviveStamina, 8, false);
        PM.TakeDamage(new DamageDef(null, 100, (int)E.DamageType.Special));
        Step(60);
        Assert.True(PM.isAlive && !PM.isDying);
        Assert.Equal(1, PM.reviveCount);
        Assert.Equal(8, PM.stamina, 3);
    }

    // The pause popup holds the clock until a tap; quitting from the HUD asks first, then
    // ends the run without a revive.
    [Fact]
    public void QuitEndsTheRunAndPauseHoldsTheClock()
    {
        RunKit.Start();
        Game.PopupM.SetActivePopup(E.PopupList.Pause);
        Step();
        Assert.True(Game.Clock.isPaused);
        Input.Click();
        Step();
        Assert.False(Game.Clock.isPaused);
        Assert.Null(Game.PopupM.GetActivePopup());

        PM.StatusEffectBuff(E.Attribs.ReviveChance, 100, false);
        Find<ButtonQuit>("panelHUD/buttonQuit").OnClick();
        Confirm();
        Assert.True(PM.quitLast && PM.isDying);
        Step(300);
        Assert.Equal(0, PM.reviveCount);
        Assert.Equal(UIManager.Panels.GameOver, Game.UI.curPanel);
    }

    // Past an event distance of the meadow the next section is swapped for one of its event
    // sections (birds or rabbits), whose event fires as it reaches the bottom of the screen. A new
    // area stops the events that run.
    [Fact]
    public void MeadowSwapsInAnEventSectionThatFiresItsEvent()
    {
        RunKit.Start();
        RunKit.Quiet();
        Enviro meadow = Game.EnviroM.CurEnviro;
        meadow.CheckForEvent(11);
        int flock = 0; // birds or bunnies
        for (int i = 0; i < 60 && flock == 0; i++)
        {
            Step(10);
            flock = UnityEngine.Object.FindObjectsOfType<SpriteAnimMoveTo>().Length;
        }
        Assert.Contains(flock, new[] { 10, 6 });
        Assert.Equal(SectionType.Event, meadow.currentSection.settings.type);

        Game.Instance.FireEnviroEvent(EnviroEventType.EnemySpawn); // a monster a second for 30 s
        Step(70);
        Func<int> monsters = () => UnityEngine.Object.FindObjectsOfType<Enemy>().Length;
        int spawned = monsters();
        Game.Instance.StopAllEventCoroutines(); // as the next area does
        Step(130);
        Assert.Equal(spawned, monsters());
    }
}
