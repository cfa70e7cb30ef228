using UnityEngine;
using Xunit;

/// <summary>
/// How the screens are joined through PopupManager, where no job test covers it.
/// </summary>
public class ScreenWiringTests
{
    // A popup to sit beneath a confirmation: any prefab at its path will do.
    static GameObject OpenPopupBeneath()
    {
        GameObject prefab = new GameObject("popupPause");
        prefab.SetActive(false);
        Resources.Place("UI/Popups/popupPause", prefab);
        return Game.PopupM.SetActivePopup(E.PopupList.Pause);
    }

    // The last confirmation opened (Start has already opened the sign-in failure's).
    static Transform LastConfirmation()
    {
        Transform camera = Game.UI.uiCamera.transform;
        for (int i = camera.childCount - 1; i >= 0; i--)
        {
            if (camera.GetChild(i).name == "popupConfirmation")
            {
                return camera.GetChild(i);
            }
        }
        return null;
    }

    [Fact]
    public void ConfirmationCallbacksRemoveThePopupBeneathButTheDungeonConfirmationItself()
    {
        TestGame.Boot();

        // CreateConfirmation's yes runs before the confirmation destroys itself; a callback that
        // removes the active popup (PopupLegend.Confirmed, ButtonCharacterClearData) closes the one beneath.
        GameObject beneath = OpenPopupBeneath();
        Game.PopupM.CreateConfirmation("CONFIRM", "Sure?", false, () => Game.PopupM.RemoveActivePopup());
        Transform confirmation = LastConfirmation();
        confirmation.GetComponentInChildren<ButtonConfirm>().OnClick();
        Assert.True(beneath == null);
        Assert.True(Game.PopupM.GetActivePopup() == null);
        Assert.True(confirmation == null);

        // The dungeon confirmation is the active popup: GearManager.EquipGear's callback removes it
        // and the shop beneath stays.
        beneath = OpenPopupBeneath();
        PopupManager.ShowDungeonConfirmation("Equip?", () => Game.PopupM.RemoveActivePopup(false));
        confirmation = LastConfirmation();
        Assert.Same(confirmation.gameObject, Game.PopupM.GetActivePopup());
        confirmation.GetComponentInChildren<ButtonConfirm>().OnClick();
        Assert.True(confirmation == null);
        Assert.True(beneath != null);
        Assert.Same(beneath, Game.PopupM.GetActivePopup());
    }
}
