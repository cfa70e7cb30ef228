using UnityEngine;

/// <summary>
/// Warning symbol over an enemy that is about to attack. Enemy.AttackCheck calls Activate every frame
/// of the warning window and Enemy.Tick calls Tick, which hides the symbol once Activate stops.
/// </summary>
public class CmpAttackSymbol : MonoBehaviour
{
	// Seconds the symbol stays up after the last Activate.
	private const float showTime = 0.1f;

	private float timer;

	public void Init()
	{
		timer = 0f;
		gameObject.SetActive(false);
	}

	public void Activate()
	{
		timer = showTime;
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}

	public void Tick()
	{
		if (gameObject.activeSelf)
		{
			timer -= Game.Clock.deltaTime;
			if (timer <= 0f)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
