using System;

/// <summary>
/// Pooled fireball of the flame staff: flies and hits as a ShotLauncher does, from where it was
/// handed out, and burns. The hero version deals heroDamage.
/// </summary>
public class FlameStaffLauncher : ShotLauncher
{
    [NonSerialized] public bool heroVersion;
    public float heroDamage = 40f;

    public FlameStaffLauncher()
    {
        speed = 8f;
        damage = 20f;
    }

    // BattleEffectFlameStaff hands it out around the player already.
    protected override void Place()
    {
    }

    protected override void Hit(Enemy enemy)
    {
        // heroVersion is set by the caller after the pool hands the ball out, so it is read
        // here rather than on enable.
        enemy.TakeDamage(heroVersion ? heroDamage : damage, 2, -1, true, false);
    }
}
