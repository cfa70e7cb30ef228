/*
 * Runs the world map screen. Awake finds header, footer and map widgets by child name, and Start
 * hides the panel and collects every ButtonNode child. Init sets music and tips, refreshes node
 * states and labels, then places the map. If the completion count is above zero, the map jumps to
 * the player's current node; otherwise MapSweep scrolls from the last path node to the third node
 * with input disabled. UpdateContents reads completion, currencies and skill points from the game
 * managers and moves the bouncing arrow to the latest node.
 */
using UnityEngine;
using System.Collections;

public class PanelWorldMap : Panel
{
	#region INSPECTOR AND PROPERTIES

	private UIWidget containerHeader;
	private UIWidget containerFooter;
	private UIWidget containerUpgrade;
	private UIPanel containerMapUIPanel;
	private Transform containerMap;
	private Transform mapNodes;
	
	private UILabel		labelChallengeTickets;

	private UILabel labelComplete;
	private UILabel labelGold;
	private UILabel labelEpic;
	private UILabel labelSkillPoints;
	private UISprite spriteComplete;
	private UISprite spriteArrow;
	private UISprite spriteSale;

	/// <summary>
	/// Filled in Start from child ButtonNode components; it is null before that, which
	/// SetNodeStatuses checks for.
	/// </summary>
	private ButtonNode[] nodes;
	private ButtonNGUI buttonComplete;

	/// <summary>
	/// The latest node from the map manager, read again on each UpdateContents; null hides the
	/// arrow.
	/// </summary>
	MapNodeDef lastNode;
	
	//ANIM CURVES

	[Header("Map Scroll")]
	
	public float maxSpeed;
	/// <summary>
	/// MapSweep samples this with the fraction of the sweep already covered and multiplies it by
	/// maxSpeed to get the step for that frame.
	/// </summary>
	public AnimationCurve animCurve;

	/// <summary>
	/// Every collider under the map's parent, collected only on the intro path so MapSweep can turn
	/// them off and back on.
	/// </summary>
	private Collider[] worldMapColliders;

	private TweenAlpha spriteFade;

	#endregion

	#region CACHE

	public override void Awake()
	{
		base.Awake();

		containerHeader = transform.FindChild("cmpHeader").GetComponent<UIWidget>();
		containerFooter = transform.FindChild("containerFooter").GetComponent<UIWidget>();
		containerUpgrade = containerFooter.transform.FindChild("containerUpgrade").GetComponent<UIWidget>();
		containerMap = transform.FindChild("containerMap");
		containerMapUIPanel = containerMap.GetComponent<UIPanel>();
		mapNodes = containerMap.transform.FindChild("PrefabMapNodes");
		labelChallengeTickets = containerHeader.transform.FindChild("buttonTickets").transform.FindChild("label").GetComponent<UILabel>();
		labelComplete = containerFooter.transform.FindChild("labelComplete").GetComponent<UILabel>();
		labelGold = containerHeader.transform.FindChild("containerGold").transform.FindChild("labelGold").GetComponent<UILabel>();
		labelEpic = containerHeader.transform.FindChild("containerEpicCoins").transform.FindChild("labelAmount").GetComponent<UILabel>();
		labelSkillPoints = containerUpgrade.transform.FindChild("spritePoints").transform.FindChild("labelPoints").GetComponent<UILabel>();
		spriteComplete = containerFooter.transform.FindChild("spriteComplete").GetComponent<UISprite>();
		spriteArrow = containerMap.transform.FindChild("PrefabMapNodes").transform.FindChild("spriteArrow").GetComponent<UISprite>();
		spriteSale = containerFooter.transform.FindChild("containerShop").transform.FindChild("spriteSale").GetComponent<UISprite>();
		spriteFade = containerMap.parent.FindChild("spriteFade").GetComponent<TweenAlpha>();

		buttonComplete = spriteComplete.transform.FindChild("spriteGlass").GetComponent<ButtonNGUI>();
	}

	/// <summary>
	/// Runs after Awake, so buttonComplete is already cached when its callback is set here.
	/// </summary>
	private void Start()
	{
		Hide();

		nodes = GetComponentsInChildren<ButtonNode>();
		buttonComplete.ClickCallback = CompletePopup;
	}

	#endregion

	#region PUBLIC API

