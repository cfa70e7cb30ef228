// Stand-in for NGUI's UIWidget: the base of the drawn UI elements (labels, sprites). It holds what the code
// sets on a widget: color, alpha (the color's alpha), depth and size; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}
