using UnityEngine;

//=============================== UseItemDef ================================
// We use this to store our use item definition data.  Use items are 
// items that you can activate on the battlefield to gives effects.

public class UseItemDef : BaseItemDef {
  #region Vars
  //---------------------------------------------------------------------------
  //props[0] = lootlevel
  //props[1] = cost
  //props[2] = cooldown
  //props[3] = value
  //props[4] = duration
  public float[] props;
  public float[] values;
  public string useFXPrefab;
  public bool canBeDuped;
  #endregion

  #region Constructors
  //---------------------------------------------------------------------------
  public UseItemDef() {
    // Five slots match the props layout listed above, and SetProps fills all of them.
    props = new float[5];
    useFXPrefab = string.Empty;
    canBeDuped = true;
    itemType = E.ShopItemTypes.Item;
  }
  #endregion

  #region Publics
  //---------------------------------------------------------------------------
  public void SetProps(
    float lootlevel = 0,
    float _cost = 10,
    float cooldown = 10,
    float value = 1,
    float duration = 0) {
    props[(int)E.ItemProps.lootLevel] = lootlevel;
    props[(int)E.ItemProps.cost] = _cost;
    // Cost is kept twice: as a float in props[1] and truncated to an int in the base cost, so 12.9
    // becomes 12 there.
    this.cost = (int)_cost;  
    props[(int)E.ItemProps.cooldown] = cooldown;
    props[(int)E.ItemProps.value] = value;
    props[(int)E.ItemProps.duration] = duration;
  }
  //---------------------------------------------------------------------------
  public int GetQuantity() {
    // id indexes ownedUseItems directly, so it must be below the padded list length.
    return Game.PlayerM.CurPlayer.ownedUseItems[id];
  }
  //---------------------------------------------------------------------------
  public bool isMaxed() {
    // The item is maxed when the owned count reaches the MaxUseItems attribute; for example, a cap
    // of 5 is reached with 5 owned.
    return Game.PlayerM.CurPlayer.ownedUseItems[id] >= Game.PlayerM.GetAttribValue(E.Attribs.MaxUseItems, true, false);
  }
  #endregion
}//EOF
