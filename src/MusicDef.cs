using UnityEngine;

/// <summary>
/// One music track: its file under the music folder and whether it repeats.
/// </summary>
public class MusicDef {

	public string path;
	public bool loop;

	public MusicDef(string _path, bool _loop = true)
	{
		path = _path;
		loop = _loop;
	}
}
