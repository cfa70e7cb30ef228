/*
 * A grid selection button. Init links it to its shop icon, and a click marks that icon's gridID as
 * selected in the icon's popup and refreshes the info panel for that entry.
 */
using UnityEngine;

public class ButtonSelectShopIcon : ButtonNGUI
{
    private CmpShopIcon cmpShopIcon;



    public void Init(CmpShopIcon _cmpShopIcon)
    {
        cmpShopIcon = _cmpShopIcon;
    }
    

    public override void OnClick()
    {
        base.OnClick();
        cmpShopIcon.popup.SetSelected(cmpShopIcon.gridID);
        cmpShopIcon.popup.UpdateInfo(cmpShopIcon.gridID);
    }
}
