using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Banner announcing unlocked achievements, one at a time: each fades in, stays, then fades out, and
/// the next queued one follows. Uses frame time, so it also plays while the game clock is paused.
/// </summary>
public class CmpAchievementUnlocked : MonoBehaviour
{
	private const float showTime = 3f;
	private const float fadeTime = 0.25f;

	private UIWidget widget;
	private UILabel labelName;
	private UILabel labelDesc;
	private UISprite spriteIcon;

	private Queue<AchievementDef> queue = new Queue<AchievementDef>();
	private bool isShowing;
	private float timer;

	private void Awake()
	{
		widget = GetComponent<UIWidget>();
		labelName = transform.FindChild("labelName").GetComponent<UILabel>();
		labelDesc = transform.FindChild("labelDesc").GetComponent<UILabel>();
		spriteIcon = transform.FindChild("spriteIcon").GetComponent<UISprite>();
		widget.alpha = 0f;
	}

	private void Update()
	{
		if (!isShowing)
		{
			if (queue.Count > 0)
			{
				Show(queue.Dequeue());
			}
			return;
		}

		timer += Time.deltaTime;
		// Rises over fadeTime, holds, and falls over the last fadeTime of showTime.
		widget.alpha = Mathf.Clamp01(Mathf.Min(timer, showTime - timer) / fadeTime);
		if (timer >= showTime)
		{
			widget.alpha = 0f;
			isShowing = false;
		}
	}

	public void AddAchievement(AchievementDef def)
	{
		queue.Enqueue(def);
	}

	private void Show(AchievementDef def)
	{
		labelName.text = def.name;
		labelDesc.text = def.desc;
		spriteIcon.spriteName = def.iconName;
		timer = 0f;
		isShowing = true;
	}
}
