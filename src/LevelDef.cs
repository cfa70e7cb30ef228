using UnityEngine;

/// <summary>
/// One level (area): the waves it runs through, its environment, music and story events. Rows of
/// LevelData have id equal to their index; the daily dungeon builds its own with the empty
/// constructor.
/// </summary>
public class LevelDef {

	public int id;
	public string name;
	// Indexes into WaveData; the last wave is the level's boss or end wave.
	public int[] waveIDs;
	// Rebuilt by LevelManager.SetLevel from the waves, boss and end waves left out.
	public float totalDistance;
	// Wave the level resumes at when it is loaded again straight after itself.
	public int loopWaveIndex;
	public int enviroPrefabIndex;
	public EnviroEffectSettings enviroEffectSettings;
	public E.MusicList musicTrack;
	public EventTrigger[] eventTriggers;
	// Area completion times in seconds; the rating is the highest index whose time was exceeded.
	public float[] ratingTimes;
	public int[] lootTableIds;
	public int charScreenIconID;
	public string bossIcon;

	// Daily dungeon only
	public int dailyDungeonLev;
	public bool lastLevOfSet;

	public LevelDef()
	{
		id = 0;
		name = string.Empty;
		waveIDs = new int[0];
		totalDistance = 0;
		loopWaveIndex = 0;
		enviroPrefabIndex = 0;
		enviroEffectSettings = null;
		musicTrack = E.MusicList.Adv1;
		eventTriggers = null;
		ratingTimes = new float[] {0, 60, 90, 120};
		lootTableIds = null;
		charScreenIconID = 0;
		bossIcon = string.Empty;
		dailyDungeonLev = 0;
		lastLevOfSet = false;
	}

	public LevelDef(int _id, string _name, int _enviroPrefabIndex, E.MusicList _musicTrack, int[] _waveIDs) : this()
	{
		id = _id;
		name = _name;
		enviroPrefabIndex = _enviroPrefabIndex;
		musicTrack = _musicTrack;
		waveIDs = _waveIDs;
	}
}
