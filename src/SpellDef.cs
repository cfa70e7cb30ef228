using UnityEngine;

//=============================== SpellDef ================================
// We use this to store the data necessary to create our projectile,
// include possible level information and upgrades.

public class SpellDef : BaseItemDef {
  #region Vars
  //---------------------------------------------------------------------------
  public int maxLevel;
  public string nextText; 
  public float[] value1 = new float[7];
  public float[] value2 = new float[7];
  public float[] value3 = new float[7];
  public float[] value4 = new float[7];
  public float[] value5 = new float[7];
  public E.SpellMaterials material;
  public int magicCost;
  public float cooldown;
  public int[] costLevels; //costs at a level if spell is unlocked. ex level1 = 100 gold, level 4 = 500 gold
  #endregion
  #region Constructors
  //---------------------------------------------------------------------------
  public SpellDef() {
    // There are three default cost levels against a default maxLevel of 5, and each value array
    // has 7 slots.
    costLevels = new int[]{100, 250, 500};
    maxLevel = 5;
    nextText = "Upgrade does this...";
    material = E.SpellMaterials.None;
    magicCost = 1;
    cooldown = 1;
    itemType = E.ShopItemTypes.Spell;
  }
  #endregion
  #region Publics
  //---------------------------------------------------------------------------
  public int GetLevel() {
    return Game.SpellM.GetSpellLevel(id);
  }
  //---------------------------------------------------------------------------
  public int GetMaxLevel() {
    int bonus = 0;

    //misc items
    if (Game.KeyItemM.GetKeyItemStatus(6) == (int)E.ItemStatus.Bought) {
      // Only a key item 6 status of exactly 1 raises the cap by one; for example, 5 becomes 6.
      bonus++;
    }

    return maxLevel + bonus;
  }
  #endregion
}//EOF
