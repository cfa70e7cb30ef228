/*
 * Fills the popup for an endless node, with a classic button and a hero-mode button whose
 * container switches between locked and active states depending on whether hero mode is unlocked.
 * Opening may also raise an info popup: once for the hero-mode tip, and every time the wallet
 * holds more Epic Coins than its capacity. Unlike the other node popups, CloseTip here only closes
 * the tip text.
 */
using UnityEngine;

public class PopupNodeEndless : NGUIPopup {

    private MapNodeDef nodeDef;

    private UIWidget containerBG;
    private UIWidget containerClassic;
    private UIWidget containerHeroMode;

    private ButtonPopupNodeBattle buttonNormal;
    private ButtonPopupNodeBattle buttonHero;
    private ButtonClose buttonClose;

    private UILabel labelName;
    private UILabel labelDesc;

    public override void Awake() {
        base.Awake();
        containerBG = transform.FindChild("containerBG").GetComponent<UIWidget>();
        containerClassic = containerBG.transform.FindChild("containerClassic").GetComponent<UIWidget>();
        containerHeroMode = containerBG.transform.FindChild("containerHeroMode").GetComponent<UIWidget>();
        buttonNormal = containerClassic.transform.FindChild("buttonNormal").GetComponent<ButtonPopupNodeBattle>();
        buttonHero = containerHeroMode.transform.FindChild("containerActive").transform.FindChild("buttonHeromode").GetComponent<ButtonPopupNodeBattle>();
        buttonClose = containerBG.transform.FindChild("buttonClose").GetComponent<ButtonClose>();
    }

    public void SetValue(MapNodeDef _nodeDef) {
        nodeDef = _nodeDef;
        Init();
    }

    private void Init() {
        if (nodeDef != null) {

            // Exactly one of the two hero-mode containers is active, chosen by the same unlock
            // check.
            containerHeroMode.transform.FindChild("containerLocked").gameObject.SetActive(!Game.GetHeroModeUnlocked());
            containerHeroMode.transform.FindChild("containerActive").gameObject.SetActive(Game.GetHeroModeUnlocked());


            // tipsSeen[5] is set to 1 before tip 5 is shown, so this info popup appears only the
            // first time hero mode is found unlocked.
            if (Game.GetHeroModeUnlocked() && Game.PlayerM.CurPlayer.tipsSeen[5] == 0 ) {
                Game.PlayerM.CurPlayer.tipsSeen[5] = 1;
                TipDef tipDef = Game.Data.tips.tipData[5];

                Game.PopupM.SetActivePopup(E.PopupList.Info).GetComponent<PopupInfo>().SetValues(
                    tipDef.title,
                    tipDef.desc,
                    tipDef.iconName
                );
            }

            // Compares the current Epic Coins with the wallet-capacity key item value; for
            // example, 120 coins against a capacity of 100 raises the warning.
            if ( Game.PlayerM.CurPlayer.CurrencyEpicCoins > Game.KeyItemM.GetKeyItemValue( (int)E.KeyItems.WalletCapacity, false ) ) {
                Game.PopupM.SetActivePopup( E.PopupList.Info ).GetComponent<PopupInfo>().SetValues(
                    "Epic Coins",
                    "You have more Epic Coins than your wallet can hold. Please spend your Epic Coins! They will be capped after your next dash.",
                    "keyItemIcon_0"
                );
            }

            buttonHero.SetValue(nodeDef, this);
            buttonNormal.SetValue(nodeDef, this);

            // A subTypeIDMaster of -1 hides the hero button even when hero mode is unlocked.
            buttonHero.gameObject.SetActive(nodeDef.subTypeIDMaster != -1);

            buttonHero.ClickCallback = CloseTip;
            buttonNormal.ClickCallback = CloseTip;
            buttonClose.ClickCallback = CloseTip;

            Game.MapM.CheckForFoundItem(nodeDef);


            if ( nodeDef.mapNodeTipInfo != null && Game.KeyItemM.GetKeyItemStatus( 11 ) == (int)E.ItemStatus.Bought ) {
                Game.UI.ShowTipText( nodeDef.mapNodeTipInfo[Random.Range(0, nodeDef.mapNodeTipInfo.Length)] );
            }
        }
    }

    public void CloseTip()  {
        Game.UI.CloseTipText();
    }
}
