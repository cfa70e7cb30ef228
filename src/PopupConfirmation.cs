/*
 * A yes/no popup whose title, description, callbacks and background are filled in by SetContents
 * after Awake has cached the child widgets. The callbacks are kept in public fields, and each
 * button receives this popup through its own SetContents, so the buttons can reach confirmScript
 * and noScript here. In dialog mode only a single centred, teal OKAY button remains.
 */
using System;
using UnityEngine;

public class PopupConfirmation : NGUIPopup
{
    private UIWidget containerBG;
    private UILabel labelTitle;
    private UILabel labelDesc;
    private ButtonConfirm buttonConfirm;
    private ButtonClose buttonClose;

    /// <summary>
    /// Callback for the yes button; it is null when SetContents got no callBackYes.
    /// </summary>
    public Action confirmScript;
    public Action noScript;
    private UISprite spriteBG;

    public PopupConfirmation()
    {
    }

    public override void Awake()
    {
        base.Awake();
        this.containerBG = base.transform.FindChild("containerBG").GetComponent<UIWidget>();
        this.labelTitle = this.containerBG.transform.FindChild("labelTitle").GetComponent<UILabel>();
        this.labelDesc = this.containerBG.transform.FindChild("labelDesc").GetComponent<UILabel>();
        this.buttonConfirm = this.containerBG.transform.FindChild("buttonYes").GetComponent<ButtonConfirm>();
        this.buttonClose = this.containerBG.transform.FindChild("buttonNo").GetComponent<ButtonClose>();
        this.spriteBG = Utils.GetComponentInChild<UISprite>(this.containerBG.transform, "spriteBG");
    }

    /// <summary>
    /// parms must hold the title string at index 0 and the description string at index 1, or the
    /// casts below throw.
    /// </summary>
    public void SetContents(object[] parms, bool isDialog = false, Action callBackYes = null, Action callBackNo = null, string spriteBgName = null)
    {
        this.labelTitle.text = (string)parms[0];
        this.labelDesc.text = (string)parms[1];
        this.confirmScript = callBackYes;
        this.noScript = callBackNo;
        this.buttonConfirm.SetContents(this);
        this.buttonClose.SetContents(this);
        // A null or empty name keeps whatever background sprite is already set.
        if(!string.IsNullOrEmpty(spriteBgName))
        {
            this.spriteBG.spriteName = spriteBgName;
        }

        if(isDialog)
        {
            this.buttonConfirm.gameObject.SetActive(false);
            this.buttonClose.gameObject.transform.localPosition = new Vector2(0, buttonClose.gameObject.transform.localPosition.y);
            this.buttonClose.transform
                            .FindChild("label")
                            .GetComponent<UILabel>().text = "OKAY";
            this.buttonClose.SetButtonColor(GameDetails.UIColors[(int)E.UIColors.Teal]);
        }
    }
}
