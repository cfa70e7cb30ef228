/*
 * Three test buttons for key items. The first removes key item levels and shows the player panel.
 * The second selects id 0 or 1 at random in the inventory tab. The third adds a level to the
 * selected item and then refreshes its display.
 */
using UnityEngine;

public class testKeyItems1 : ButtonNGUI
{
    public override void OnClick()
    {
        base.OnClick();
        Game.KeyItemM.RemoveKeyItemLevels();
        Game.UI.ShowPanel(UIManager.Panels.Player);
    }
}

public class testKeyItems2 : ButtonNGUI
{
    public override void OnClick()
    {
        base.OnClick();
        GameObject.Find("cmpInventory").GetComponent<CmpInventory>().UpdateSelected(Random.Range(0, 2));
    }
}

public class testKeyItems3 : ButtonNGUI
{
    public override void OnClick()
    {
        base.OnClick();
        // The inventory is found by object name, which only succeeds while cmpInventory is active
        // in the scene.
        Game.KeyItemM.AddKeyItemLevel(GameObject.Find("cmpInventory").GetComponent<CmpInventory>().selectedID, true);
        GameObject.Find("cmpInventory").GetComponent<CmpInventory>().UpdateSelected();
    }
}
