/*
 * Runs the consolation chest sequence. SetValue stores the prize and tier and reads the player's
 * score; Init then loads the tier's chest prefab and picks the prize icon and a random click
 * count. Update counts clicks, shaking the chest each time, and once enough land it starts
 * ScreenFlash. ScreenFlash flashes the screen and opens the chest with a tip, then AwardPrize
 * waits for one more click. That click grants the prize and replaces this popup with the
 * challenge-over popup, with the prize popup opened after it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class PopupConsolationPrize : NGUIPopup
{
	#region INSPECTOR AND PROPERTIES

	private UIWidget containerBG;
	private UIWidget containerNextChest;
	private UIWidget containerPrizeAwarded;

	private UILabel labelScore;
	private UILabel labelClaimPrize;

	private UISprite spritePrize;
	private UISprite spriteFlash;
	private UISprite spriteItem;
	private UISprite spriteScreenFlash;

	private GameObject chestSparkle;

	private Transform spriteChest;
	private TweenRotation spriteChestClosed;
	private TweenPosition spriteTween;

	private MapNodeTipInfo tierTip;

	/// <summary>
	/// clicksToOpen is set once in Init; currClicks only grows in Update.
	/// </summary>
	private int clicksToOpen, currClicks, prizeTier, score;
	private string tip;

	/// <summary>
	/// Update sets chestOpened as soon as the flash starts, so ScreenFlash starts only once;
	/// OpenChest sets it again.
	/// </summary>
	private bool prizeAwarded, chestOpened;

	private PrizeDef prizeDef;

	[Designer]
	public E.SoundList chestHitSound;
	/// <summary>
	/// Init overwrites both sounds, so values set on the component are replaced.
	/// </summary>
	public E.SoundList chestOpenSound;

	#endregion

	#region CACHE

	public override void Awake()
	{
		base.Awake();

		containerBG = transform.FindChild("containerBG").GetComponent<UIWidget>();
		containerNextChest = containerBG.transform.FindChild("containerNextChest").GetComponent<UIWidget>();
		containerPrizeAwarded = transform.FindChild("containerPrizeAwarded").GetComponent<UIWidget>();
		spriteFlash = transform.FindChild("spriteFlash").GetComponent<UISprite>();
		spritePrize = containerBG.transform.FindChild("spritePrize").GetComponent<UISprite>();
		spriteItem = containerPrizeAwarded.transform.FindChild("spriteItem").GetComponent<UISprite>();
		spriteTween = spritePrize.GetComponent<TweenPosition>();
		labelScore = containerBG.transform.FindChild("labelScore").GetComponent<UILabel>();
		labelClaimPrize = containerBG.transform.FindChild("labelClaimPrize").GetComponent<UILabel>();
		spriteScreenFlash = transform.FindChild("spriteFlash").GetComponent<UISprite>();

	}

	#region setup

	//Method to recieve data
	public void SetValue(PrizeDef _prizeDef, int _prizeTier)
	{
		prizeDef = _prizeDef;
		prizeTier = _prizeTier;

		score = Game.PlayerM.GetScore();
		Init();

	}

	void Update()
	{

		// Each press shakes the chest with its rotation tween and hides the sparkle; the finish
		// handler added in SetChest rewinds the tween and shows the sparkle again.
		if (currClicks < clicksToOpen && Input.GetMouseButtonDown(0))
		{
			spriteChestClosed.PlayForward();
			currClicks++;
			chestSparkle.SetActive(false);

			Game.SoundM.Play2DSound(chestHitSound, 1f, 1f);
		}
		else if (currClicks >= clicksToOpen && !chestOpened)
		{
			chestOpened = true;
			StartCoroutine(ScreenFlash());
		}
	}

	/// <summary>
	/// Random.Range with int bounds leaves out the upper bound, so the chest takes 3, 4 or 5 clicks
	/// to open.
	/// </summary>
	void Init()
	{

		//Sets how many clicks it takes to open a chest randomly.
		clicksToOpen = Random.Range(3,6);

		// Gear and Item icons are named from the id of the definition looked up with prizeValue;
		// any other type keeps the sprite's current atlas and name.
		switch (prizeDef.prizeType)
		{
			case PrizeTypes.Gear:
				spritePrize.atlas = Game.UI.gearAtlas;
				spritePrize.spriteName = "gearIcon_" + Game.GearM.GetGearByID((int)prizeDef.prizeValue).id.ToString();
				break;
			case PrizeTypes.Item:
				spritePrize.atlas = Game.UI.itemAtlas;
				spritePrize.spriteName = "itemIcon_" + Game.UseItemM.GetItemById((int)prizeDef.prizeValue).id.ToString();
				break;
			case PrizeTypes.Gold:
				spritePrize.atlas = Game.UI.uiAtlas;
				spritePrize.spriteName = "icon_coin";
				break;
			default:
				break;
		}

		SetChest();

		spriteFlash.gameObject.SetActive(false);


		labelScore.text		= score.ToString();

		// The awarded-item sprite copies the prize icon, so this has to come after the switch.
		spriteItem.atlas = spritePrize.atlas;
		spriteItem.spriteName = spritePrize.spriteName;

		// For any tier other than 4, the gap is scoreNeeded at row prizeTier, column 0, minus the
		// score. Example: 500 needed with 420 scored reads 80 points away.
		tip = prizeTier != 4 ? "You were only " + (Game.ActiveMapNode.scoreNeeded[prizeTier, 0] - Game.PlayerM.GetScore()).ToString() +  " points away from a better prize! Better scores earn better prizes!" :
										"Get high scores to continue earning epic chests!";
		tierTip = new MapNodeTipInfo(tip, 50, "popUp_jebTip");

		chestHitSound = E.SoundList.PlayerBluntHit;
		chestOpenSound = E.SoundList.PlayerPickUpChest;

		Game.SoundM.Play2DSound(E.SoundList.ItemAppeared, 1f, 1f);
	}
	#region flash stuff
	/// <summary>
	/// Polls each frame for a click. That click awards the prize, hides the background, swaps the
	/// active popup for the challenge-over popup of the active map node, opens the prize popup and
	/// closes the tip.
	/// </summary>
	IEnumerator AwardPrize()
	{
		while (!prizeAwarded)
		{
			if (Input.GetMouseButtonDown(0))
			{
				Game.MapM.AwardPrize(prizeDef.id, false);
				containerBG.gameObject.SetActive(false);

				Game.PopupM.RemoveActivePopup(false);
				Game.PopupM.SetActivePopup(E.PopupList.ChallengeOver, false, false).GetComponent<PopupChallengeOver>().SetValue(Game.ActiveMapNode, score);
				Game.PopupM.SetActivePopup(E.PopupList.Prize, false, false).GetComponent<PopupPrize>().SetValue(prizeDef, true);

				prizeAwarded = true;
				Game.UI.CloseTipText();
				yield return new WaitForEndOfFrame();
			}
			yield return null;
		}
	}

	void OpenChest()
	{
		spriteFlash.gameObject.SetActive(true);
		spritePrize.gameObject.SetActive(true);

		// Swaps the closed chest for its open parts and shine.
		spriteChest.FindChild("chestClosed").gameObject.SetActive(false);
		spriteChest.FindChild("chestBottom").gameObject.SetActive(true);
		spriteChest.FindChild("chestMid").gameObject.SetActive(true);
		spriteChest.FindChild("chestTop").gameObject.SetActive(true);
		spriteChest.FindChild("spriteShine").gameObject.SetActive(true);
		chestSparkle.SetActive(false);

		containerNextChest.gameObject.SetActive(true);
		labelClaimPrize.gameObject.SetActive(false);

		chestOpened = true;
		Game.UI.ShowTipText(tierTip);
	}

	void SetChest()
	{
		// The prefab path ends in the tier number, so each tier needs its own
		// cmpContainerChestTier prefab.
		GameObject toLoad = (GameObject) Resources.Load("UI/WorldMap/cmpContainerChestTier" + prizeTier.ToString());
		spriteChest = NGUITools.AddChild(containerBG.gameObject, toLoad).transform;
		// Keeps the prefab's own local position inside containerBG.
		spriteChest.localPosition = toLoad.transform.localPosition;
		spriteChestClosed = spriteChest.FindChild("chestClosed").GetComponent<TweenRotation>();
		chestSparkle = spriteChest.FindChild("chestSparkle").gameObject;
		// After each shake the tween plays back, the rotation resets and the sparkle returns until
		// the next click.
		spriteChestClosed.AddOnFinished(() => {spriteChestClosed.PlayReverse(); spriteChestClosed.transform.localRotation = Quaternion.identity; chestSparkle.SetActive(true);});
	}
	#endregion
	#endregion
	#region COROUTINES
	IEnumerator ScreenFlash()
	{
		// The flash runs in parallel. The chest opens after 0.5 seconds and the award wait starts
		// 0.5 seconds later, so clicks during that second do nothing.
		StartCoroutine(DQUtils.FlashWidgetAlpha(spriteScreenFlash, 0.5f));
		yield return new WaitForSeconds(0.5f);
		OpenChest();
		Game.SoundM.Play2DSound(chestOpenSound, 1f, 1f);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(AwardPrize());
	}
	#endregion
	#endregion
}
