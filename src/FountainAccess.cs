using UnityEngine;

/// <summary>
/// The hub fountain: tapping it opens the fountain chests while any are left. The chest state is
/// static and lasts one hub visit: entering the hub resets it.
/// </summary>
public class FountainAccess : MonoBehaviour
{
    /// <summary>
    /// False once all three chests of this hub visit are taken.
    /// </summary>
    public static bool chestsLeft = true;

    void Update()
    {
        if (chestsLeft && Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Same tap test as the hub shop: the ray must hit this object's collider, with no
            // popup up.
            if (Physics.Raycast(ray, out hit) && hit.collider.name == name && PopupManager.activePopup == null)
            {
                PopupManager.ShowDungeonPopup(DungeonPopupType.Fountain);
            }
        }
    }

    /// <summary>
    /// New hub visit: the chests are rolled again the next time the fountain opens.
    /// </summary>
    public static void ResetFountain()
    {
        chestsLeft = true;
        PopupFountain.shownOnceInHub = false;
    }
}
