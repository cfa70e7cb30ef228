using UnityEngine;

/// <summary>
/// HUD button of the daily dungeon that opens the list of the dungeon's rule modifiers. There is one
/// in the scene, reached through Instance. SlideIn brings it in from slideDistance to the right of
/// where it sits in the scene.
/// </summary>
public class ButtonDungeonMod : ButtonNGUI
{
	public static ButtonDungeonMod Instance;

	private const float slideTime = 0.3f;
	private const float slideDistance = 200f;

	private Vector3 shownPosition;
	private float slideTimer;
	private bool isSliding;

	public override void Awake()
	{
		base.Awake();
		Instance = this;
		shownPosition = transform.localPosition;
	}

	public override void Update()
	{
		base.Update();
		if (isSliding)
		{
			slideTimer += Time.deltaTime;
			float t = Mathf.Clamp01(slideTimer / slideTime);
			transform.localPosition = shownPosition + new Vector3(slideDistance * (1f - t), 0f, 0f);
			isSliding = t < 1f;
		}
	}

	public override void OnClick()
	{
		base.OnClick();
		PopupManager.ShowDungeonPopup(DungeonPopupType.Mod);
	}

	public void SlideIn()
	{
		// Already showing: stays where it is.
		if (gameObject.activeSelf)
		{
			return;
		}
		gameObject.SetActive(true);
		transform.localPosition = shownPosition + new Vector3(slideDistance, 0f, 0f);
		slideTimer = 0f;
		isSliding = true;
	}

	public void Hide()
	{
		isSliding = false;
		transform.localPosition = shownPosition;
		gameObject.SetActive(false);
	}
}
