/*
 * A button that, once it has a map node, opens the leaderboard for that node's game mode on click;
 * without a node it only runs the base click.
 */
using UnityEngine;

public class ButtonPopupNodeLeaderboard : ButtonNGUI
{
	#region MEMBERS

	MapNodeDef nodeDef;

	#endregion
	
	#region PUBLIC API

	public void SetValue(MapNodeDef _nodeDef)
	{
		nodeDef = _nodeDef;
	}

	#endregion

	#region CALLBACKS

	public override void OnClick()
	{
		base.OnClick();

		if (nodeDef != null)
		{
			UnityServices.ShowLeaderboard(Game.Data.gameModes.gameModeData[nodeDef.subTypeID].GetLeaderboardID());
		}
	}

	#endregion
}
