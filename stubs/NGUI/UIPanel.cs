// Stand-in for NGUI's UIPanel: the container that draws its widgets, with its own alpha (applied over theirs
// when drawn) and the offset of its clipping area.
using UnityEngine;

public class UIPanel : UIRect
{
    float panelAlpha = 1f;
    public Vector2 clipOffset;

    public override float alpha
    {
        get { return panelAlpha; }
        set { panelAlpha = value; }
    }
}
