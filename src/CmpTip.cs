using UnityEngine;

/// <summary>
/// Tip bubble with an icon beside the text. A new tip replaces the one on show; each stays for its
/// own duration unless closed first. Uses frame time, so it also runs while the game clock is paused.
/// </summary>
public class CmpTip : MonoBehaviour
{
	private const float fadeTime = 0.25f;

	private UIWidget widget;
	private UILabel labelText;
	private UISprite spriteIcon;

	private MapNodeTipInfo curTip;
	private float timer;

	private void Awake()
	{
		widget = GetComponent<UIWidget>();
		labelText = transform.FindChild("labelText").GetComponent<UILabel>();
		spriteIcon = transform.FindChild("spriteIcon").GetComponent<UISprite>();
		widget.alpha = 0f;
	}

	private void Update()
	{
		if (curTip == null)
		{
			return;
		}

		timer += Time.deltaTime;
		// Rises over fadeTime, holds, and falls over the last fadeTime of the tip's duration.
		widget.alpha = Mathf.Clamp01(Mathf.Min(timer, curTip.duration - timer) / fadeTime);
		if (timer >= curTip.duration)
		{
			Close();
		}
	}

	public void Add(MapNodeTipInfo tip)
	{
		curTip = tip;
		labelText.text = tip.text;
		spriteIcon.spriteName = tip.iconName;
		timer = 0f;
		widget.alpha = 0f;
	}

	/// <summary>
	/// Closes the tip on show. With a text, only a tip showing that text is closed.
	/// </summary>
	public void CloseText(string text = "")
	{
		if (curTip != null && (text == string.Empty || curTip.text == text))
		{
			Close();
		}
	}

	private void Close()
	{
		curTip = null;
		widget.alpha = 0f;
	}
}
