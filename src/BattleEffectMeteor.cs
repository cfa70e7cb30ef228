/*
 * Rains starCount Starburst hits, taken from values[0], on random points inside Game.boundsSpells
 * over about five seconds, then destroys itself. Every star deals the StarChunk item's props[3]
 * plus the MeteorDamage attribute and gets a random scale from 0.65 to 1.5.
 */
using UnityEngine;
using System;
using System.Collections;

public class BattleEffectMeteor : BattleEffect {
    public int starCount;
    private float damage;
    private float destroyTime;

    public override void OnSpawn() {
        damage = Game.UseItemM.GetItemById((int)E.UseItemTypes.StarChunk).props[3] + Game.PlayerM.GetAttribValue(E.Attribs.MeteorDamage);
        destroyTime = 5;
        starCount = (int)values[0];
        StartCoroutine(SpawnStar());
    }

    private IEnumerator SpawnStar() {
        // Example: 10 stars give a delay of 0.5, so each wait is drawn between 0.002 and 0.5
        // seconds and the whole fall takes at most about five seconds of unpaused time.
        float delay = destroyTime / starCount;
        // Keeps the spread-over-five-seconds delay at no less than 0.002, so every wait between
        // stars is between 0.002 seconds and that delay, and the wait stalls while paused.
        delay = Mathf.Max(0.002f, delay);

        for (int i = 0; i < starCount; i++) {
            float x = UnityEngine.Random.Range(Game.boundsSpells.min.x, Game.boundsSpells.max.x);
            float y = UnityEngine.Random.Range(Game.boundsSpells.min.y, Game.boundsSpells.max.y);
            float scale = UnityEngine.Random.Range(0.65f, 1.5f);

            Starburst star = Game.GetGeneric<Starburst>("Starburst", new Vector3(x, y, 0), Quaternion.identity);
            star.SetValues(damage, scale);

            yield return new CustomWait(UnityEngine.Random.Range(0.0020f, delay), () => !Game.Clock.isPaused);
        }

        DestroyEffect();
    }
}
