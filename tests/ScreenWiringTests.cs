using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// How the screens are joined through PopupManager, that the other tests don't cover.
/// </summary>
public class ScreenWiringTests
{
    // A popup to sit beneath a confirmation.
    static GameObject OpenPopupBeneath()
    {
        return Game.PopupM.SetActivePopup(E.PopupList.Pause);
    }

    [Fact]
    public void ConfirmationCallbacksRemoveThePopupBeneathButTheDungeonConfirmationItself()
    {
        Boot();

        // CreateConfirmation's yes runs before the confirmation destroys itself; a callback that
        // removes the active popup (PopupLegend.Confirmed, ButtonCharacterClearData) closes the one beneath.
        GameObject beneath = OpenPopupBeneath();
        Game.PopupM.CreateConfirmation("CONFIRM", "Sure?", false, () => Game.PopupM.RemoveActivePopup());
        GameObject confirmation = Popup("Confirmation"); // Start has already opened the sign-in failure's
        confirmation.GetComponentInChildren<ButtonConfirm>().OnClick();
        Assert.True(beneath == null);
        Assert.True(Game.PopupM.GetActivePopup() == null);
        Assert.True(confirmation == null);

        // The dungeon confirmation is the active popup: GearManager.EquipGear's callback removes it
        // and the shop beneath stays.
        beneath = OpenPopupBeneath();
        PopupManager.ShowDungeonConfirmation("Equip?", () => Game.PopupM.RemoveActivePopup(false));
        confirmation = Popup("Confirmation");
        Assert.Same(confirmation, Game.PopupM.GetActivePopup());
        confirmation.GetComponentInChildren<ButtonConfirm>().OnClick();
        Assert.True(confirmation == null);
        Assert.True(beneath != null);
        Assert.Same(beneath, Game.PopupM.GetActivePopup());
    }
}