	public override void Init(Context ctx = null)
	{
		Game.SoundM.SetMusicTrackFaded(E.MusicList.Worldmap, 1f);

		Game.CheckTip((int)E.Tips.DuelSky);
		if (Game.MapM.GetNodeStatus((int)E.Maps.WorldMap) == (int)E.NodeStatus.Complete)
		{
			Game.CheckTip((int)E.Tips.DuelWorld);
		}
		
		// Epic coins and tickets stay hidden until the player owns some or has unlocked the
		// matching key item.
		labelEpic.gameObject.SetActive(Game.PlayerM.CurPlayer.CurrencyEpicCoins > 0 || Game.KeyItemM.GetKeyItemStatus((int)E.KeyItems.EpicShop) > 0);
		labelChallengeTickets.transform.parent.gameObject.SetActive(Game.PlayerM.CurPlayer.CurrencyChallengeTickets > 0 || Game.KeyItemM.GetKeyItemStatus((int)E.KeyItems.Tickets) > 0);

		SetNodeStatuses();
		UpdateContents();

		// Element 1 is the numerator of the completion ratio used in UpdateContents; above zero,
		// the intro sweep is skipped.
		if (Game.MapM.GetCompleteCount()[1] > 0)
			StartCoroutine(GoToNode());
		else
		{
			//Make a player unclickable if they're watching the intro
			worldMapColliders = containerMap.parent.transform.GetComponentsInChildren<Collider>();
			// The fade tween restarts from its first frame each time the intro plays.
			spriteFade.gameObject.SetActive(true);
			spriteFade.ResetToBeginning();
			spriteFade.enabled = true;
			StartCoroutine(MapSweep());
		}
		gameObject.SetActive(true);
	}

	public override void Hide()
	{
		gameObject.SetActive(false);
	}

	public void UpdateContents()
	{
		SetNodeStatuses();

		lastNode = Game.MapM.GetLatestNode();
		int latestNode = lastNode != null ? lastNode.id : -1;

		if (lastNode != null)
		{
			spriteArrow.gameObject.SetActive(true);
			PlaceArrow(latestNode);
		}
		else
		{
			spriteArrow.gameObject.SetActive(false);
		}

		int[] compArr = Game.MapM.GetCompleteCount();
		// Example: 7 of 20 gives 0.35, and Mathf.Round(350) / 10 shows 35%; one decimal place is
		// kept, so 1 of 3 shows 33.3%.
		float compRatio = (float)(compArr[1]) / (float)(compArr[0]);
		labelComplete.text = (Mathf.Round(compRatio * 1000) / 10).ToString() + "%";

		// The master orb appears only when both counts are equal, for example 20 of 20.
		spriteComplete.spriteName = compRatio == 1 ? "percentOrb_master" : "percentOrb";

		labelChallengeTickets.text = Game.PlayerM.CurPlayer.CurrencyChallengeTickets.ToString();
		labelGold.text = Game.PlayerM.CurPlayer.CurrencyGold.ToString();
		labelEpic.text = Game.PlayerM.CurPlayer.CurrencyEpicCoins.ToString();

		labelSkillPoints.text = Game.PlayerM.CurPlayer.skillPoints.ToString();
		labelSkillPoints.transform.parent.gameObject.SetActive(Game.PlayerM.CurPlayer.skillPoints > 0);

		// The upgrade button is found by name and its callback set again on every refresh.
		containerUpgrade.transform.FindChild("buttonUpgrade").GetComponent<ButtonNGUI>().ClickCallback = GoChar;
		
		spriteSale.gameObject.SetActive(Game.Server.IsSaleActive());
	}

	void GoChar()
	{
		Game.UI.ShowPanel(UIManager.Panels.Player, null);
	}

	void SetNodeStatuses()
	{
		if (nodes != null)
		{
			for (int i = 0; i < nodes.Length; i++)
			{
				nodes[i].SetStatus();
			}
		}
	}

	/// <summary>
	/// Scrolls so the player's current node sits at the view origin. clipOffset shifts by the
	/// node's y inside the map and the container by the negative of that, which keeps content and
	/// clipping aligned. The search leaves out the last entry of nodes, and it waits a frame only
	/// after a match.
	/// </summary>
	IEnumerator GoToNode()
	{
		int curNode = Game.PlayerM.CurPlayer.MapInfo.CurNode;
		for (int i = 0; i < nodes.Length - 1; i++)
		{
			if (curNode == nodes[i].nodeID)
			{
					containerMap.GetComponent<UIPanel>().clipOffset = new Vector2(0, nodes[i].transform.localPosition.y + mapNodes.localPosition.y);
					containerMap.transform.localPosition = new Vector3(0, (nodes[i].transform.localPosition.y + mapNodes.localPosition.y) * -1, 0);

				yield return new WaitForEndOfFrame();
			}
		}
	}

