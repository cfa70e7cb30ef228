using UnityEngine;

/// <summary>
/// Lightning balls in a centred row; the count comes from spell value 2.
/// </summary>
public class Spell_13 : Spell
{
    public override void Awake()
    {
        curSpell = this;
        id = 13;
        base.Awake();
    }

    public override void Init()
    {
        int amount = (int)Game.SpellM.GetSpellValue(id, 2);
        float[] spellValues = Game.SpellM.GetAllSpellValues(13, curLevel);

        if (!preInstantiate)
        {

            //screen flash
            Game.UI.hud.ScreenFlash(0.15f);
            
            //set up multiple bolts based on spell value, these are created via the battle effect
            destroyTime = Game.SpellM.GetModifiedDuration(spellDef.value2[curLevel]);

            for (int i = 0; i < amount; i++)
            {
                float size = 1;
                float[] ballValues = (float[])spellValues.Clone();

                if (Utils.RollChance(Game.SpellM.GetSpellValue(id, 4)))
                {
                    Game.UI.hud.ShowEffectText("MEGA LIGHTNING BALL!", GameDetails.GetColor(E.Colors.DarkPurple));
                    // The boost goes into this ball's own copy of the values, so a mega roll raises
                    // the damage of this ball only.
                    ballValues[2] += ballValues[2] * 0.5f;
                    size = 1.5f;
                }

                float xSpread = 0.5f;
                // Centres the row with a spacing of 0.5; with 3 balls, x is -0.5, 0 and 0.5.
                float xPos = xSpread * (amount - 1) / 2 * -1 + xSpread * i;
                xPos = (amount == 1) ? 0 : xPos;

                BattleEffect be = Game.BattleEffectM.CreateBattleEffect("LightningBall", ballValues, new Vector3(xPos, Game.PlayerM.goPlayer.transform.position.y + 0.25f, 0), -1);
                be.transform.localScale = new Vector3(size, 1, size);
            }

            Game.SoundM.Play2DSound(E.SoundList.PlayerSpellLightning, 1, 1);
        }
        else
        {
            // All balls are created before any is destroyed so the pool grows to the full count.
            BattleEffect[] bEffects = new BattleEffect[amount];
            //un-instantiate the lightning segments
            for (int i = 0; i < amount; i++)
            {
                bEffects[i] = Game.BattleEffectM.CreateBattleEffect("LightningBall", spellValues, Vector3.zero, 0,false, true);

            }

            for (int i = 0; i < amount; i++)
            {
                bEffects[i].DestroyEffect();
            }
        }
        base.Init();
    }
}
