/*
 * A projectile that flies upward and damages mapped enemies it touches; SetChargeAmount sets its
 * damage and size from player attributes.
 */
using UnityEngine;

public class ChargeAttack : MonoBehaviour {
	
    // Changable
    float speed = 5;
    float damage = 1;

    // Update is called once per frame
    void Update () {
        if (Game.Clock.isPaused)
            return;

        // It moves along its own up axis, so a rotated instance travels along that tilted
        // direction; it is destroyed once its world y passes 10.
        transform.Translate(Vector3.up * speed * Game.Clock.deltaTime);

        if (transform.position.y > 10)
            Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {            
            Enemy enemy = Game.GetMappedEnemy(other.gameObject);
            if (enemy)
            {
                enemy.TakeDamage(damage, 2);
            }
        }
    }

    /// <summary>
    /// Sets damage and size from the ChargeDamage and ChargeSize attributes, then applies a
    /// possible critical hit and the charge-of-1 penalty.
    /// </summary>
    public void SetChargeAmount (int amount)
    {
        // This is just setting values dependent on the amount of charge stored
        float size = Game.PlayerM.GetAttribValue(E.Attribs.ChargeSize);
        damage = Game.PlayerM.GetAttribValue(E.Attribs.ChargeDamage);

        // Random.Range with ints excludes the upper bound, so the roll is 0 to 99 and a
        // ChargeCritical of 25 gives a 25 percent crit chance.
        int critRoll = Random.Range(0, 100);
        if ( critRoll < Game.PlayerM.GetAttribValue(E.Attribs.ChargeCritical))
        {
            damage *= Game.PlayerM.GetAttribValue(E.Attribs.CritDamage);
            Game.UI.hud.ShowEffectText("Critical Charge!", GameDetails.GetColor(E.Colors.CautionYellow));
        }

        // This is the "Zero Charge" thing.
        if (amount == 1)
        {
            // An amount of exactly 1 gives a quarter of the damage and half the size: damage 8
            // becomes 2 and size 1 becomes 0.5.
            damage *= 0.25f;
            size *= 0.5f;
        }

        transform.localScale = new Vector3(size, size, 1);
    }
}
