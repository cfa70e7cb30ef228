/*
 * Gives a one-time reward when an object tagged Player enters this chest's 2D trigger: Init picks
 * the prize, and the first contact opens either the final dungeon popup or that prize's popup,
 * then pauses the game clock.
 */
using System;
using UnityEngine;

public class DungeonPrizeChest : MonoBehaviour {
  #region Vars
  //-------------------------------------------------------------------
  [NonSerialized]
  private int prizeId;
  [NonSerialized]
  private bool isFinalPrize;
  [NonSerialized]
  private bool rewarded;
  #endregion
  #region Publics
  //-------------------------------------------------------------------
  public void Init(int _prizeId, bool _isFinalPrize) {
    prizeId = _prizeId;
    isFinalPrize = _isFinalPrize;
    rewarded = false;
  }
  #endregion
  #region Unity Funcs
  //-------------------------------------------------------------------
  private void OnTriggerEnter2D(Collider2D other) {
    if(!rewarded && other.CompareTag("Player")) {
      // Set before the popup opens, so overlapping or repeated trigger entries cannot show a
      // second popup until Init runs again.
      rewarded = true;
      if (isFinalPrize) {
        PopupManager.ShowDungeonPopup(DungeonPopupType.Final);
      }
      else {
        PopupManager.ShowDungeonPrizePopup(prizeId, false);
      }
      Game.Clock.Pause();
    }
  }
  #endregion
}
