using UnityEngine;

/// <summary>
/// Melee hitbox; its parent is scaled to the Range attribute and each enemy it touches takes one
/// damage roll.
/// </summary>
public class Weapon : MonoBehaviour 
{
	public int attackType = 0;
	public int damageType = 0;
	
	void Start()
	{
		SetSize(Game.PlayerM.GetAttribValue(E.Attribs.Range,true,false));
		damageType = Game.PlayerM.CurPlayer.curGear[(int)E.GearTypes.Weapon].damageType;
	}

	/// <summary>
	/// Parent x is half of y and z, so a scale of 4 gives a hitbox of 2 by 4. Super range forces
	/// scale 10 and stretches this object's own y by Range as well.
	/// </summary>
	public void SetSize(float scale, bool isSuperRange = false)
	{
		//default
		float spriteYDist = 0.4f;
		float spriteSize = 4;

		if (isSuperRange)
		{
			scale = 10;
			spriteYDist = 3f;
			spriteSize = 20;
			transform.localScale = new Vector3(1,Game.PlayerM.GetAttribValue(E.Attribs.Range,true,false),1);
		}
		transform.parent.localScale = new Vector3(scale/2,scale,scale);

		//the sprite has to be resized as well based on the scale increase
		Transform wepSprite = Game.PlayerM.Controller.weaponSpriteT;
		// The weapon sprite is sized on its own here, so it is set every call, not only when super
		// range applies.
		wepSprite.localScale = new Vector3(spriteSize,spriteSize,1);
		wepSprite.localPosition = new Vector3(0,spriteYDist,0);
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		float damage = Game.PlayerM.GetAttribValue(E.Attribs.Damage,true,false); //the players total damage with buffs
		// Any active WeaponDamageMagic buff turns hits into damage type 2; otherwise the type of
		// the first gear slot is used.
		damageType = Game.PlayerM.GetAttribValue(E.Attribs.WeaponDamageMagic,true,false) > 0? (int)E.DamageType.Magic: Game.PlayerM.CurPlayer.curGear[(int)E.GearTypes.Weapon].damageType;

		//make sure we have a damage modifier cached
		if(Game.PlayerM.damageModifier > float.Epsilon)
		{
			damage *= Game.PlayerM.damageModifier;
		}

		if (other.CompareTag("Enemy"))
		{
			Enemy enemy = Game.GetMappedEnemy(other.gameObject);
			if(enemy)
			{
				damage = DealDamage(enemy,damage);

			}
		}
	}

	private float DealDamage(Enemy enemy, float damage)
	{
        // Each hit varies by plus or minus 10%; a base of 100 lands between 90 and 110.
        damage *= Random.Range(0.9f, 1.1f);
		enemy.TakeDamage(damage,damageType,Game.PlayerM.Controller.attackSeed,true, true);

		//apply any effects that may happen
		if(Game.GearM.GetEquippedGear()[attackType].statusEffects.Length > 0)
		{
			for(int i = 0; i < Game.GearM.GetEquippedGear()[attackType].statusEffects.Length; i++)
			{
				// Roll is 0 to 100 inclusive, so a chance of 100 still misses on a roll of 100.
				int chanceRoll = Random.Range(0,101);
				if(chanceRoll < Game.GearM.GetEquippedGear()[attackType].statusEffectChances[i])
				{
					Game.StatusEffectM.AddCreatureEffect(enemy,Game.GearM.GetEquippedGear()[attackType].statusEffects[i]);
				}
			}
		}

		//play special weapon hit sound
		Game.SoundM.Play2DSound(Game.GearM.GetEquippedGear()[(int)E.GearTypes.Weapon].weaponHitSound, 0.75f, 1);
		return damage;
	}
}
