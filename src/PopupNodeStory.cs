/*
 * Shows a story node's text and sets the node's status to 1 in the player's map info as soon as it
 * is filled. Closing does the found-item check, may show a tip, and refreshes the world map panel.
 */
using UnityEngine;

public class PopupNodeStory : NGUIPopup {

    private MapNodeDef nodeDef;

    private UIWidget containerBG;

    private ButtonClose buttonClose;
    private UILabel labelDesc;

    public override void Awake() {
        base.Awake();
        containerBG = transform.FindChild("containerBG").GetComponent<UIWidget>();
        buttonClose = transform.FindChild("buttonClose").GetComponent<ButtonClose>();
        labelDesc = containerBG.transform.FindChild("labelDesc").GetComponent<UILabel>();
    }

    public void SetValue(MapNodeDef _nodeDef) {
        nodeDef = _nodeDef;
        Init();
    }

    private void Init() {
        if (nodeDef != null) {

            labelDesc.text = nodeDef.desc;
            // The status is set when the popup opens, not when it is closed.
            Game.PlayerM.CurPlayer.MapInfo.SetNodeStatus(nodeDef.id, 1);

            buttonClose.ClickCallback = CloseTip;
        }
    }

    public void TurnOffClick() {
        labelDesc.transform.FindChild("buttonText").gameObject.SetActive(false);
    }

    public void CloseTip()  {
        Game.MapM.CheckForFoundItem(nodeDef);
        if ( nodeDef.mapNodeTipInfo != null && Game.KeyItemM.GetKeyItemStatus( 11 ) == (int)E.ItemStatus.Bought ) {
            Game.UI.ShowTipText( nodeDef.mapNodeTipInfo[Random.Range(0, nodeDef.mapNodeTipInfo.Length)] );
        }
        Game.UI.panelWorldMap.UpdateContents();
    }
}
