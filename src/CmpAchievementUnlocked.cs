using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Banner announcing unlocked achievements, one at a time: each fades in, stays, then fades out, and
/// the next queued one follows. Uses frame time, so it also plays while the game clock is paused.
/// CmpItemFound is the same banner for found items.
/// </summary>
public class CmpAchievementUnlocked : MonoBehaviour
{
	private const float showTime = 3f;
	private const float fadeTime = 0.25f;

	private UIWidget widget;
	protected UILabel labelName;
	protected UISprite spriteIcon;

	// Each entry fills in the banner when its turn comes.
	private Queue<Action> queue = new Queue<Action>();
	private bool isShowing;
	private float timer;

	private void Awake()
	{
		widget = GetComponent<UIWidget>();
		labelName = transform.FindChild("labelName").GetComponent<UILabel>();
		spriteIcon = transform.FindChild("spriteIcon").GetComponent<UISprite>();
		widget.alpha = 0f;
	}

	private void Update()
	{
		if (!isShowing)
		{
			if (queue.Count > 0)
			{
				queue.Dequeue()();
				timer = 0f;
				isShowing = true;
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
		Enqueue(() =>
		{
			labelName.text = def.name;
			transform.FindChild("labelDesc").GetComponent<UILabel>().text = def.desc;
			spriteIcon.spriteName = def.iconName;
		});
	}

	protected void Enqueue(Action show)
	{
		queue.Enqueue(show);
	}
}
