using System;

/// <summary>
/// Everything the save file holds: the three player slots. SaveDataManager loads it from the
/// legacy PlayerDef[] format or writes it whole with TinySerializer.
/// </summary>
[Serializable]
public class GameSaveData
{
    public PlayerDef[] Players;

    public GameSaveData()
    {
        // Slots start empty; the loaders fill any null slot with a new PlayerDef.
        Players = new PlayerDef[3];
    }
}
