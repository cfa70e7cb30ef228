/*
 * Holds the settings for spawning one projectile: prefab name, speed and spawn offset, plus an
 * optional launch effect prefab and its offset.
 */
using UnityEngine;

//------------ Projectile Def ---------------
// Hold our projectile information/creation
public class ProjectileDef {
  #region Vars
  //---------------------------------------------------------------------------
  public string prefab;
  public float speed;
  public Vector3 offset;
  public string launchFXPrefab;
  public Vector3 launchFXOffset;
  /// <summary>
  /// Not set by the constructor, so it stays false unless assigned afterwards.
  /// </summary>
  public bool attachToParent;
  #endregion
  #region Constructors
  //---------------------------------------------------------------------------
  public ProjectileDef(string _prefab, float _speed, Vector3 _offset = new Vector3(), string _launchFXPrefab = "", Vector3 _launchFXOffset = new Vector3()) {
    this.prefab = _prefab;
    this.speed = _speed;
    this.offset = _offset;
    this.launchFXPrefab = _launchFXPrefab;
    this.launchFXOffset = _launchFXOffset;
  }
  #endregion
}//EOF
