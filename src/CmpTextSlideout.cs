using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Short announcements ("Elite Monster!") that slide in from the side, stay, and slide back out, one
/// at a time. The shown position is where the object sits in the scene; hidden is slideDistance to
/// the right of it.
/// </summary>
public class CmpTextSlideout : MonoBehaviour
{
	private const float showTime = 2f;
	private const float slideTime = 0.25f;
	private const float slideDistance = 400f;

	private UILabel label;
	private Vector3 shownPosition;
	private Vector3 hiddenPosition;

	private Queue<string> queue = new Queue<string>();
	private bool isShowing;
	private float timer;

	private void Awake()
	{
		label = transform.FindChild("label").GetComponent<UILabel>();
		shownPosition = transform.localPosition;
		hiddenPosition = shownPosition + new Vector3(slideDistance, 0f, 0f);
		transform.localPosition = hiddenPosition;
	}

	private void Update()
	{
		if (!isShowing)
		{
			if (queue.Count > 0)
			{
				label.text = queue.Dequeue();
				timer = 0f;
				isShowing = true;
			}
			return;
		}

		timer += Time.deltaTime;
		// 1 is fully in: rises over slideTime, holds, falls over the last slideTime of showTime.
		float t = Mathf.Clamp01(Mathf.Min(timer, showTime - timer) / slideTime);
		transform.localPosition = Vector3.Lerp(hiddenPosition, shownPosition, t);
		if (timer >= showTime)
		{
			transform.localPosition = hiddenPosition;
			isShowing = false;
		}
	}

	public void AddText(string text)
	{
		queue.Enqueue(text);
	}
}
