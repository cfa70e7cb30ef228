/*
 * Describes one store entry: text, cost, icon, reward value, purchase type, purchase limit and an
 * optional key item link, with IsMaxed reporting whether it has reached its limit.
 */
using UnityEngine;

public class StoreItemDef {
  #region Vars
  //---------------------------------------------------------------------------
  public string name;
  public string desc;
  public string purchasedDesc;
  public float cost;
  public int id;
  public string iconName = string.Empty;
  public int value;

  public StorePurchaseType type;
  public int purchaseLimit;

  public string bundleName;
  public string purchasedResponse;

  public bool isBestValue;

  public int keyItemId;
  #endregion

  #region Constructors
  //---------------------------------------------------------------------------
  public StoreItemDef() {
    name = "StoreItem";
    desc = "desc";
    purchasedDesc = string.Empty;
    cost = 1;
    id = 0;
    value = 0;
    type = StorePurchaseType.Gold;
    // -1 means no purchase limit; IsMaxed then returns false for every id except the three checked
    // against settings flags.
    purchaseLimit = -1;
    bundleName = "bundle";
    purchasedResponse = "Purchase successful!";
    isBestValue = false;
    keyItemId = -1;
  }
  #endregion

  #region Properties
  //---------------------------------------------------------------------------
  public bool IsMaxed {
    // Those three ids are judged only by their flag in the saved settings, whatever purchaseLimit
    // holds.
    get {
      //Special Check for specific IAPS:
      if(id == 4) {
        //remove ads
        return SaveDataManager.Settings.purchaseRemovedAds;
      }
      else if(id == 5) {
        //double xp
        return SaveDataManager.Settings.purchaseDoubleXP;
      }
      else if (id == 9) {
        // Epic Coin Doubler
        return SaveDataManager.Settings.purchaseEpicCoinDoubler;
      }

      //See if we've reached our purchase limit
      if(purchaseLimit == -1) {
        return false;
      }

      // With a limit of 3, the item is maxed once the store manager reports 3 or more purchases
      // for this id.
      return Game.StoreItemM.GetPurchaseCount(id) >= purchaseLimit;
    }
  }
  #endregion
}//Eof
