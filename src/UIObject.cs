using UnityEngine;

/// <summary>
/// Base of the UI scripts that can pop and flash. SetScaleEffect grows (or, with a negative amount,
/// shrinks) a transform by amount of its scale and back; SetFadeEffect raises a sprite's alpha to
/// amount and back to zero. Each takes duration seconds out and duration seconds back, driven in
/// Update with unscaled frame time, so it still plays while the game clock is paused.
/// </summary>
public class UIObject : MonoBehaviour
{
	// Scale effect
	private Transform scaleTarget;
	private Vector3 scaleBase;
	private float scaleAmount;
	private float scaleDuration;
	private float scaleTimer;
	private bool isScaling;

	// Fade effect
	private UISprite fadeSprite;
	private float fadeAmount;
	private float fadeDuration;
	private float fadeTimer;
	private bool isFading;

	public virtual void Awake()
	{
	}

	public virtual void Update()
	{
		if (isScaling)
		{
			scaleTimer += Time.deltaTime;
			float t = GetPingPong(scaleTimer, scaleDuration);
			scaleTarget.localScale = scaleBase * (1f + scaleAmount * t);
			if (scaleTimer >= scaleDuration * 2f)
			{
				scaleTarget.localScale = scaleBase;
				isScaling = false;
			}
		}

		if (isFading)
		{
			fadeTimer += Time.deltaTime;
			fadeSprite.alpha = fadeAmount * GetPingPong(fadeTimer, fadeDuration);
			if (fadeTimer >= fadeDuration * 2f)
			{
				fadeSprite.alpha = 0f;
				isFading = false;
			}
		}
	}

	/// <summary>
	/// A new effect on the same target starts again from the scale it had before the running one, so
	/// quick repeats do not make it drift. Without a target the effect plays on this transform.
	/// </summary>
	public void SetScaleEffect(float duration, float amount, Transform target = null)
	{
		Transform newTarget = (target != null) ? target : transform;
		if (isScaling)
		{
			scaleTarget.localScale = scaleBase;
		}
		scaleTarget = newTarget;
		scaleBase = scaleTarget.localScale;
		scaleAmount = amount;
		scaleDuration = duration;
		scaleTimer = 0f;
		isScaling = true;
	}

	public void SetFadeEffect(float duration, float amount, UISprite sprite)
	{
		if (isFading && fadeSprite != sprite)
		{
			fadeSprite.alpha = 0f;
		}
		fadeSprite = sprite;
		fadeAmount = amount;
		fadeDuration = duration;
		fadeTimer = 0f;
		fadeSprite.alpha = 0f;
		isFading = true;
	}

	/// <summary>
	/// 0 at the start, 1 after duration, back to 0 after twice duration. A duration of zero ends at
	/// once.
	/// </summary>
	private float GetPingPong(float timer, float duration)
	{
		if (duration <= 0f)
		{
			return 0f;
		}
		float t = timer / duration;
		return Mathf.Clamp01(t <= 1f ? t : 2f - t);
	}
}
