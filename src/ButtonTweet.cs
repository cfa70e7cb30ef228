/*
 * Builds a share message and opens it as a tweet intent URL, or as the Twitter app's post URL on
 * iOS. With an empty custom message it picks a template filled from runStats; otherwise it reports
 * the score set by SetTwitterMessage for the named challenge.
 */
using UnityEngine;

public class ButtonTweet : ButtonNGUI {

	private const string TWEET_LANGUAGE = "en";
	private string TWITTER_ADDRESS = "https://twitter.com/intent/tweet?text=";

	int score;
	int enemies;

	string customMessage;

	public void SetTwitterMessage(int _score, string _message) {
		score = _score;
		customMessage = _message;
	}

	public override void OnClick() {
		base.OnClick();

		if(GameDetails.isIOS()) {
			// On iOS the field is overwritten, so every later click on this component uses the app
			// scheme.
			TWITTER_ADDRESS = "twitter://post?message=";	
		}

		if(customMessage == string.Empty) {
			score = Mathf.RoundToInt(Game.PlayerM.runStats[0]);
			enemies = Mathf.RoundToInt(Game.PlayerM.runStats[1]);
			// Random.Range with int bounds excludes the upper bound, so msgType is 1, 2 or 3.
			int msgType = Random.Range(1, 4);
			switch(msgType) {
			case 1:
				ShareToTwitter("WOOO! I dashed " + score + " meters in #DashQuest. You gotta try it out " + GameDetails.GetAppStoreLink());
				break;
			case 2:
				ShareToTwitter("Boom. " + enemies + " baddies crushed in #DashQuest. Can you do better? " + GameDetails.GetAppStoreLink());
				break;
			case 3:
				ShareToTwitter(score + " points. Deal with it #DashQuest " + GameDetails.GetAppStoreLink());
				break;
			default:
				ShareToTwitter("My hero was slain after " + score + " meters. Can you do better? #DashQuest " + GameDetails.GetAppStoreLink());
				break;
			}
		}
		else {
			ShareToTwitter("WOOO! I got " + score.ToString() + " on the " + customMessage + " challenge in #DashQuest. Try to beat me " + GameDetails.GetAppStoreLink());
		}
	}
	
	private void ShareToTwitter(string textToDisplay){
		// EscapeURL writes spaces as '+', which the next step turns into %20; a literal '+' in the
		// text is already escaped as %2B and stays unchanged.
		string message = TWITTER_ADDRESS + WWW.EscapeURL (textToDisplay);
		
		// Fix special characters
		message = message.Replace("+", "%20");
		
		Application.OpenURL (message);
	}
}
