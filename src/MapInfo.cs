/*
 * Keeps campaign map progress: the current node, one status per map node, and per-mode and
 * per-prize counters. Init creates null lists and pads each with zeros to match its data table,
 * then sets the default status of configured nodes. The CurNode setter and SetNodeStatus save
 * player data on every change.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class MapInfo
{
    public int    curNode; // campaign filename offset
    public List<int> nodeStatus; // enabled/chosen/disabled
    public List<int> modeBest; // "Main" best score, used for unlocking other modes and campaign progress.
    public List<int> prizesCollected;
    public List<int> modeCompleted; // Prizes have both a collected and completed status, completed is used for the game check.

    /// <summary>
    /// Writing through this property saves immediately, while writing the field curNode directly
    /// skips the save.
    /// </summary>
    public int CurNode
    {
        get { return curNode; }
        set 
        { 
            curNode = value; 
            SaveDataManager.SavePlayerData();
        }
    }

    /// <summary>
    /// A value of 1 only replaces a status below Complete, so a finished node is not set back to 1.
    /// Every other value overwrites unconditionally. An id outside the list range throws.
    /// </summary>
    public void SetNodeStatus( int id, int value )
    {
        switch( value ) 
        {
            case 1:
                if (nodeStatus[id] < (int)E.NodeStatus.Complete)
                    nodeStatus[id] = value;
                break;

            default:
                nodeStatus[id] = value;
                break;
        }

        SaveDataManager.SavePlayerData();
    }

    /// <summary>
    /// The current node starts at 1 before Init builds the lists.
    /// </summary>
    public MapInfo()
    {
        curNode = 1; // set default to start of campaign 

        Init();
    }

    public void Init ()
	{
		int arrayCount = 0;

		if ( nodeStatus == null )
			nodeStatus = new List<int>();
		
		arrayCount = Game.Data.mapNodeData.mapData.Length - nodeStatus.Count;
		if ( arrayCount > 0 ) {
			for (int i = 0; i < arrayCount; ++i) {
				nodeStatus.Add(0);
			}
		}

		// Assign default statuses

		for (int i = 0; i < nodeStatus.Count; ++i) {

			// This runs on every Init. Each node with a nonzero defaultStatus gets that status, or
			// 0 if it is disabled, replacing whatever status was there; nodes whose default is 0
			// keep their value.
			if ( i < Game.Data.mapNodeData.mapData.Length ) {

                if (Game.Data.mapNodeData.mapData[i].defaultStatus != 0)
                {
                    nodeStatus[i] = (Game.Data.mapNodeData.mapData[i].enabled) ? Game.Data.mapNodeData.mapData[i].defaultStatus : 0;                    
                }
			}			
		}


		if ( modeBest == null )
			modeBest = new List<int>();
		
		// modeBest and modeCompleted are sized by the game mode count, and prizesCollected by the
		// prize count.
		arrayCount = Game.Data.gameModes.gameModeData.Length - modeBest.Count;
		if ( arrayCount > 0 ) {
			for (int i = 0; i < arrayCount; ++i) {
				modeBest.Add(0);
			}
		}

		
		if ( prizesCollected == null )
			prizesCollected = new List<int>();
		
		arrayCount = Game.Data.prizeData.data.Length - prizesCollected.Count;
		if ( arrayCount > 0 ) {
			for (int i = 0; i < arrayCount; ++i) {
				prizesCollected.Add(0);
			}
		}


		if ( modeCompleted == null )
			modeCompleted = new List<int>();
		
		arrayCount = Game.Data.gameModes.gameModeData.Length - modeCompleted.Count;
		if ( arrayCount > 0 ) {
			for (int i = 0; i < arrayCount; ++i) {
				modeCompleted.Add(0);
			}
		}
	}
}
