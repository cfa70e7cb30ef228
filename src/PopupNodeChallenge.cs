/*
 * Fills a world-map popup for a challenge-style node: name, description, icon, best score, the
 * score needed for the next prize, and, for Challenge nodes, up to four rule labels taken from the
 * node's game mode. SetValue has to run before Init because it looks up the condition labels,
 * which Awake does not cache. The play and close buttons both run CloseTip, which refreshes the
 * world map panel and closes the tip text.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupNodeChallenge : NGUIPopup {

    private MapNodeDef nodeDef;

    private UIWidget containerBG;
    private UIWidget containerConditions;
    private UIWidget containerPrize;

    private ButtonPopupNodeChallenge buttonPlay;
    private ButtonPopupNodeLeaderboard buttonLeaderboard;
    private ButtonClose buttonClose;

    private UILabel labelName;
    private UILabel labelDesc;
    private UILabel labelBest;
    private UILabel labelPrize;
    /// <summary>
    /// These entries are filled only when a Challenge node is set; for other node types they stay
    /// null and are never read.
    /// </summary>
    private UILabel[] labelConditions = new UILabel[4];

    private UISprite spriteIcon;

    public override void Awake() {
        base.Awake();
        containerBG = transform.FindChild("containerBG").GetComponent<UIWidget>();
        containerPrize = containerBG.transform.FindChild("containerPrize").GetComponent<UIWidget>();
        buttonPlay = containerBG.transform.FindChild("buttonPlay").GetComponent<ButtonPopupNodeChallenge>();
        buttonLeaderboard = containerBG.transform.FindChild("buttonLeaderboard").GetComponent<ButtonPopupNodeLeaderboard>();
        buttonClose = containerBG.transform.FindChild("buttonClose").GetComponent<ButtonClose>();
        labelName = containerBG.transform.FindChild("labelTitle").GetComponent<UILabel>();
        labelDesc = containerBG.transform.FindChild("labelDesc").GetComponent<UILabel>();
        labelBest = containerBG.transform.FindChild("labelBest").GetComponent<UILabel>();
        labelPrize = containerPrize.transform.FindChild("labelNextScore").GetComponent<UILabel>();
        spriteIcon = containerBG.transform.FindChild("spriteIcon").GetComponent<UISprite>();
    }

    public void SetValue(MapNodeDef _nodeDef) {
        nodeDef = _nodeDef;

        // Condition labels are looked up again on each SetValue for a Challenge node.
        if (nodeDef.nodeType == E.NodeType.Challenge) {
            containerConditions = containerBG.transform.FindChild("containerConditions").GetComponent<UIWidget>();
            for (int x = 0; x < labelConditions.Length; x++) {
                labelConditions[x] = containerConditions.transform.FindChild("labelCondition" + x).GetComponent<UILabel>();
            }
        }

        Init();
    }

    private void Init() {
        if (nodeDef != null) {

            //set up buttons
            buttonPlay.SetValue(nodeDef, this);
            buttonLeaderboard.SetValue(nodeDef);

            //set texts
            labelName.text = nodeDef.name;
            labelDesc.text = nodeDef.desc;
            // Shows "???" when the node has no prize list or no next prize remains.
            labelPrize.text = (nodeDef.mapNodePrizes != null && nodeDef.GetNextPrizeDef() != null) ? nodeDef.GetNextPrizeDef().scoreRequired.ToString() : "???";
            spriteIcon.spriteName = nodeDef.challengeIcon;

            if (nodeDef.nodeType == E.NodeType.Challenge) {
                List<ModeRules> conditions = new List<ModeRules>();
                GameModeDef modeDef;
                // The mode's modeRules array holds one flag per rule index, and an entry of 1 adds
                // that index as a condition, so {0, 1, 0, 1} yields rules 1 and 3.
                modeDef = Game.Data.gameModes.gameModeData[nodeDef.subTypeID];

                for (int i = 0; i < modeDef.modeRules.Length; i++) {
                    if (modeDef.modeRules[i] == 1) {
                        conditions.Add((ModeRules)i);
                    }
                }

                // Labels beyond the number of conditions are hidden, and conditions past the
                // fourth have no label to show them.
                for (int i = 0; i < labelConditions.Length; i++) {
                    labelConditions[i].gameObject.SetActive(i < conditions.Count);

                    if (i < conditions.Count) {
                        labelConditions[i].text = GameDetails.conditionsText[(int)conditions[i]].ToString();
                    }
                }
            }

            // The best score is read by the node's subTypeID, the same index used to pick the game
            // mode.
            labelBest.text = Game.PlayerM.CurPlayer.MapInfo.modeBest[nodeDef.subTypeID].ToString();

            buttonLeaderboard.SetValue(nodeDef);
            buttonPlay.ClickCallback = CloseTip;
            buttonClose.ClickCallback = CloseTip;

            Game.MapM.CheckForFoundItem(nodeDef);

            // A tip needs tip text on the node and key item 11 bought; one entry is then picked at
            // random.
            if ( nodeDef.mapNodeTipInfo != null && Game.KeyItemM.GetKeyItemStatus( 11 ) == (int)E.ItemStatus.Bought ) {
                Game.UI.ShowTipText( nodeDef.mapNodeTipInfo[Random.Range(0, nodeDef.mapNodeTipInfo.Length)] );
            }
            Debug.Log("Next prize id: " + Game.MapM.GetNextPrizeIndex(nodeDef.id));
        }
    }

    public void CloseTip()  {
        Game.UI.panelWorldMap.UpdateContents();
        Game.UI.CloseTipText();
    }

}
