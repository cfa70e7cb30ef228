/*
 * A popup button that replays a challenge. SetValue stores the node and its popup and shows the
 * ticket cost, in red when the player has fewer tickets. OnClick either spends the tickets, starts
 * the node's game mode and removes the popup, or shows the not-enough-tickets prompt.
 */
using UnityEngine;

public class ButtonPopupNodeChallenge : ButtonNGUI
{
	#region MEMBERS

	private MapNodeDef nodeDef;
	private NGUIPopup popup;

	private UILabel labelCost;

	#endregion

	#region CACHE

	public override void Awake()
	{
		base.Awake();

		labelCost = transform.FindChild("label").GetComponent<UILabel>();
	}

	#endregion
	
	#region PUBLIC API

	public void SetValue(MapNodeDef _nodeDef, NGUIPopup _popup)
	{
		nodeDef = _nodeDef;
		popup = _popup;

		labelCost.text = nodeDef.challengeTicketCost.ToString();
		labelCost.color = nodeDef.challengeTicketCost > Game.PlayerM.CurPlayer.CurrencyChallengeTickets ? Color.red : Color.white;
	}

	#endregion

	#region CALLBACKS

	public override void OnClick()
	{
		// Until SetValue has run, a click does nothing, not even the base click handling.
		if (nodeDef != null)
		{
			base.OnClick();

			// Equal counts pass; for example, a cost of 3 with 3 tickets spends all three.
			if (nodeDef.challengeTicketCost <= Game.PlayerM.CurPlayer.CurrencyChallengeTickets)
			{
				Game.PlayerM.DecreaseCurrency(E.Currency.Tickets, nodeDef.challengeTicketCost);
				Game.StartGame(Game.Data.gameModes.gameModeData[nodeDef.subTypeID], nodeDef);
				popup.Remove();
			}
			else
			{
				UIManager.ShowNotEnoughChallengeTickets(null);
			}
		}
	}

	#endregion
}
