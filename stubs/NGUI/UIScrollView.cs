// Stand-in for NGUI's UIScrollView: a panel whose content scrolls. ResetPosition brings the view back to its
// start: the place it had when it woke, with its panel's clip offset at zero.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    Vector3 startPosition;

    void Awake()
    {
        startPosition = transform.localPosition;
    }

    public void ResetPosition()
    {
        transform.localPosition = startPosition;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = Vector2.zero;
        }
    }
}
