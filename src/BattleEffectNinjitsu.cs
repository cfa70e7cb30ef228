/*
 * Gives the player three timed custom effects, crit, dodge and ninja stars, all named "Ninjitsu"
 * and lasting values[3], through the status effect manager. It also plays two dust circles and
 * sets the controller's IsDodge. OnExit plays a dust burst one unit below this effect, returns it
 * to the pool after 0.5 s, and clears IsDodge.
 */
using UnityEngine;

public class BattleEffectNinjitsu : BattleEffect {
    //values[0] critchance adj.
    //values[1] dodgerate adj.
    //values[2] number of ninja stars adj.
    //values[3] number of seconds adj.

    public override void OnSpawn() {
        Game.GetEffect("fxDustCircle", Game.PlayerM.goPlayer.transform.position, Quaternion.identity);
        Game.GetEffect("fxDustCircle", Game.PlayerM.goPlayer.transform.position, Quaternion.identity);

        var ninjitsuCritData = Game.StatusEffectM.CreateCustomEffect(E.Attribs.CritChance, values[3], values[0], false, "Ninjitsu");
        var ninjitsuDodgeData = Game.StatusEffectM.CreateCustomEffect(E.Attribs.Dodge, values[3], values[1], false, "Ninjitsu");
        var ninjiStarData = Game.StatusEffectM.CreateCustomEffect(E.Attribs.NinjaStar, values[3], values[2], false, "Ninjitsu");

        Game.StatusEffectM.AddCustomEffect(ninjitsuCritData);
        Game.StatusEffectM.AddCustomEffect(ninjitsuDodgeData);
        Game.StatusEffectM.AddCustomEffect(ninjiStarData);
        
        // Only this effect's OnExit sets IsDodge back to false here.
        Game.PlayerM.Controller.IsDodge = true;
    }

    public override void OnExit() {
        GameObject pFX = Game.GetEffect("fxDustBurst", new Vector3(transform.position.x, transform.position.y - 1, transform.position.z), Quaternion.identity);
        Game.TimedEffectPoolDestroy(pFX, 0.5f);

		Game.PlayerM.Controller.IsDodge = false;
    }
}
