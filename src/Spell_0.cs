/*
 * Barrier spell. A real cast adds value1 to Defense for the modified value2 duration, attaches to
 * the player with its vfx child lowered, spawns gold beams and plays the aura sound. A warm-up
 * copy skips all of this and is hidden by base.Init.
 */
using UnityEngine;

public class Spell_0 : Spell
{
    private Transform vfx;

    public override void Awake()
    {
        curSpell = this;
        id = 0;
        vfx = transform.FindChild("vfx");

        Game.AddEffectPrefabToDic("fxBeamsGold");
        base.Awake();
    }

    void OnEnable()
    {
        transform.localScale = Vector3.one;
    }

    public override void Init()
    {
        if (!preInstantiate)
        {
            // destroyTime is set before the status effect is built, so the buff and the object's
            // own deactivation use the same duration.
            destroyTime = Game.SpellM.GetModifiedDuration(spellDef.value2[curLevel]);
            StatusEffectDef statusEffect = Game.StatusEffectM.CreateCustomEffect(E.Attribs.Defense, destroyTime, spellDef.value1[curLevel], false, "Barrier");
            Game.StatusEffectM.AddCustomEffect(statusEffect, null);

            //do extra effects
            transform.parent = Game.PlayerM.goPlayer.transform;
            transform.localPosition = Vector3.zero;
            vfx.localPosition = new Vector3(0, -0.45f, 0);
            Game.GetEffect("fxBeamsGold", Game.PlayerM.goPlayer.transform.position, Quaternion.identity);
            Game.SoundM.Play2DSound(E.SoundList.PlayerSpellAura, 1, 1);
        }
        base.Init();
    }
}
