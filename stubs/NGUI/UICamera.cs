// Stand-in for NGUI's UICamera: the camera that sends input to the UI. isOverUI says whether the pointer is
// over a UI element; there is no input here, so it never is.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static bool isOverUI
    {
        get { return false; }
    }
}
