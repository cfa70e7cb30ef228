using System;
using UnityEngine;

//=============================== WaveDef ================================
// This is where we store our wave definition data.  This data is loaded when wave
// is created and manages the spawn system.

public class WaveDef {
  #region Vars
  //---------------------------------------------------------------------------
  public int id;
  public float[] spawnControl;  //0 = distance to complete, 1 = rate, 2 = growth, 3 = min rate
  public int[] spawnIDS;
  public int[] spawnChances;
  public int[] spawnCounts; //min and max spawn counts
  public int[] spawnBounds; //0 = min upper bound, 1 = max upper bound, 2 = max lower bound
  public int[] staticIDS; //spawns that aren't control by rate algorithm, but distance traveled
  public int[] staticChances;
  public float[] staticSpawnDetails; //travel distance in, count then random offset
  public bool isBossWave;
  public bool isEndWave;
  public bool isEndWaveDD; //dd = dungeon dash
  public bool isBossWaveDD;
  public bool isBufferWaveDD;
  public EventTrigger[] eventTriggers; //used to determine spawns at certain times in the wave that are unique to them
  public int[] spawnMinLevel;
  public int[] spawnMaxLevel;
  #endregion

  #region Constructors
  //---------------------------------------------------------------------------
  public WaveDef() {
    id = 0;
    // There are five slots, but SetSpawnControl fills only the first four, so slot 4 stays 0.
    spawnControl = new float[5];
    spawnIDS = new int[1];
    spawnChances = new int[1];
    spawnCounts = new int[2] { 1, 2 };
    spawnBounds = new int[3] { 0, 1, 2 };
    staticIDS = new int[1] { -1 };
    staticChances = new int[1] { 1 };
    // By the field's own layout, the static spawn defaults are travel distance 5, count 4 and
    // offset -1.
    staticSpawnDetails = new float[3] { 5, 4, -1 };
    isBossWave = false;
    isEndWave = false;
    spawnMinLevel = new int[1] { 1 };
    spawnMaxLevel = new int[1] { 1 };
  }
  #endregion

  #region Publics
  //---------------------------------------------------------------------------
  public void SetSpawnControl(float distance = 10, float rate = 5, float growth = .25f, float minRate = 2) {
    // The getters below read these same slots, so the index order here must match theirs.
    spawnControl[0] = distance;
    spawnControl[1] = rate;
    spawnControl[2] = growth;
    spawnControl[3] = minRate;
  }
  //---------------------------------------------------------------------------
  public float GetDistance() {
    return spawnControl[0];
  }
  //---------------------------------------------------------------------------
  public float GetRate() {
    return spawnControl[1];
  }
  //---------------------------------------------------------------------------
  public float GetGrowth() {
    return spawnControl[2];
  }
  //---------------------------------------------------------------------------
  public float GetMinRate() {
    return spawnControl[3];
  }
  //---------------------------------------------------------------------------
  public int GetRandomLevelAtIndex(int index) {
    // An index past the end uses the last level pair, and a negative index uses the first.
    index = Mathf.Clamp(index, 0, spawnMinLevel.Length - 1);
    // Unity's integer Range excludes the max, so min 1 and max 3 yields 1 or 2. Equal bounds
    // return that value.
    return UnityEngine.Random.Range(spawnMinLevel[index], spawnMaxLevel[index]);
  }
  #endregion
}//EOF
