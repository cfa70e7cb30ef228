/*
 * Fills a world-map popup for a battle node from its MapNodeDef: title, area, description and
 * header, which of the normal and master buttons show or lock, and a mastery bar driven by the
 * node's status. SetValue stores the node and runs Init, which relies on the child widgets cached
 * in Awake. Every button's click runs CloseTip, which refreshes the world map panel and closes the
 * tip text. Opening may also show a random tip for the node.
 */
using UnityEngine;

public class PopupNodeBattle : NGUIPopup {

    private MapNodeDef nodeDef;

    private UIWidget containerBG;
    private UIWidget containerMastery;

    private ButtonPopupNodeBattle buttonNormal;
    private ButtonPopupNodeBattle buttonMaster;
    private ButtonClose buttonClose;

    private UILabel labelName;
    private UILabel labelArea;
    private UILabel labelDesc;
    private UILabel labelMasterTitle;

    private UISprite spriteHeader;
    private UISprite spriteNormalLock;
    private UISprite spriteMasterLock;
    private UISprite spriteMasteryProgress;
    private UISprite spriteArea;

    public override void Awake() {
        base.Awake();
        containerBG = transform.FindChild("containerBG").GetComponent<UIWidget>();
        containerMastery = containerBG.transform.FindChild("containerMastery").GetComponent<UIWidget>();
        buttonNormal = containerBG.transform.FindChild("buttonNormal").GetComponent<ButtonPopupNodeBattle>();
        buttonMaster = containerBG.transform.FindChild("buttonMaster").GetComponent<ButtonPopupNodeBattle>();
        buttonClose = transform.FindChild("buttonClose").GetComponent<ButtonClose>();
        labelName = containerBG.transform.FindChild("labelTitle").GetComponent<UILabel>();
        labelArea = containerBG.transform.FindChild("labelArea").GetComponent<UILabel>();
        labelDesc = containerBG.transform.FindChild("labelDesc").GetComponent<UILabel>();
        labelMasterTitle = containerMastery.transform.FindChild("label").GetComponent<UILabel>();
        spriteHeader = containerBG.transform.FindChild("spriteHeader").GetComponent<UISprite>();
        spriteNormalLock = buttonNormal.transform.FindChild("spriteFrame").transform.FindChild("spriteLocked").GetComponent<UISprite>();
        spriteMasterLock = buttonMaster.transform.FindChild("spriteFrame").transform.FindChild("spriteLocked").GetComponent<UISprite>();
        spriteMasteryProgress = containerMastery.transform.FindChild("spriteFill").GetComponent<UISprite>();
        spriteArea = containerBG.transform.FindChild("spriteArea").GetComponent<UISprite>();
    }

    public void SetValue(MapNodeDef _nodeDef) {
        nodeDef = _nodeDef;
        Init();
    }

    private void Init() {
        if (nodeDef != null) {
            //set up buttons
            buttonMaster.SetValue(nodeDef, this);
            buttonNormal.SetValue(nodeDef, this);

            //set texts
            labelName.text = nodeDef.isBossBattle ? "" : nodeDef.name;
            labelArea.text = nodeDef.areaName;
            labelDesc.text = nodeDef.desc;
            labelDesc.gameObject.SetActive(!string.IsNullOrEmpty(nodeDef.desc));

            spriteHeader.spriteName = nodeDef.isBossBattle ? "popUpHeader_boss" : "popUpHeader_level";
            spriteArea.spriteName = "areaSprite_" + nodeDef.areaSprite.ToString();


            //set locked icons
            buttonMaster.gameObject.SetActive(nodeDef.subTypeIDMaster != -1);

            // Status 0 shows the master lock, while any status of 1 or more shows the lock sprite
            // on the normal button instead.
            spriteMasterLock.gameObject.SetActive(nodeDef.GetStatus() == 0);
            spriteNormalLock.gameObject.SetActive(nodeDef.GetStatus() >= 1);

            //set mastery details
            spriteMasteryProgress.fillAmount = ((float)nodeDef.GetStatus() - 1) / 5.0f;
            spriteMasteryProgress.spriteName = nodeDef.GetStatus() == 6 ? "popUp_difficultySkull5_master" : "popUp_difficultySkull5";
            // With status 0 the mastery container is drawn at 25% alpha.
            containerMastery.alpha = nodeDef.GetStatus() == 0 ? 1f * 0.25f : 1f;
            labelMasterTitle.text = nodeDef.GetStatus() == 6 ? "Mastered" : "Mastery:";


            labelMasterTitle.color = nodeDef.GetStatus() == 6 ? GameDetails.GetColor(E.Colors.DarkPurple) : GameDetails.GetColor(E.Colors.CautionYellow);

            buttonMaster.ClickCallback = CloseTip;
            buttonNormal.ClickCallback = CloseTip;
            buttonClose.ClickCallback = CloseTip;
            
            Game.MapM.CheckForFoundItem(nodeDef);

            // A tip shows only when the node has tip text and key item 11 is bought. The int
            // Random.Range excludes its upper bound, so any entry can be picked.
            if ( nodeDef.mapNodeTipInfo != null && Game.KeyItemM.GetKeyItemStatus( 11 ) == (int)E.ItemStatus.Bought ) {
                Game.UI.ShowTipText( nodeDef.mapNodeTipInfo[Random.Range(0, nodeDef.mapNodeTipInfo.Length)] );
            }
        }
    }

    public void CloseTip()  {
        Game.UI.panelWorldMap.UpdateContents();
        Game.UI.CloseTipText();
    }
}