	/// <summary>
	/// Puts the arrow just above the matching node and sets its TweenPosition to bob from the
	/// node's spriteOffset to 40 units higher. Like GoToNode, the search leaves out the last entry
	/// of nodes.
	/// </summary>
	void PlaceArrow(int nodeID)
	{
		MapNodeDef toPlace = Game.MapM.GetMapNodeByID(nodeID);
		
		for (int i = 0; i < nodes.Length -1; i++)
		{
			if (toPlace.id == nodes[i].nodeID)
			{
				spriteArrow.transform.localPosition = new Vector3(nodes[i].transform.localPosition.x, nodes[i].transform.localPosition.y + .125f, nodes[i].transform.localPosition.z);
				spriteArrow.GetComponent<TweenPosition>().from = new Vector3(nodes[i].transform.localPosition.x, nodes[i].transform.localPosition.y + toPlace.spriteOffset, nodes[i].transform.localPosition.z);
				spriteArrow.GetComponent<TweenPosition>().to = new Vector3(nodes[i].transform.localPosition.x, nodes[i].transform.localPosition.y + toPlace.spriteOffset + 40, nodes[i].transform.localPosition.z);
			}
		}
	}

	#endregion

	#region CALLBACKS
	void CompletePopup()
	{
		// Same ratio as UpdateContents; a full map gets the congratulation text instead of the
		// progress hint.
		float compRatio = (float)(Game.MapM.GetCompleteCount()[1]) / (float)(Game.MapM.GetCompleteCount()[0]);
		string title = compRatio == 1 ? "Congrats!" : "Completion";
		string message = compRatio == 1 ? "You earned 100%. Compete in challenges while we work hard on new levels!" : "This is your World Map completion progress. Try to get 100%";

		Game.PopupM.CreateConfirmation(new object[]{title, message}, true, null, null);
	}
	#endregion

	#region COROUTINES

	//Control map movement
	IEnumerator MapSweep()
	{
		// Input stays off for the whole sweep; colliders come back on only after the loop ends.
		for (int i = 0; i < worldMapColliders.Length; i++)
		{
			worldMapColliders[i].enabled = false;
		}

		float startPoint = 0f;
		// The target scroll position is the negated y of the third node, the same convention
		// GoToNode uses.
		float dest = (nodes[2].transform.localPosition.y + mapNodes.transform.localPosition.y) * -1;
		float newYPosition = 0f;
		float currSpeed = 0f;
		float distRatio = 0f;

		float currDist = 0f;
		float maxDist = 0f;

		// The start is the node whose ID is last in GameDetails.mapNodePath; if no ButtonNode
		// matches, startPoint stays 0 and the container keeps its current position.
		MapNodeDef lastMapNode = Game.MapM.GetMapNodeByID(GameDetails.mapNodePath[GameDetails.mapNodePath.Length - 1]);	
		for (int i = 0; i < nodes.Length; i++)
		{
			if (nodes[i].nodeID == lastMapNode.id)
			{
				startPoint = nodes[i].transform.localPosition.y + mapNodes.localPosition.y;
				containerMapUIPanel.clipOffset = new Vector2(0, startPoint);
				containerMap.transform.localPosition = new Vector3(0, startPoint * -1, 0);
			}
		}

		// Both distances are measured from the starting position -startPoint, so currDist is 0 at
		// first and reaches maxDist at dest, and distRatio runs from 0 toward 1.
		maxDist = dest + startPoint;

		// Steps down each frame until the position is below dest, so it can end up to one step
		// past dest.
		while (containerMap.transform.localPosition.y >= dest)
		{
			currDist = containerMap.transform.localPosition.y + startPoint;
			distRatio = Mathf.Abs(currDist) / Mathf.Abs(maxDist);
			currSpeed = maxSpeed * animCurve.Evaluate(distRatio);
			newYPosition = containerMap.transform.localPosition.y - currSpeed;
			Utils.SetLocalY(containerMap.transform, newYPosition);
			// clipOffset follows the container's negated y so the visible area tracks the scroll.
			containerMapUIPanel.clipOffset = new Vector2(0, (newYPosition * -1f));

			yield return new WaitForEndOfFrame();
		}

		for (int i = 0; i < worldMapColliders.Length; i++)
		{
			worldMapColliders[i].enabled = true;
		}

		// The DuelSky tip is checked again once input is back on.
		Game.CheckTip((int)E.Tips.DuelSky);
		yield return null;
	}

	#endregion
}
