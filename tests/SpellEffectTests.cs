using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// What a run's spells, battle effects and pets make, as the tests look it up and hurt with it.
/// </summary>
public static class BattleKit
{
    /// <summary>The live objects of type T under one of Game's pool parents.</summary>
    public static T[] Live<T>(string parent) where T : Component
    {
        return Game.Instance.transform.Find(parent).GetComponentsInChildren<T>();
    }

    /// <summary>Touches a fresh monster with the hitter (the test's own trigger message, wherever the two
    /// stand) and checks the hit took life off it a frame later.</summary>
    public static Enemy Hurts(Component hitter)
    {
        Enemy bat = RunKit.Spawn((int)E.Enemies.Bat);
        float life = bat.GetLife();
        Send(hitter, "OnTriggerEnter2D", bat.GetComponent<Collider2D>());
        Step();
        Assert.True(bat.GetLife() < life, hitter.name + " didn't hurt");
        return bat;
    }
}

public class SpellEffectTests
{

    // The HUD button casts the slot's spell: magic paid, the pooled Spell_0 (a second one, as
    // the loadout's cast at the start is still up) set to the spell's level, stats and cooldown.
    [Fact]
    public void SpellButtonCastsThePooledSpell()
    {
        RunKit.Start(0, pd => { pd.ownedSpells[0] = 2; pd.curSpells[0] = 0; });
        ButtonHUDUseSpell button = Game.UI.hud.transform.Find("buttonSpell0").GetComponent<ButtonHUDUseSpell>();
        SpellDef barrier = Game.SpellM.GetSpellById(0);
        float magic = PM.GetMagic(), defense = PM.GetAttribValue(E.Attribs.Defense);
        float casts = Player.statsOverall[(int)E.StatsOverall.SpellsUsed];

        button.OnClick();

        Assert.Equal(magic - Game.SpellM.GetSpellCost(0), PM.GetMagic());
        Assert.Equal(casts + 1, Player.statsOverall[(int)E.StatsOverall.SpellsUsed]);
        Assert.Equal(Game.SpellM.GetSpellCooldown(0), PM.GetCooldown(E.PlayerHUDActions.Spell, 0));
        Assert.Equal(2, PM.goPlayer.GetComponentsInChildren<Spell_0>().Length);
        Assert.Equal(2, PM.curStatusEffects.Count(fx => fx.name == "Barrier"));
        Assert.Equal(defense + barrier.value1[2], PM.GetAttribValue(E.Attribs.Defense), 4);

        magic = PM.GetMagic();
        button.OnClick(); // on cooldown
        Assert.Equal(magic, PM.GetMagic());
    }

    // Rules: without the magic nothing is cast, unless free (free casts pay and count
    // nothing); FreeCast waives a paid cast's magic but it counts; CopySpellChance repeats it free
    // 0.25 s later; PainfulMagic costs half the magic cost in stamina; a forced level is clamped; an
    // instance whose time is up goes back to the pool and is cast again.
    [Fact]
    public void UseSpellPaysOrRefusesRepeatsHurtsAndReusesThePool()
    {
        RunKit.Start(0, pd => pd.ownedSpells[0] = 1);
        Func<Spell_0[]> barriers = () => PM.goPlayer.GetComponentsInChildren<Spell_0>(true);
        float casts = Player.statsOverall[(int)E.StatsOverall.SpellsUsed];
        PM.ModifyMagic(-PM.GetMagic());
        Game.SpellM.UseSpell(0);
        Assert.Empty(barriers());
        Game.SpellM.UseSpell(0, true);
        Assert.Single(barriers());
        Assert.Equal(casts, Player.statsOverall[(int)E.StatsOverall.SpellsUsed]);

        PM.StatusEffectBuff(E.Attribs.FreeCast, 100, false);
        PM.StatusEffectBuff(E.Attribs.CopySpellChance, 200, false);
        PM.ModifyMagic(10);
        Game.SpellM.UseSpell(0);
        Assert.Equal(10, PM.GetMagic());
        Assert.Equal(casts + 1, Player.statsOverall[(int)E.StatsOverall.SpellsUsed]);
        Step(20);
        Assert.Equal(3, barriers().Count(b => b.gameObject.activeSelf));
        Assert.Equal(casts + 1, Player.statsOverall[(int)E.StatsOverall.SpellsUsed]);

        Game.ActiveGameMode.modeRules[(int)ModeRules.PainfulMagic] = 1;
        float stamina = PM.GetStamina();
        Game.SpellM.UseSpell(0, true, 9);
        Assert.Equal(stamina - Game.SpellM.GetSpellCost(0) / 2, PM.GetStamina(), 4);
        Assert.Equal(Game.SpellM.GetSpellById(0).value1[4], PM.curStatusEffects.Last().values[0]);

        PM.Controller.StopMoving(); // the level holds while the time passes
        Step(120, 0.1f); // past every barrier's time
        Assert.DoesNotContain(barriers(), b => b.gameObject.activeSelf);
        Game.SpellM.UseSpell(0, true);
        Assert.Equal(4, barriers().Length);
        Assert.Single(barriers(), b => b.gameObject.activeSelf);
    }

