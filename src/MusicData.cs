using UnityEngine;

public class MusicData
{
	/// <summary>
	/// One track per E.MusicList value, indexed by it, so the order here follows the enum.
	/// </summary>
	public MusicDef[] musicData = new MusicDef[13];

	public MusicData()
	{
		musicData[(int)E.MusicList.Intro] = new MusicDef("music_intro", false);
		musicData[(int)E.MusicList.Menu] = new MusicDef("music_menu");
		// The victory and death stings play once.
		musicData[(int)E.MusicList.Victory] = new MusicDef("music_victory", false);
		musicData[(int)E.MusicList.Death] = new MusicDef("music_death", false);
		musicData[(int)E.MusicList.Boss] = new MusicDef("music_boss");
		musicData[(int)E.MusicList.Adv1] = new MusicDef("music_adventure1");
		musicData[(int)E.MusicList.Adv2] = new MusicDef("music_adventure2");
		musicData[(int)E.MusicList.Adv3] = new MusicDef("music_adventure3");
		musicData[(int)E.MusicList.NewBoss] = new MusicDef("music_newBoss");
		musicData[(int)E.MusicList.DarkCastle] = new MusicDef("music_darkCastle");
		musicData[(int)E.MusicList.LichBattle] = new MusicDef("music_lichBattle");
		musicData[(int)E.MusicList.Worldmap] = new MusicDef("music_worldmap");
		musicData[(int)E.MusicList.Minigame] = new MusicDef("music_minigame");
	}
}
