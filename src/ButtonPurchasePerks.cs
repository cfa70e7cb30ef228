/*
 * Purchase button used by the legend-complete popup to buy a store item. Init stores the item and
 * the owning popup, and shows the product's localized price when purchasing is available. A click
 * runs a server ping test. Its callback either reports a metric, starts the purchase, removes the
 * active popup and turns the popup's click shield on, or shows an error confirmation and turns the
 * shield off.
 */
using UnityEngine;

public class ButtonPurchasePerks : ButtonNGUI {
    private UILabel labelCost;
    private StoreItemDef storeItemDef;    
    private PopupLegendComplete popup;

    public override void Awake()
    {
        base.Awake();
        labelCost = transform.FindChild("label").GetComponent<UILabel>();
    }

    public void Init(StoreItemDef _itemDef, PopupLegendComplete _popup)
    {
        storeItemDef = _itemDef;
        popup = _popup;
        // Without purchase support the price label keeps whatever text it already had.
        if(UnityServices.CanPurchase())
        {
            GameProduct product = UnityServices.GetProduct(storeItemDef.bundleName);
            labelCost.text = product.localizedPrice;
        }
    }

    public override void OnClick()
    {
        base.OnClick();
        PurchaseCallback();   
    }

    void PurchaseCallback()
    {
        ServerManager.PingTest(() =>
        {
            // Availability is checked again inside the ping callback, so the error branch runs
            // when the store is not available at click time, even if it was at Init.
            if (UnityServices.CanPurchase())
            {
                ServerManager.ReportMetric(E.MetricType.PerkPointBonusYes, 1);
                UnityServices.BuyProduct(storeItemDef.bundleName);

                // Remove current popup first.
                Game.PopupM.RemoveActivePopup();

                // Change click shield
                PopupCheck(true);
            }
            else
            {
                // Error
                Game.PopupM.CreateConfirmation("ERROR", "Couldn't connect to store", true);
                PopupCheck(false);
            }
        });
    }

    /// <summary>
    /// Toggles the click shield of the owning popup
    /// </summary>
    void PopupCheck(bool turnOn)
    {
        if(popup != null)
        {
            popup.ToggleClickShield(turnOn);
        }
    }
}
