using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Banner announcing found items, one at a time: each fades in, stays, then fades out, and the next
/// queued one follows. Uses frame time, so it also plays while the game clock is paused.
/// </summary>
public class CmpItemFound : MonoBehaviour
{
	private const float showTime = 3f;
	private const float fadeTime = 0.25f;

	private UIWidget widget;
	private UILabel labelName;
	private UISprite spriteIcon;

	private Queue<UseItemDef> queue = new Queue<UseItemDef>();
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
				Show(queue.Dequeue());
			}
			return;
		}

		timer += Time.deltaTime;
		widget.alpha = Mathf.Clamp01(Mathf.Min(timer, showTime - timer) / fadeTime);
		if (timer >= showTime)
		{
			widget.alpha = 0f;
			isShowing = false;
		}
	}

	public void AddItemFound(UseItemDef def)
	{
		queue.Enqueue(def);
	}

	private void Show(UseItemDef def)
	{
		labelName.text = def.name;
		// Item icons are named by id, as on the HUD item buttons.
		spriteIcon.spriteName = "itemIcon_" + def.id.ToString();
		timer = 0f;
		isShowing = true;
	}
}
