/*
 * Spawns a named effect prefab at a position and plays a 2D sound, registering the prefab in the
 * game's effect dictionary before fetching it. Init uses the stored settings, while CreateTheFX
 * takes them directly.
 */
using UnityEngine;

public class CreateFX {
	
	string prefabName;
	E.SoundList sound;
	float volume;
	
	public CreateFX(string _prefabName, E.SoundList _sound = E.SoundList.Default, float _volume = 1)
	{
		prefabName = _prefabName;
		sound = _sound;
		volume = _volume;
	}
	
	public void Init(Vector3 pos)
	{
		Game.AddEffectPrefabToDic(prefabName);
		Game.GetEffect(prefabName,pos, Quaternion.identity);
		
		Game.SoundM.Play2DSound(sound, volume, 1);
	}
	
	public static void CreateTheFX(string prefabName, Vector3 pos, E.SoundList sound = E.SoundList.Default, float volume = 1)
	{
		Game.AddEffectPrefabToDic(prefabName);
		Game.GetEffect(prefabName,pos, Quaternion.identity);
		
		Game.SoundM.Play2DSound(sound, volume, 1);
	}
}
