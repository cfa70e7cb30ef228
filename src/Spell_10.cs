/*
 * Enchant spell. A real cast places the object just below the player and builds two custom effects
 * for the modified value2 duration: one adds value1 to Damage and one sets WeaponDamageMagic to 1.
 * It then spawns purple beams and applies both effects. A warm-up copy only fetches and returns
 * the purple beams effect. The aura sound plays in both cases.
 */
using UnityEngine;

public class Spell_10 : Spell
{
    private GameObject fxBeamsP;

    public override void Awake()
    {
        curSpell = this;
        id = 10;

        Game.AddEffectPrefabToDic("fxBeamsPurple");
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
            //do extra effects
            transform.parent = Game.PlayerM.goPlayer.transform;
            transform.localPosition = Vector3.up * -0.5f;

            destroyTime = Game.SpellM.GetModifiedDuration(spellDef.value2[curLevel]);
            // Weapon treats any WeaponDamageMagic above zero as turning its hits into the Magic
            // type for as long as this effect lasts.
            StatusEffectDef[] statusEffect = 
            {
                //adds a damage boost
                Game.StatusEffectM.CreateCustomEffect(E.Attribs.Damage, destroyTime, spellDef.value1[curLevel],false,"Enchant"),
                //make the player weapon a purple damage type. MAGIC
                Game.StatusEffectM.CreateCustomEffect(E.Attribs.WeaponDamageMagic, destroyTime, 1,false,"Enchant")
            };

            Game.GetEffect("fxBeamsPurple", Game.PlayerM.goPlayer.transform.position, Quaternion.identity);

            for (int i = 0; i < statusEffect.Length; i++)
            {
                Game.StatusEffectM.AddCustomEffect(statusEffect[i], null);
            }
        }
        else
        {
            GameObject go1 = Game.GetEffect("fxBeamsPurple", Game.PlayerM.goPlayer.transform.position, Quaternion.identity);
            Game.EffectDead(go1, "fxBeamsPurple");
        }
        Game.SoundM.Play2DSound(E.SoundList.PlayerSpellAura, 1, 1);
        base.Init();
    }
}
