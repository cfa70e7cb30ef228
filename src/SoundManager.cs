using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Assertions;
using System;

/// <summary>
/// One queued sound effect. volume is later multiplied by the SFX volume.
/// </summary>
public struct SoundRequest
{
	public E.SoundList sound;
	public float volume;
	public float pitch;

	public SoundRequest(E.SoundList _sound, float _volume = 1, float _pitch = 1)
	{
		sound = _sound;
		volume = _volume;
		pitch = _pitch;
	}
}

public class SoundManager
{
	/// <summary>
	/// The pool starts with this many disabled sources on the sound object. It grows through
	/// NewSource when it runs empty and never shrinks.
	/// </summary>
	private const int kInitialCapacity = 24;

	// can use this to overlap calls to the same stagger sounds
	public float curSoundStaggerTime = 0;
	public int numSoundsEliminated = 0; // for debugging

	public static AudioSource musicSource = null;
	public string musicPath = "Sounds/music/";

	// SFX and music volumes
	private float musicVolume;
	private float sfxVolume;

	// music settings
	private AudioClip[] musicTracks;
	/// <summary>
	/// SetMusicTrack compares against this so it never restarts the track already playing.
	/// </summary>
	private int currentTrackIndex = -1; //-1 = no track is playing
	/// <summary>
	/// Fade multiplier from 0 to 1, applied on top of musicVolume.
	/// </summary>
	private float fadeVol = 1;

	// sfx settings
	public int numMaxRequests = 5;
	public float soundStagger = 0.1f;
	private Queue<AudioSource> InactiveSources;
	private List<AudioSource> ActiveSources;

	private GameObject SourcesGameObject;
	// needed for stagger
	private Queue<SoundRequest> soundRequests;

	public float MusicVolume
	{
		get { return musicVolume; }
		set
		{
			musicVolume = value;
			musicSource.volume = musicVolume;
			SaveDataManager.Settings.musicVolume = musicVolume;
		}
	}
	public float SFXVolume
	{
		get { return sfxVolume; }
		set
		{
			sfxVolume = value;
			AudioListener.volume = sfxVolume;
			SaveDataManager.Settings.sfxVolume = sfxVolume;
		}
	}

	// Initialization (called from the GameManager)
	public void Init(GameObject SoundGameObject)
	{
		SourcesGameObject = SoundGameObject;
		musicSource = SoundGameObject.AddComponent<AudioSource>();
		// SFXVolume drives AudioListener.volume. Ignoring the listener keeps the SFX slider from
		// scaling the music as well.
		musicSource.ignoreListenerVolume = true;

		// Load all music tracks
		musicTracks = new AudioClip[Game.Data.music.musicData.Length];
		for (var i = 0; i < musicTracks.Length; i++)
		{
			musicTracks[i] = Resources.Load(musicPath + Game.Data.music.musicData[i].path) as AudioClip;
		}

		// ProcessSoundRequest reads SoundData.Data, so this must run before any request is
		// processed.
		SoundData.Init();

		// The MusicVolume setter writes to musicSource, so the source must already exist here.
		// Both setters also write the value back to the settings.
		SFXVolume = SaveDataManager.Settings.sfxVolume;
		MusicVolume = SaveDataManager.Settings.musicVolume;

		InactiveSources = new Queue<AudioSource>(kInitialCapacity);
		ActiveSources = new List<AudioSource>(kInitialCapacity);
		for (int i = 0; i < kInitialCapacity; ++i)
		{
			var source = NewSource();
			source.enabled = false;
			InactiveSources.Enqueue(source);
		}
		soundRequests = new Queue<SoundRequest>();
	}

	private void PlayClip(AudioClip clip, float volume = 1, float pitch = 1)
	{
		// A silent request returns early so it never takes a pooled source.
		if (Mathf.Approximately(volume, 0))
		{
			return;
		}

		AudioSource source;

		// Get an inactive source (or create a new one if need be)
		if (InactiveSources.Count == 0)
		{
			source = NewSource();
		}
		else
		{
			source = InactiveSources.Dequeue();
			if (source != null)
			{
				source.enabled = true;
			}
			else
			{
				// A pooled source whose component was destroyed is replaced with a new one.
				Debug.LogError("A sound source has been destroyed! This should never have happened!");
				source = NewSource();
			}
		}
		ActiveSources.Add(source);

		// Set source properties
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;

		source.Play();
	}

