/*
 * Picks a value array from item data, spell data or the inspector's custom array. It then uses an
 * item for free, casts a spell, or creates a named battle effect, and finally destroys itself.
 * Only the BattleEffect branch uses the picked values; the Item and Spell branches act on id
 * alone.
 */
using UnityEngine;

//Casts a spell/item/battle effect on the same frame this battle effect is spawned (OnSpawn();).
public class BattleEffect_UseItemCastSpell : BattleEffect
{
    public enum UseType { Item, Spell, BattleEffect };
    public enum BattleEffectValues { Item, Spell, Custom };
    public UseType useType;
    public int id;
    public bool consumeMana;

    public BattleEffectValues battleValuesFrom;
    public int spellLevel = -1;
    /// <summary>
    /// Calling battle effects based on this battle effect - have to be named the same as the prefab
    /// </summary>
    public string battleEffectName = string.Empty;
    public float[] battleEffectValuesCustom = new float[0];

    public override void OnSpawn()
    {
        // The custom array is the fallback: if the item or spell lookup fails, the error is logged
        // and these custom values are kept.
        var battleEffectValues = battleEffectValuesCustom;
        switch (battleValuesFrom)
        {
            case BattleEffectValues.Item:
                if (Game.UseItemM.GetItemById(id) != null && Game.UseItemM.GetItemById(id).values != null)
                {
                    battleEffectValues = Game.UseItemM.GetItemById(id).values;
                }
                else
                {
                    Debug.LogError("Error. No values present for the used item id on a battle effect");
                }
                break;
            case BattleEffectValues.Spell:
                if (Game.SpellM.GetSpellById(id) != null)
                {
                    // spellLevel, -1 by default, is passed unchanged to GetAllSpellValues and
                    // UseSpell.
                    battleEffectValues = Game.SpellM.GetAllSpellValues(id, spellLevel);
                }
                else
                {
                    Debug.LogError("Error. No values present for the used spell id on a battle effect");
                }
                break;
            default:
                if (battleEffectValuesCustom == null)
                {
                    Debug.LogError("Error. No values present for this battle effect");
                }
                break;
        }

        switch (useType)
        {
            case UseType.Item:
                // An id outside the item or spell data array is skipped without any log.
                if (id >= 0 && id < Game.UseItemM.useItemData.useItemData.Length) Game.UseItemM.UseItem(id, isFree: true);
                break;
            case UseType.Spell:
                // consumeMana is inverted before it is passed to UseSpell, so setting it to true
                // passes false.
                if (id >= 0 && id < Game.SpellM.spellData.spellData.Length) Game.SpellM.UseSpell(id, !consumeMana, spellLevel);
                break;
            case UseType.BattleEffect:
                // The battle effect is looked up by name, so battleEffectName must match the
                // prefab; an empty name creates nothing.
                if (battleEffectName != string.Empty) Game.BattleEffectM.CreateBattleEffect(battleEffectName, battleEffectValues);
                break;
        }

        DestroyEffect();
    }
}
