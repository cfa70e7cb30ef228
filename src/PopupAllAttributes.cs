/*
 * Fills a scrolling grid with one attribute row for each definition flagged showInAttributes.
 * Awake caches the scroll view and grid, and Start calls Init. Populate then adds the cmpAttribute
 * prefab under the grid in sortedAttribs order, hands each row its definition and this popup, and
 * lays the grid out.
 */
using UnityEngine;

public class PopupAllAttributes : NGUIPopup
{
    private UIScrollView uiScroll;
    private UIGrid uiGrid;

    public PopupAllAttributes()
    {
    }

    public override void Awake()
    {
        base.Awake();
        this.uiScroll = base.transform.FindChild("containerGrid").GetComponent<UIScrollView>();
        this.uiGrid = this.uiScroll.transform.FindChild("panelGrid").GetComponent<UIGrid>();
    }

    public override void Start()
    {
        base.Start();
        this.Init();
    }

    public void Init()
    {
        this.Populate();
    }

    private void Populate()
    {
        for (int i = 0; i < Game.Data.attributes.sortedAttribs.Count; i++)
        {
            AttributeDef attributeDef = Game.Data.attributes.sortedAttribs[i];
            if(attributeDef.showInAttributes)
            {
                GameObject obj = NGUITools.AddChild(this.uiGrid.transform.gameObject, Resources.Load("UI/Cmps/cmpAttribute") as GameObject);
                obj.GetComponent<CmpAttribute>().SetContents(attributeDef, this);
            }
        }
        // Repositioning runs once, after all rows are added, and ResetPosition then scrolls the
        // view back to the start of the new content.
        this.uiGrid.repositionNow = true;
        this.uiGrid.Reposition();
        this.uiScroll.ResetPosition();
    }
}
