/*
 * Starts the battle for a map node from its popup; SetValue must provide the node and popup first.
 * A master button uses subTypeIDMaster unless that is -1, otherwise subTypeID.
 */
using UnityEngine;

public class ButtonPopupNodeBattle : ButtonNGUI
{
	MapNodeDef nodeDef;
	NGUIPopup popup;
	public bool isMaster;

	public override void Awake () 
	{
		base.Awake();
		
	}
	
	public void SetValue(MapNodeDef _nodeDef, NGUIPopup _popup)
	{
		nodeDef = _nodeDef;
		popup = _popup;
	}

	public override void OnClick()
	{
		base.OnClick();

		if(nodeDef != null)
		{
			if(isMaster && nodeDef.subTypeIDMaster != -1)
			{
				Game.StartGame(Game.Data.gameModes.gameModeData[nodeDef.subTypeIDMaster], nodeDef);
				popup.Remove();
			}
			else
			{
				Game.StartGame(Game.Data.gameModes.gameModeData[nodeDef.subTypeID], nodeDef);
				popup.Remove();
			}
		}
	}
}
