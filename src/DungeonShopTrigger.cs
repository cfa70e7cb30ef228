/*
 * Places a clickable shop object near the left edge of the screen and opens the dungeon shop when
 * it is clicked while no popup is active; the collider sits in a static field so other code can
 * switch those clicks off and on through SetCollider.
 */
using UnityEngine;

public class DungeonShopTrigger : MonoBehaviour {

  #region Vars
  //-------------------------------------------------------------------
  public static BoxCollider collider;
  #endregion

  #region Unity Funcs
  //-------------------------------------------------------------------
  private void Awake() {
    collider = GetComponent<BoxCollider>();
    float halfWidth = collider.bounds.extents.x;
    //position it right
    Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height / 2, 0));
    var t = transform.localPosition;
    // Left screen edge plus 3.5 half-widths: with the edge at x = -8 and a half-width of 1, x
    // becomes -4.5.
    t.x = pos.x + (halfWidth * 3.5f);
    transform.localPosition = t;
  }
  //-------------------------------------------------------------------
  void Update() {
    if (Input.GetMouseButtonDown(0)) {
      Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
      RaycastHit hit;
      // Raycast cast if clicked
      if (Physics.Raycast(ray, out hit)) {
        // if we clicked the right chest
        if (hit.collider.name == name) {
          if(PopupManager.activePopup == null) {
            PopupManager.ShowDungeonShop(Game.DungeonShop);
          }
        }
      }
    }
  }
  #endregion

  #region Publics
  //-------------------------------------------------------------------
  public static void SetCollider(bool value) {
    if (collider) {
      collider.enabled = value;
    }
  }
  #endregion
}
