/*
 * A debug panel whose buttons add or remove XP, currencies and pet orbs, and switch on every
 * special unlock. Awake wires each button's ClickCallback to a handler. Start destroys the whole
 * popup unless GameDetails.isDebug is set, so the handlers can only be reached in debug builds.
 * Each handler calls straight into Game.PlayerM or edits the current player's data in place.
 */
using UnityEngine;

public class PopupCheats : NGUIPopup
{
    public PopupCheats()
    {
    }

    public override void Awake()
    {
        base.Awake();
        Transform containerXP = this.transform.FindChild("containerXP");
        containerXP.FindChild("buttonSm").GetComponent<ButtonNGUI>().ClickCallback = XPSm;
        containerXP.FindChild("buttonLg").GetComponent<ButtonNGUI>().ClickCallback = XPLg;
        containerXP.FindChild("buttonSub").GetComponent<ButtonNGUI>().ClickCallback = XPSub;
        Transform containerCurrency = this.transform.FindChild("containerCurrency");
        containerCurrency.FindChild("buttonSm").GetComponent<ButtonNGUI>().ClickCallback = CurrencySm;
        containerCurrency.FindChild("buttonLg").GetComponent<ButtonNGUI>().ClickCallback = CurrencyLg;
        containerCurrency.FindChild("buttonSub").GetComponent<ButtonNGUI>().ClickCallback = CurrencySub;
        this.transform.FindChild("containerSpecialUnlocks")
            .FindChild("button").GetComponent<ButtonNGUI>().ClickCallback = SpecialUnlocks;
    }

    public override void Start()
    {
        base.Start();
        if (!GameDetails.isDebug)
        {
            Destroy(gameObject);
        }
    }

    private void XPSm()
    {
        Game.PlayerM.ModifyXP(5000);
    }

    private void XPLg()
    {
        Game.PlayerM.ModifyXP(100000);
    }

    private void XPSub()
    {
        Game.PlayerM.ModifyXP(-100000);
    }

    private void SpecialUnlocks()
    {
        // Sets every existing entry of specialUnlocks to 1 and leaves the list's length unchanged.
        for (int i = 0; i < Game.PlayerM.CurPlayer.specialUnlocks.Count; i++)
        {
            Game.PlayerM.CurPlayer.specialUnlocks[i] = 1;
        }
    }

    private void CurrencySm()
    {
        Game.PlayerM.IncreaseCurrency(E.Currency.Gold, 5000);
        Game.PlayerM.IncreaseCurrency(E.Currency.Epic, 500);
        Game.PlayerM.IncreaseCurrency(E.Currency.Tickets, 100);
        // Pet orbs are changed directly on the player's PetInfo rather than through
        // IncreaseCurrency.
        Game.PlayerM.CurPlayer.PetInfo.PetOrbs += 100;
    }

    private void CurrencyLg()
    {
        Game.PlayerM.IncreaseCurrency(E.Currency.Gold, 5000000);
        Game.PlayerM.IncreaseCurrency(E.Currency.Epic, 50000);
        Game.PlayerM.IncreaseCurrency(E.Currency.Tickets, 1000);
        Game.PlayerM.CurPlayer.PetInfo.PetOrbs += 1000;
    }

    private void CurrencySub()
    {
        Game.PlayerM.DecreaseCurrency(E.Currency.Gold, 5000000);
        Game.PlayerM.DecreaseCurrency(E.Currency.Epic, 50000);
        Game.PlayerM.DecreaseCurrency(E.Currency.Tickets, 1000);
        // Pet orbs are clamped at 0 with Mathf.Max, so 300 orbs becomes 0 rather than -700. The
        // other three currencies are left to DecreaseCurrency.
        Game.PlayerM.CurPlayer.PetInfo.PetOrbs = Mathf.Max(0, Game.PlayerM.CurPlayer.PetInfo.PetOrbs - 1000);
    }
}