	/// <summary>
	/// Process any requests in the SFX queue
	/// </summary>
	public void Tick()
	{
		// While the timer is positive, requests wait. Once it drops below zero the whole queue is
		// played in one frame, and each processed request resets the timer to soundStagger.
		curSoundStaggerTime -= Time.deltaTime;
		if (curSoundStaggerTime < 0)
		{
			if (soundRequests.Count > 0)
			{
				while (soundRequests.Count != 0)
				{
					ProcessSoundRequest(soundRequests.Dequeue());
				}
			}
		}

        // Update sources
        for (int i = ActiveSources.Count - 1; i >= 0; --i)
        {
            var source = ActiveSources[i];
            if (!source.isPlaying)
            {
                source.Stop();
                source.enabled = false;

                ActiveSources.RemoveAt(i);
                InactiveSources.Enqueue(source);
            }
        }
	}

	/// <summary>
	/// Create a new source
	/// </summary>
	private AudioSource NewSource()
	{
		return SourcesGameObject.AddComponent<AudioSource>();
	}

	// processes a valid sound event request
	public void ProcessSoundRequest(SoundRequest soundRequest)
	{
		curSoundStaggerTime = soundStagger;

		SoundDef def = SoundData.Data[(int)soundRequest.sound];
		string path = def.path;

		// if we have more than 1 variation of the sound, do a random pick
		if (def.variants > 1)
		{
			// The int Range excludes its upper bound. With 3 variants it picks 1 to 3, giving a
			// path like "name_2".
			int pick = UnityEngine.Random.Range(1, def.variants + 1);
			path = path + "_" + pick;
		}
		AudioClip clip = GameResources.GetClip(GameDetails.PATH_SOUNDS + path);
		if (clip != null)
		{
			try
			{
				PlayClip(clip, soundRequest.volume * sfxVolume, soundRequest.pitch);
			}
			catch (Exception e)
			{
				// If the pooled playback throws, the clip is played once at the main camera
				// instead.
				Game.LogError("[Error] Couldn't play pooled sound: " + e.Message);
				AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position, soundRequest.volume * sfxVolume);
			}
		}
	}

	/// <summary>
	/// Submit incoming sound request
	/// </summary>
	/// <param name="sound">enum value for sound</param>
	/// <param name="volume">volume</param>
	/// <param name="pitch">pitch</param>
	public void Play2DSound(E.SoundList sound, float volume = 1f, float pitch = 1f)
	{
		if (sound == E.SoundList.None)
			return;

		// Requests past numMaxRequests pending are dropped, not delayed.
		if (soundRequests.Count < numMaxRequests)
		{
			soundRequests.Enqueue(new SoundRequest(sound, volume, pitch));
		}
	}

	/// <summary>
	/// Start a fade process to fade out a music track before starting a new fading in
	/// </summary>
	/// <param name="musicTrack">track to fade after current one fades out</param>
	/// <param name="fadeTime">duration of the fading in/out</param>
	public void SetMusicTrackFaded(E.MusicList musicTrack, float fadeTime)
	{
		// No fade starts when the requested track is already the current one.
		if (currentTrackIndex != (int)musicTrack)
		{
			Game.Instance.StartCoroutine(FadeMusic(fadeTime, musicTrack));
		}
	}

	/// <summary>
	/// Begin playing a track
	/// </summary>
	/// <param name="musicTrack">track to begin playing</param>
	public void SetMusicTrack(E.MusicList musicTrack)
	{
		int trackIndex = (int)musicTrack; // convert enum to integer
		Assert.IsTrue(trackIndex >= 0 && trackIndex < Game.Data.music.musicData.Length);
		MusicDef mData = Game.Data.music.musicData[trackIndex];

		if (currentTrackIndex != trackIndex)
		{
			currentTrackIndex = trackIndex;
			musicSource.clip = musicTracks[trackIndex];
			musicSource.loop = mData.loop;
			musicSource.Play();
		}
	}

	IEnumerator FadeMusic(float time, E.MusicList nextTrack)
	{
		// Fade out currently playing music
		while (fadeVol > 0)
		{
			// Each frame lowers the multiplier by deltaTime / time. Example: time 2 s at 60 fps
			// takes about 120 frames.
			fadeVol -= Game.Clock.deltaTime / time;
			musicSource.volume = musicVolume * fadeVol;
			yield return null; // Wait for one frame
		}

		// Set new track to play
		SetMusicTrack(nextTrack);

		// Fade it back in
		while (fadeVol < 1)
		{
			fadeVol += Game.Clock.deltaTime / time;
			musicSource.volume = musicVolume * fadeVol;
			yield return null; // Wait for one frame
		}
	}
}
