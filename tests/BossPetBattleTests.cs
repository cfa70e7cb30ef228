using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class BossPetBattleTests
{

    // Whether the animator was given that trigger (the animator stand-in keeps it).
    static bool Triggered(Animator animator, string trigger)
    {
        return ((System.Collections.Generic.Dictionary<string, object>)typeof(Animator)
            .GetField("parameters", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(animator)).ContainsKey(trigger);
    }

    static Pet Spawned()
    {
        return Game.PetM.curPetGO.GetComponent<Pet>();
    }

    // The equipped fairy comes out with the player; once its trigger time has passed it
    // plays its action, whose animation event heals the player and gives the pet 1 xp.
    [Fact]
    public void PetActsOnItsTimerThroughItsAnimationEvent()
    {
        RunKit.Start(0, pd => { pd.PetInfo.petLevels[0] = 1; pd.PetInfo.curPet = 0; });
        Pet fairy = Spawned();
        Assert.IsType<PetFairy>(fairy);
        PM.Controller.StopMoving();
        Step(100, 0.1f);
        Assert.False(Triggered(fairy.animController, "trigAction"));
        Step(30, 0.1f); // past 12 s at its height
        Assert.True(Triggered(fairy.animController, "trigAction"));
        Assert.InRange(fairy.actionTimer, 0, 2);

        PM.ModifyStamina(-10);
        float stamina = PM.GetStamina();
        fairy.sprite.GetComponent<PetAnimController>().DoAction();
        Assert.InRange(PM.GetStamina() - stamina, 1, 3);
        Assert.Equal(1, Player.PetInfo.petXP[0]);
    }

    // The HUD: with the Cave of Trial key item the pet waits for the player; its button
    // makes it act (twice with DoublePetAction), counts the action and starts the pet cooldown,
    // which holds the button.
    [Fact]
    public void HudPetButtonMakesThePlayerUsedPetAct()
    {
        RunKit.Start(0, pd => { pd.PetInfo.petLevels[0] = 1; pd.PetInfo.curPet = 0; pd.KeyItemInfo.keyItems[(int)E.KeyItems.CaveOfTrial_Pet] = 1; });
        Pet fairy = Spawned();
        ButtonHUDUsePet button = Game.UI.hud.transform.Find("buttonPet").GetComponent<ButtonHUDUsePet>();
        Assert.True(button.gameObject.activeSelf);
        PM.Controller.StopMoving();
        Step(150, 0.1f);
        Assert.Equal(0, fairy.actionTimer);
        float actions = Player.statsOverall[(int)E.StatsOverall.PetActions];
        PM.StatusEffectBuff(E.Attribs.DoublePetAction, 100, false);

        button.OnClick();
        button.OnClick();

        Assert.True(Triggered(fairy.animController, "trigAction"));
        Assert.Equal(actions + 1, Player.statsOverall[(int)E.StatsOverall.PetActions]);
        Assert.Equal(Game.PetM.GetPetCooldown(true), PM.GetCooldown(E.PlayerHUDActions.Pet, 0));
        Assert.Equal("Double Pet Action!", Text(Game.UI.hud, "labelEffect"));
    }

    // Each pet's action (its animation event): the bear's smash (size value3) hurts; the
    // dragon breathes three burning fireballs; the ghost reaps a monster; the owl casts an owned
    // spell for free.
    [Fact]
    public void EachPetDoesItsOwnAction()
    {
        RunKit.Start(0, pd => { for (int i = 0; i < 5; i++) pd.PetInfo.petLevels[i] = 1; pd.ownedSpells[0] = 1; });
        PM.Controller.StopMoving();
        System.Action<int> act = id =>
        {
            Game.PetM.EquipPet(id);
            Game.PetM.SpawnPet();
            Step(); // Start
            Spawned().sprite.GetComponent<PetAnimController>().DoAction(); // the action's animation event
        };

        act(2);
        PetActionBear smash = UnityEngine.Object.FindObjectOfType<PetActionBear>();
        Assert.Equal(Game.PetM.GetPetValue(2, 3), smash.transform.localScale.x);
        BattleKit.Hurts(smash);

        act(3);
        Projectile[] fire = BattleKit.Live<Projectile>("ProjectilePool").Where(p => p.name == "PetActionDragon").ToArray();
        Assert.Equal(new[] { 345f, 0f, 15f }, fire.Select(p => Mathf.Round(p.transform.eulerAngles.z)));
        Enemy burnt = BattleKit.Hurts(fire[1]);
        Assert.Equal(1, burnt.curStatusEffects.Single().id);

        Game.KillAllEnemies(false);
        Enemy bat = RunKit.Spawn((int)E.Enemies.Bat);
        act(4);
        Assert.False(bat.isAlive);

        act(1);
        Assert.Contains(PM.curStatusEffects, fx => fx.name == "Barrier");
        Assert.Equal(new[] { 0, 1, 1, 1, 1 }, Player.PetInfo.petXP.Take(5));
    }

    // At the end of the Dark Forest the bat boss comes (the player stops, the others go);
    // it flies in, says its line (the game waits for the dialog), moves in its pattern, then picks
    // its attacks; half its life gone starts its second phase; its bite (an animation event) hurts
    // and its spit flies at the player; beaten, it bursts, leaves, and the level ends.
    [Fact]
    public void BatBossFightRunsItsStatesAndEndsTheLevel()
    {
        RunKit.Start(0, pd => { for (int i = 0; i < pd.eventsTriggered.Count; i++) pd.eventsTriggered[i] = 1; }); // story items found
        LevelManager level = Game.LevelM;
        level.SetLevel(); // on to the Dark Forest
        Enemy other = RunKit.Spawn((int)E.Enemies.Bat);
        PM.Controller.StopMoving();
        level.UpdateSpawnTimer(1000); // its end: the exit, then the boss wave

        BossBat bat = Assert.IsType<BossBat>(level.activeBoss);
        Assert.Equal(E.LevelState.Boss, level.activeState);
        Assert.True(PM.Controller.IsStopped);
        Assert.False(other.isAlive);
        Step();
        Assert.Equal("Intro", bat.activeState.stateName);

        Step(60);
        Assert.True(Game.Clock.isPaused);
        Game.PopupM.RemoveActivePopup(); // the player closes the dialog
        Step(70);
        Assert.Equal("Move Pattern 1", bat.activeState.stateName);
        Step(300);
        Assert.Contains(bat.activeState.stateName, new[] { "Idle", "Attack", "Spawn Bats", "Spit Attack" });

        Enemy boss = bat.bossController.enemy;
        boss.TakeDamage(boss.GetLife() * 0.6f);
        Step();
        Assert.Equal(1, bat.bossController.curPhase);
        float stamina = PM.GetStamina();
        PM.StatusEffectBuff(E.Attribs.Dodge, -1, false); // the dodge roll (0..100) never wins
        bat.GetComponentInChildren<BossAnimEvent>().Attack(1);
        Assert.True(PM.GetStamina() < stamina);
        bat.GetComponentInChildren<BossAnimEvent>().RangedAttack(2); // the spit's animation event
        EnemyProjectile spit = BattleKit.Live<EnemyProjectile>("GenericsParent").Single();
        Send(spit, "OnTriggerEnter2D", PM.goPlayer.GetComponent<Collider2D>());
        Assert.False(spit.gameObject.activeSelf);
        Game.KillAllEnemies(false); // any bats it called, which would go on biting

        boss.TakeDamage(boss.GetLife() * 2);
        Step(360);
        Assert.True(level.killedBoss);
        Assert.Null(level.activeBoss);
        Assert.False(bat.gameObject.activeSelf);
        Assert.Equal(UIManager.Panels.LevelEnd, Game.UI.curPanel);
    }
}
