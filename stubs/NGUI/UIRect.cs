// Stand-in for NGUI's UIRect: the base of widgets and panels. alpha is the element's own alpha; parent is the
// nearest widget or panel above it in the hierarchy (null when there is none).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    public UIRect parent
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                UIRect rect = t.GetComponent<UIRect>();
                if (rect != null)
                {
                    return rect;
                }
            }
            return null;
        }
    }
}
