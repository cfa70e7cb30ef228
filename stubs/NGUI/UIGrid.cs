// Stand-in for NGUI's UIGrid: lays its active children out in cells of cellWidth x cellHeight, in child order,
// left to right, starting a new row every maxPerLine children (0: one row); rows go down from the grid's
// origin. Reposition lays them out now; repositionNow asks for it on the next Update.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow = false;

    void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }

    public void AddChild(Transform trans)
    {
        trans.SetParent(transform, false);
        Reposition();
    }

    public void Reposition()
    {
        repositionNow = false;
        int x = 0;
        int y = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf)
            {
                continue;
            }
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
            x++;
            if (maxPerLine > 0 && x >= maxPerLine)
            {
                x = 0;
                y++;
            }
        }
    }
}
