/*
 * Shows a merchant node's text with its Yes and No buttons hidden, and TextComplete later reveals
 * them and fades them in. Yes closes this popup and opens the item shop with the node's shop data.
 * No runs CloseTip, which does the found-item check, may show a tip, refreshes the map and then
 * removes the popup.
 */
using UnityEngine;
using System.Collections;

public class PopupNodeMerchant : NGUIPopup {

    private MapNodeDef nodeDef;

    private UIWidget containerBG;

    private UILabel labelDesc;

    private ButtonClose buttonClose;
    private ButtonNGUI buttonYes;
    private ButtonNGUI buttonNo;

    public override void Awake() {
        base.Awake();
        containerBG = transform.FindChild("containerBG").GetComponent<UIWidget>();
        buttonClose = transform.FindChild("buttonClose").GetComponent<ButtonClose>();
        labelDesc = containerBG.transform.FindChild("labelDesc").GetComponent<UILabel>();
        buttonYes = containerBG.transform.FindChild("buttonYes").GetComponent<ButtonNGUI>();
        buttonNo = containerBG.transform.FindChild("buttonNo").GetComponent<ButtonNGUI>();
    }

    public void SetValue(MapNodeDef _nodeDef) {
        nodeDef = _nodeDef;
        Init();
    }

    private void Init() {
        if (nodeDef != null) {

            labelDesc.text = nodeDef.desc;

            buttonNo.ClickCallback = CloseTip;
            buttonYes.ClickCallback = CallbackYes;

            // Both buttons stay hidden until TextComplete runs.
            buttonNo.gameObject.SetActive(false);
            buttonYes.gameObject.SetActive(false);
        }
    }

    public void TextComplete() {
        StartCoroutine(TextCompleteCR());
    }
    private IEnumerator TextCompleteCR() {
        // Hides the description's buttonText child before the buttons appear.
        labelDesc.transform.FindChild("buttonText").gameObject.SetActive(false);
        buttonNo.gameObject.SetActive(true);
        buttonYes.gameObject.SetActive(true);

        float t = 0f;
        // Alpha rises by 2 per second of game clock, so the fade-in lasts about half a second.
        while(t < 1f) {
            t += Game.Clock.deltaTime * 2f;
            buttonYes.GetComponent<UIWidget>().alpha = t;
            buttonNo.GetComponent<UIWidget>().alpha = t;
            yield return null;
        }
        yield break;
    }

    private void CallbackYes() {
        // The merchant popup is removed before the shop popup is made active.
        Game.PopupM.RemoveActivePopup();
        Game.PopupM.SetActivePopup(E.PopupList.ItemShop).GetComponent<PopupItemShop>().Init(nodeDef.mapShopInfo);
    }

    public void CloseTip()  {
        Game.MapM.CheckForFoundItem(nodeDef);


        if ( nodeDef.mapNodeTipInfo != null && Game.KeyItemM.GetKeyItemStatus( 11 ) == (int)E.ItemStatus.Bought ) {
            Game.UI.ShowTipText( nodeDef.mapNodeTipInfo[Random.Range(0, nodeDef.mapNodeTipInfo.Length)] );
        }
        Game.UI.panelWorldMap.UpdateContents();

        Game.PopupM.RemoveActivePopup();
    }
}
