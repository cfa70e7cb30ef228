/*
 * Shows the result of a challenge run. SetValue stores the node and score, switches the header for
 * minigames and calls Init. Init gives the node to the replay, tweet and leaderboard buttons and
 * fills in the name, score, next prize threshold and a new-best marker. Up to five chest sprites
 * match the node's prizes: collected chests show open, chests past the next unclaimed prize are
 * greyed, and a burst marks that next chest.
 */
using UnityEngine;

public class PopupChallengeOver : NGUIPopup
{
	#region MEMBERS

	MapNodeDef nodeDef;

	#endregion

	#region INSPECTOR AND PROPERTIES
	
	private UIWidget containerBG;
	private UIWidget containerPrize;
	private UIWidget containerChests;
	private ButtonPopupNodeChallenge buttonPlay;
	private ButtonPopupNodeLeaderboard buttonLeaderboard;
	private ButtonClose buttonClose;
	private ButtonTweet buttonTweet;
	private UILabel labelName;
	private UILabel labelScore;
	private UILabel labelPrize;
	private UILabel labelBest;
	private UISprite spriteBurst;
	private UISprite spriteHeader;
	/// <summary>
	/// Fixed at five; Awake needs children named spritePrize0 to spritePrize4, and prizes past the
	/// fifth get no chest.
	/// </summary>
	private UISprite[] spriteChests = new UISprite[5];

	int score;

	#endregion

	#region CACHE

	public override void Awake()
	{
		base.Awake();

		containerBG = transform.FindChild("containerBG").GetComponent<UIWidget>();
		containerPrize = containerBG.transform.FindChild("containerPrize").GetComponent<UIWidget>();
		containerChests = containerBG.transform.FindChild("containerChests").GetComponent<UIWidget>();
		buttonPlay = containerBG.transform.FindChild("buttonPlay").GetComponent<ButtonPopupNodeChallenge>();
		buttonLeaderboard = containerBG.transform.FindChild("buttonLeaderboard").GetComponent<ButtonPopupNodeLeaderboard>();
		buttonClose = containerBG.transform.FindChild("buttonClose").GetComponent<ButtonClose>();
		buttonTweet = GetComponentInChildren<ButtonTweet>();
		labelName = containerBG.transform.FindChild("labelTitle").GetComponent<UILabel>();
		labelScore = containerBG.transform.FindChild("labelScore").GetComponent<UILabel>();
		labelPrize = containerPrize.transform.FindChild("labelNextScore").GetComponent<UILabel>();
		labelBest = containerBG.transform.FindChild("labelNewBest").GetComponent<UILabel>();
		spriteBurst = containerChests.transform.FindChild("spriteBurst").GetComponent<UISprite>();
		spriteHeader = containerBG.transform.FindChild("spriteHeader").GetComponent<UISprite>();

		for (int i = 0; i < spriteChests.Length; i++)
		{
			spriteChests[i] = containerChests.transform.FindChild("spritePrize" + i).GetComponent<UISprite>();
		}
	}

	#endregion

	#region PUBLIC METHODS

	public void SetValue(MapNodeDef _nodeDef, int _score)
	{
		nodeDef = _nodeDef;
		score = _score;

		// Only the minigame case changes the header; other node types keep the sprite already set.
		if (nodeDef.nodeType == E.NodeType.Minigame)
		{
			spriteHeader.spriteName = "popUpHeader_miniGame";
		}
		Init();
	}
	#endregion

	#region INIT

	void Init()
	{
		if (nodeDef != null)
		{
			buttonPlay.SetValue(nodeDef, this);
			buttonTweet.SetTwitterMessage(score, nodeDef.name);
			buttonLeaderboard.SetValue(nodeDef);

			labelName.text = nodeDef.name;
			// Shows the score needed for the next prize, or ???? when the node has no prizes or
			// none remain.
			labelPrize.text = nodeDef.mapNodePrizes != null && nodeDef.GetNextPrizeDef() != null ? nodeDef.GetNextPrizeDef().scoreRequired.ToString() : "????";
			labelScore.text = score.ToString();
			// A tie counts as a new best, so equalling the stored modeBest also shows the label
			// and plays the sound.
			bool newBest = score >= Game.PlayerM.CurPlayer.MapInfo.modeBest[nodeDef.subTypeID];
			labelBest.gameObject.SetActive(newBest);

			if (newBest) Game.SoundM.Play2DSound(E.SoundList.UINewBest, 1f, 1f);

			buttonLeaderboard.SetValue(nodeDef);

			buttonClose.ClickCallback = CloseCallback;

			// initialize chests in the chests container
			for (int i = 0; i < spriteChests.Length; i++)
			{
				// Checks mapNodePrizes for null, like the label above, so a node without a prize
				// array shows no chests.
				spriteChests[i].gameObject.SetActive(nodeDef.mapNodePrizes != null && i < nodeDef.mapNodePrizes.Length);

				// Stops once i passes the last prize; with 3 prizes, sprite 3 is hidden by the
				// line above and the loop ends there.
				if (nodeDef.mapNodePrizes == null || i > nodeDef.mapNodePrizes.Length - 1)
					break;

				// A collected prize switches the chest to its _open sprite variant.
				spriteChests[i].spriteName = Game.MapM.GetPrizeCollected(nodeDef.mapNodePrizes[i]) ? spriteChests[i].spriteName + "_open" : spriteChests[i].spriteName;
				// Chests up to and including the next prize index stay white and later ones are
				// grey; an index of -1 lights all of them. Example: index 1 lights chests 0 and 1.
				spriteChests[i].color = i <= Game.MapM.GetNextPrizeIndex(nodeDef.id) || Game.MapM.GetNextPrizeIndex(nodeDef.id) == -1 ? Color.white : new Color(0.3f, 0.3f, 0.3f);
			}
			int closestChest = Game.MapM.GetNextPrizeIndex(nodeDef.id);
			// An index of -1 puts the burst on the last chest; other indices are capped at 4 to
			// stay inside spriteChests.
			closestChest = closestChest == -1 ? spriteChests.Length - 1 : Mathf.Min(closestChest, spriteChests.Length - 1);

			spriteBurst.transform.localPosition = spriteChests[closestChest].transform.localPosition;
		}
	}

	#endregion

	#region CALLBACKS

	public void CloseCallback()
	{
		Game.UI.ShowPanel(UIManager.Panels.WorldMap);
	}

	#endregion
}
