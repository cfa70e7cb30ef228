using UnityEngine;

/// <summary>
/// Health bar that follows a damaged or rare enemy. The fill is tinted by the enemy's rarity.
/// </summary>
public class cmpEnemyHPBar : MonoBehaviour
{
	private UISprite spriteFill;

	public void Init()
	{
		spriteFill = transform.FindChild("spriteFill").GetComponent<UISprite>();
	}

	public void Activate(int rarity)
	{
		gameObject.SetActive(true);
		switch ((E.EnemyRarity)rarity)
		{
			case E.EnemyRarity.Elite:
				spriteFill.color = GameDetails.GetColor(E.Colors.CautionYellow);
				break;
			case E.EnemyRarity.Rare:
				spriteFill.color = GameDetails.GetColor(E.Colors.DarkPurple);
				break;
			default:
				spriteFill.color = GameDetails.GetColor(E.Colors.DamageRed);
				break;
		}
	}

	/// <summary>
	/// Fill is value over maxValue, e.g. 30 of 120 fills 0.25.
	/// </summary>
	public void SetValue(float value, float maxValue)
	{
		spriteFill.fillAmount = value / maxValue;
	}
}
