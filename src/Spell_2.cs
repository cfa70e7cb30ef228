/*
 * Recover spell. A real cast takes its duration from value1, adds value3 stamina and grants value2
 * ailment resistance for that duration. It then calls RemovePlayerNegativeEffect, attaches to the
 * player with the vfx lowered, and plays gold beams and the recover sound. A warm-up copy skips
 * all of this and is hidden by base.Init.
 */
using UnityEngine;

public class Spell_2 : Spell
{
    private Transform vfx;
    private GameObject beamsFxP;
    public override void Awake()
    {
        curSpell = this;
        id = 2;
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
            destroyTime = Game.SpellM.GetModifiedDuration(spellDef.value1[curLevel]);

            //direct player effects
            Game.PlayerM.ModifyStamina(spellDef.value3[curLevel],false);

            //adds ailment resistance
            StatusEffectDef statusEffect = Game.StatusEffectM.CreateCustomEffect(E.Attribs.ResistAilment, destroyTime, spellDef.value2[curLevel],false,"Recover");
            Game.StatusEffectM.AddCustomEffect(statusEffect, null);

            //remove an ailment
            Game.StatusEffectM.RemovePlayerNegativeEffect();

            //do extra effects
            transform.parent = Game.PlayerM.goPlayer.transform;
            // Zeroing localPosition after parenting centers the spell on the player.
            transform.localPosition = Vector3.zero;
            vfx.localPosition = new Vector3(0, -0.45f, 0);
            Game.GetEffect("fxBeamsGold", Game.PlayerM.goPlayer.transform.position, Quaternion.identity);
            Game.SoundM.Play2DSound(E.SoundList.PlayerSpellRecover, 1, 1);
        }
        base.Init();
    }
}
