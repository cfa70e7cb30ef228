using UnityEngine;
using System.Collections;

/// <summary>
/// Game over button that plays a video ad and grants a random item when it finishes.
/// </summary>
public class ButtonGetItem : ButtonNGUI {
	public GameOver gameOver;

	public bool canClick = true;

	private void Start() {
		canClick = true;
	}

	public override void OnClick() {
		if(canClick) {
			base.OnClick();
			// Blocks repeat clicks until the reward coroutine resets the flag after the popup.
			canClick = false;
			Game.Ads.ShowVideoAd(true, RewardItem);
		}
	}

	// Function called to give the player some reward
	private void RewardItem() {
		// Chance to get weighted item
		int rewardId = Utils.GetWeightedChoice(new int[]{(int)E.UseItemTypes.HPPotion, (int)E.UseItemTypes.ManaPot, (int)E.UseItemTypes.Antidote}, new int[]{2, 2, 2});
		bool rare = false;

		// Roll for treasure hunt bonus
		int thBonus = Random.Range(0, 100);
		if(thBonus <= Game.PlayerM.GetAttribValue(E.Attribs.TreasureHunt)) {
			// Player gets super reward
			rewardId = Utils.GetWeightedChoice(new int[]{4, 11, 12}, new int[]{2, 2, 2});
			rare = true;
		}

		// The first watched video always gives the same item
		if(Game.PlayerM.GetMetricCount((int)E.Metrics.VideoAdsWatched) == 0) {
			rewardId = (int)E.UseItemTypes.Elixir;
		}

		// Buy, unforunately there is no def for this single time purchase
		UseItemDef iDef = Game.UseItemM.GetItemById(rewardId);
		Game.UseItemM.BoughtItem(iDef);

		// Pass test val to pass to popup
		string reward = rare ? "Rare Item! Congrats, you earned 1x " + iDef.name + "!" : 
			"Thanks for watching! You earned 1x " + iDef.name + "!";
		
		// Wait for video to end then show an item
		StartCoroutine(Delayed(reward));

		// Metric engagement
		Game.PlayerM.MetricTrigger((int)E.Metrics.VideoAdsWatched);

		// Send analytics
		UnityEngine.Analytics.Analytics.CustomEvent("Ad Watch - Game Over Item", new System.Collections.Generic.Dictionary<string, object>()
		                                            {
				{ "Did They Watch it?", true }
			});
	}

	// Shows the reward popup after a delay
	private IEnumerator Delayed(string desc) {
		// Delay
		yield return new WaitForSeconds(1f);
		// Show rewarded item popup
		Game.PopupM.SetActivePopup(E.PopupList.Info).GetComponent<PopupInfo>().SetValues("Congrats!", desc, "icon_storeItems");
		// Reset loot item
		gameOver.SetWatchAd(false);
		canClick = true;
	}
}
