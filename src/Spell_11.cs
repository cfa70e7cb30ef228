/*
 * Acid rain spell. A real cast spawns value3 clouds for the modified value4 duration: the first
 * above the player and the rest scattered. Each cloud rolls the value2 chance to become a mega
 * cloud. A warm-up copy creates both cloud types once per count with the final flag set.
 */
using UnityEngine;

public class Spell_11 : Spell
{
    public override void Awake()
    {
        curSpell = this;
        id = 11;
        base.Awake();
    }

    public override void Init()
    {
        if (!preInstantiate)
        {
            destroyTime = Game.SpellM.GetModifiedDuration(spellDef.value4[curLevel]);

            for (int i = 0; i < spellDef.value3[curLevel]; i++)
            {
                // Integer Random.Range gives x from -3 to 2; y is a float from 0.5 to 6.
                Vector3 offSet = (i == 0) ? new Vector3(0, 1.5f, 0) : new Vector3(UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(0.5f, 6f), 0);

                //chance to create a mega acid rain
                if (Utils.RollChance(spellDef.value2[curLevel]))
                {
                    float[] mAcidRainValues = Game.SpellM.GetAllSpellValues(11, curLevel);
                    // Doubling the first value turns 4 into 8 for the mega cloud; the plain cloud
                    // gets the values unchanged.
                    mAcidRainValues[0] += mAcidRainValues[0];
                    Game.BattleEffectM.CreateBattleEffect("MegaAcidRain", mAcidRainValues, offSet, destroyTime);
                    Game.UI.hud.ShowEffectText("MEGA ACID RAIN!", GameDetails.GetColor(E.Colors.DarkPurple));
                }
                else
                {
                    Game.BattleEffectM.CreateBattleEffect("AcidRain", Game.SpellM.GetAllSpellValues(11, curLevel), offSet, destroyTime);
                }
            }

            Game.SoundM.Play2DSound(E.SoundList.PlayerSpellAura, 1, 1);
        }
        else
        {
            for (int i = 0; i < spellDef.value3[curLevel]; i++)
            {
                Game.BattleEffectM.CreateBattleEffect("MegaAcidRain", null, Vector3.zero, -1, true);
                Game.BattleEffectM.CreateBattleEffect("AcidRain", null, Vector3.zero, -1, true);
            }
        }
        base.Init();
    }
}
