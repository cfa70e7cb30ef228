/*
 * Runs a pooled lightning strike. SetValues stores the damage and size and then calls Init. A real
 * strike schedules its own return to the pool after one second, spawns a scorch and a rear effect,
 * flashes the screen and shakes the camera. A pool warm-up copy returns itself through
 * Game.GenericDead at once and clears the flag, so its next use is real. While active, each enemy
 * entering the trigger takes the stored damage as type 2.
 */
using UnityEngine;

public class LightningStrike : MonoBehaviour
{
    public bool preInstantiate = false;
    private float damage = 1;
    private float size = 1;

    private void Init()
    {
        if (!preInstantiate)
        {
            Game.TimedGenericPoolDestroy(this, 1);

            //create additional effects
            GameObject go = Game.GetEffect("fxLightningScorch", transform.position, Quaternion.identity);
            GameObject go2 = Game.GetEffect("fxAppearRear", transform.position, Quaternion.identity);
            go.transform.localScale = new Vector3(size, size, 1);
            // The rear effect is drawn at half the strike's size, so size 2 gives a 2x2 scorch and
            // a 1x1 rear flash.
            go2.transform.localScale = new Vector3(size * 0.5f, size * 0.5f, 1);
            Game.UI.hud.ScreenFlash(0.05f);
            Game.cameraFollow.CameraShake(3, 0.5f);
        }
        else
        {
            Game.GenericDead(this, name);
            preInstantiate = false;
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            Enemy enemy = Game.GetMappedEnemy(other.gameObject);
            if (enemy)
            {
                enemy.TakeDamage(damage, 2, -1, true, false);
            }
        }
    }

    public void SetValues(float dam, float scale)
    {
        damage = dam;
        size = scale;
        Init();
    }
}