    // The buffs: Recover heals value3, adds ResistAilment and cures an ailment; Haste adds
    // its five effects; Ninjitsu's battle effect adds crit, dodge and ninja stars and the dodge
    // flag. Each effect ends after its time (PM.Tick), Ninjitsu's flag with the effect (OnExit).
    [Fact]
    public void BuffSpellsAddTheirEffectsUntilTheirTimeIsUp()
    {
        RunKit.Start(0, pd => pd.ownedSpells[2] = pd.ownedSpells[4] = pd.ownedSpells[14] = 1);
        Func<string, StatusEffectDef[]> named = n => PM.curStatusEffects.Where(fx => fx.name == n).ToArray();
        Game.StatusEffectM.AddPlayerEffect(0, false);
        PM.ModifyStamina(-10);
        float stamina = PM.GetStamina();

        Game.SpellM.UseSpell(2, true);
        Game.SpellM.UseSpell(4, true);
        Game.SpellM.UseSpell(14, true);

        SpellDef recover = Game.SpellM.GetSpellById(2), ninjitsu = Game.SpellM.GetSpellById(14);
        Assert.Equal(stamina + recover.value3[1], PM.GetStamina());
        Assert.DoesNotContain(PM.curStatusEffects, fx => fx.isNegative);
        Assert.Equal(E.Attribs.ResistAilment, named("Recover").Single().attribs[0]);
        Assert.Equal(recover.value2[1], named("Recover").Single().values[0]);
        Assert.Equal(5, named("Haste").Length);
        Assert.True(PM.Controller.IsHaste);
        Assert.Equal(new[] { ninjitsu.value1[1], ninjitsu.value2[1], ninjitsu.value3[1] }, named("Ninjitsu").Select(fx => fx.values[0]));
        Assert.Equal(new[] { E.Attribs.CritChance, E.Attribs.Dodge, E.Attribs.NinjaStar }, named("Ninjitsu").Select(fx => fx.attribs[0]));
        Assert.True(PM.Controller.IsDodge);

        PM.Controller.StopMoving();
        Step(150, 0.1f);
        Assert.Empty(PM.curStatusEffects);
        Assert.False(PM.Controller.IsHaste);
        Assert.False(PM.Controller.IsDodge);
        Assert.Empty(BattleKit.Live<BattleEffect>("BattleEffectManager"));
    }

    // The attacks: Magic Missile fires value1 + MissileCount missiles; Fireball one ball
    // of size value2, and with HydraFireSummon a free Hydra (spell 17: value2 hydras); Acid Rain
    // value3 clouds; Lightning Ball a bolt from each of its value2 balls; Frost Nova's blast slows
    // what it hits by value3 of its speed; the Blades hurt an enemy that touches them; the Ghost
    // Knight's attack (its animation event) leaves a damage area.
    [Fact]
    public void AttackSpellsFireProjectilesSummonAndHit()
    {
        RunKit.Start(0, pd => { foreach (int id in new[] { 1, 3, 5, 7, 11, 12, 13, 17 }) pd.ownedSpells[id] = 1; });
        PM.StatusEffectBuff(E.Attribs.MissileCount, 2, false);
        PM.StatusEffectBuff(E.Attribs.HydraFireSummon, 100, false);

        Game.SpellM.UseSpell(1, true);
        Game.SpellM.UseSpell(3, true);
        Game.SpellM.UseSpell(11, true);
        Game.SpellM.UseSpell(13, true);

        Projectile[] shots = BattleKit.Live<Projectile>("ProjectilePool");
        Assert.Equal(Game.SpellM.GetSpellById(1).value1[1] + 2, shots.Count(p => p.name == "MagicMissile"));
        Projectile fireball = shots.Single(p => p.name == "Fireball");
        Assert.Equal(Game.SpellM.GetSpellById(3).value2[1], fireball.transform.localScale.x);
        Assert.Equal(Game.SpellM.GetSpellById(13).value2[1], shots.Count(p => p.name == "LightningBall"));
        BattleEffect[] effects = BattleKit.Live<BattleEffect>("BattleEffectManager");
        Assert.Equal(Game.SpellM.GetSpellById(17).value2[1], effects.Count(e => e is BattleEffectHydra));
        Assert.Equal(Game.SpellM.GetSpellById(11).value3[1], effects.Count(e => e.name.Contains("AcidRain")));

        Game.SpellM.UseSpell(5, true);
        Enemy frozen = BattleKit.Hurts(BattleKit.Live<Projectile>("ProjectilePool").Single(p => p.name == "Iceblast"));
        Assert.Equal(frozen.curSpeed * Game.SpellM.GetSpellById(5).value3[1], frozen.statusAttribs[(int)E.StatusEffects.Slow], 4);
        Game.SpellM.UseSpell(7, true);
        BattleKit.Hurts(PM.goPlayer.GetComponentInChildren<Spell_Blades>());

        Game.SpellM.UseSpell(12, true);
        BattleEffect knight = BattleKit.Live<BattleEffectGhostKnight>("BattleEffectManager").Single();
        BattleEffect_AnimController clip = knight.GetComponentInChildren<BattleEffect_AnimController>();
        clip.DoEffect();
        BattleKit.Hurts(UnityEngine.Object.FindObjectOfType<DamageAoE>());
        clip.DoDestroyEffect();
        Assert.False(knight.gameObject.activeSelf);
    }

