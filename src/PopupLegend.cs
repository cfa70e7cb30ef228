/*
 * Legend confirmation popup. Start fills the description's placeholders, and the yes button opens
 * a second confirmation that restates what is reset and gained. Only accepting that second
 * confirmation removes this popup and runs the prestige.
 */
using UnityEngine;

public class PopupLegend : MonoBehaviour {

    private UILabel labelDesc;
    private ButtonNGUI buttonYes;

    private void Awake()
    {
        labelDesc = transform.FindChild("containerBG").transform.FindChild("labelDesc").GetComponent<UILabel>();
        buttonYes = transform.FindChild("containerBG").transform.FindChild("buttonYes").GetComponent<ButtonNGUI>();
        buttonYes.ClickCallback = ConfirmAgain;
    }
    /// <summary>
    /// Set the descriptions here
    /// </summary>
    void Start()
    {
        // The shown legend level is the current level plus one, so a Legend 2 player sees 3.
        labelDesc.text = labelDesc.text.Replace("[value1]", (Game.PlayerM.CurPlayer.LegendInfo.legendLevel + 1).ToString());
        labelDesc.text = labelDesc.text.Replace("[value]", Game.PrestigeM.GetPotentialPerkPoints().ToString());
    }
    /// <summary>
    /// Show another confirmation to be sure
    /// </summary>
    void ConfirmAgain()
    {
        Game.PopupM.CreateConfirmation("Confirm", 
            "This will reset EVERYTHING but Key Items, Epic Coins and Perks. You'll become [FF00FF]Legend " + (Game.PlayerM.CurPlayer.LegendInfo.legendLevel + 1).ToString() + "[-], earn [FF00FF]" + Game.PrestigeM.GetPotentialPerkPoints().ToString() + "[-] Perk Points and a level bonus. Are you sure?",
            false,
            Confirmed);
    }
    /// <summary>
    /// Go Legend for Reals
    /// </summary>
    void Confirmed()
    {
        // The popup is removed before the prestige runs, so it is no longer active while
        // PrestigeM.Prestige does its work.
        Game.PopupM.RemoveActivePopup();
        Game.PrestigeM.Prestige();
    }
}