    // CreateBattleEffect makes "BattleEffect"+name from its pool, a new one while the others
    // are out and the first free one after; the values are the effect's own copy (OnValueChange
    // raises them); a positive time ends it on the clock; an unknown name gives nothing; a warm-up
    // is made and put back at once.
    [Fact]
    public void CreateBattleEffectPoolsCopiesValuesAndTimesEffects()
    {
        RunKit.Start();
        PM.StatusEffectBuff(E.Attribs.IceDamage, 0.5f, false);
        float[] values = { 3, 10 };

        BattleEffect first = Game.BattleEffectM.CreateBattleEffect("Snowball", values, Vector3.one, 2f);
        BattleEffect second = Game.BattleEffectM.CreateBattleEffect("Snowball", values);

        Assert.NotSame(first, second);
        Assert.Equal(Vector3.one, first.transform.position);
        Assert.Equal(15, first.values[1]);
        Assert.Equal(10, values[1]);
        Assert.Equal(2, BattleKit.Live<Projectile>("ProjectilePool").Count(p => p.name == "Snowball"));
        PM.Controller.StopMoving();
        Step(25, 0.1f);
        Assert.False(first.gameObject.activeSelf);
        Assert.True(second.gameObject.activeSelf);
        Assert.Same(first, Game.BattleEffectM.CreateBattleEffect("Snowball", values));
        Assert.Null(Game.BattleEffectM.CreateBattleEffect("Nothing"));
        Assert.False(Game.BattleEffectM.CreateBattleEffect("Smash", null, Vector3.zero, -1, true).gameObject.activeSelf);
    }

    // What they do: Smash takes values {size, damage} and ends in 0.3 s; the Star Chunk's
    // Meteor drops values[0] stars over 5 s; the Lightning spell strikes every value3 s; the Bomb
    // Brigade's bombs land and explode; the flame staff fires its balls in two passes, the bow its
    // arrows and the sling shot a stone; the boomerang flies its path and back; the poison passes
    // through three monsters, and so again from the pool. Each of them hurts a monster.
    [Fact]
    public void BattleEffectsAndLaunchersHitMonsters()
    {
        RunKit.Start(0, pd => pd.ownedSpells[9] = 1);
        PM.Controller.StopMoving();
        BattleEffect smash = Game.BattleEffectM.CreateBattleEffect("Smash", new float[] { 2, 50 });
        Assert.Equal(2, smash.transform.localScale.x);
        BattleKit.Hurts(smash);
        Step(20);
        Assert.False(smash.gameObject.activeSelf);

        Game.UseItemM.UseItem((int)E.UseItemTypes.StarChunk, true);
        BattleKit.Hurts(BattleKit.Live<Starburst>("GenericsParent").Single());
        HashSet<Vector3> stars = new HashSet<Vector3>();
        for (int i = 0; i < 310; i++) // the stars fall over the meteor's 5 s
        {
            Step();
            stars.UnionWith(BattleKit.Live<Starburst>("GenericsParent").Select(s => s.transform.position));
        }
        Assert.Equal(Game.UseItemM.GetItemById((int)E.UseItemTypes.StarChunk).values[0], stars.Count);

        Game.SpellM.UseSpell(9, true);
        Step(55);
        BattleKit.Hurts(BattleKit.Live<LightningStrike>("GenericsParent").Single());

        Game.UseItemM.UseItem((int)E.UseItemTypes.BombBrigade, true);
        BombBrigade[] bombs = BattleKit.Live<BombBrigade>("GenericsParent");
        Assert.Equal(Game.UseItemM.GetItemById((int)E.UseItemTypes.BombBrigade).values[0], bombs.Length);
        GameObject ground = new GameObject("ground");
        ground.tag = "Ground";
        Send(bombs[0], "OnTriggerEnter2D", ground.AddComponent<BoxCollider2D>());
        Assert.False(bombs[0].gameObject.activeSelf);
        BattleKit.Hurts(BattleKit.Live<Explosion>("GenericsParent").Single());

        RunKit.Quiet(); // no monster in the shots' way while they are counted
        foreach (int weapon in new[] { 55, 56, 57 }) // flame staff, hero's bow, sling shot
        {
            Game.UseItemM.UseItem(weapon, true);
        }
        Step(30);
        Assert.Equal(2 * 5, BattleKit.Live<FlameStaffLauncher>("GenericsParent").Length);
        Assert.Equal(5, BattleKit.Live<HerosBowLauncher>("GenericsParent").Length);
        BattleKit.Hurts(BattleKit.Live<SlingShotLauncher>("GenericsParent").Single());

        Game.UseItemM.UseItem(51, true);
        BoomerangLauncher boomerang = BattleKit.Live<BoomerangLauncher>("GenericsParent").Single();
        BattleKit.Hurts(boomerang);
        Step(200);
        Assert.False(boomerang.gameObject.activeSelf);

        RunKit.Quiet(); // no monster where the poison waits
        for (int shot = 0; shot < 2; shot++) // the second poison is the first one from the pool
        {
            Game.BattleEffectM.CreateBattleEffect("Poison", new float[] { 0, 1, 0 });
            Projectile poison = BattleKit.Live<Projectile>("ProjectilePool").Single(p => p.name == "Poison");
            BattleKit.Hurts(poison);
            BattleKit.Hurts(poison);
            Assert.True(poison.gameObject.activeSelf);
            BattleKit.Hurts(poison);
            Assert.False(poison.gameObject.activeSelf);
        }
    }

    // A player effect adds its values to its attributes, and again only gains time; a
    // negative one is resisted with ResistAilment, unless forced; RemovePlayerNegativeEffect(id)
    // cures that one; PM.Tick counts the time, poison hurts, and the ended effect gives its values
    // back. On a monster an effect adds to its status slot (a slow by a part of its speed), again
    // only gains time, burns it and ends in its tick, giving the slot back.
    [Fact]
    public void StatusEffectsStackResistCureTickAndExpire()
    {
        RunKit.Start();
        StatusEffectManager effects = Game.StatusEffectM;
        float damage = PM.GetAttribValue(E.Attribs.Damage);
        effects.AddPlayerEffect(4);
        effects.AddPlayerEffect(4);
        StatusEffectDef strength = PM.curStatusEffects.Single();
        Assert.Equal(damage + 2, PM.GetAttribValue(E.Attribs.Damage));
        Assert.Equal(10, strength.timeRemaining);

        PM.StatusEffectBuff(E.Attribs.ResistAilment, 200, false); // the roll is 0..100 inclusive
        effects.AddPlayerEffect(1);
        Assert.Single(PM.curStatusEffects);
        effects.AddPlayerEffect(1, false);
        effects.AddPlayerEffect((int)E.PlayerStatusEffects.Poison, false);
        Assert.Equal(damage, PM.GetAttribValue(E.Attribs.Damage));
        effects.RemovePlayerNegativeEffect(1);
        Assert.Equal(damage + 2, PM.GetAttribValue(E.Attribs.Damage));
        Assert.Equal(new[] { 4, 8 }, PM.curStatusEffects.Select(fx => fx.id));

        Enemy bat = Game.LevelM.SpawnSpecific((int)E.Enemies.Bat, 30, new Vector3(0, 50, 0)).enemy; // far off
        effects.AddCreatureEffect(bat, 1);
        effects.AddCreatureEffect(bat, 1);
        effects.AddCreatureEffect(bat, 0);
        Assert.Equal(1, bat.statusAttribs[(int)E.StatusEffects.DoT]);
        Assert.Equal(-0.5f * bat.curSpeed, bat.statusAttribs[(int)E.StatusEffects.Slow], 4);
        Assert.Equal(new[] { 6f, 3f }, bat.curStatusEffects.Select(fx => fx.timeRemaining));

        PM.Controller.StopMoving();
        PM.StatusEffectBuff(E.Attribs.PoisonDamage, 1, false);
        float stamina = PM.GetStamina(), life = bat.GetLife();
        Step(420); // 7 s
        Assert.True(PM.GetStamina() < stamina);
        Assert.True(bat.GetLife() < life);
        Assert.Equal(new[] { 4 }, PM.curStatusEffects.Select(fx => fx.id));
        Assert.Empty(bat.curStatusEffects);
        Assert.Equal(0, bat.statusAttribs[(int)E.StatusEffects.DoT]);
        Assert.Equal(0, bat.statusAttribs[(int)E.StatusEffects.Slow], 4);
        Step(240);
        Assert.Empty(PM.curStatusEffects);
        Assert.Equal(damage, PM.GetAttribValue(E.Attribs.Damage));
    }
}
