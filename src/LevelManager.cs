/*
 * Runs the level flow of a run: it turns a steady stream of distance steps into enemy spawns, wave
 * and level changes, boss fights, scripted events and end-of-area sequences. An outside caller
 * must first call Init, which loads the first level through SetLevel, and then keep calling
 * UpdateSpawnTimer. That method advances the shared counters and, as they cross the values in
 * curWaveDef and curLevelDef, calls SetWaveData, SetLevel, the spawn methods or one of the ending
 * coroutines. The coroutines finish in LevelEndLogic, which stops the game, shows the level-end
 * panel or starts the next daily dungeon level. The field activeState (Dash, Boss, ModeEnding,
 * DailyDHub, Inactive) and the flags shouldSpawn and lastWaveSet tell these paths which phase the
 * level is in.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class LevelManager : MonoBehaviour
{

	/// <summary>
	/// curLevelIndex points into gameMode.levelIds; curWaveIndex points into curLevelDef.waveIDs,
	/// or in daily dungeon mode copies the current level set's curWaveDefIndex.
	/// </summary>
	[System.NonSerialized] public int curLevelIndex, curWaveIndex;
	[System.NonSerialized] public int[] activeLevels;
	/// <summary>
	/// All five counters grow by the same amount in UpdateSpawnTimer. spawnTimer is compared with
	/// curWaveDef.GetRate(), staticTimer with staticNextTime, and waveDistance with
	/// curWaveDef.GetDistance(). staticWaveCount counts static spawns in the current wave.
	/// </summary>
	[System.NonSerialized] public float spawnTimer, staticTimer, staticNextTime, staticWaveCount, waveDistance;
	[System.NonSerialized] public float masterEnemySpeed = 2f;
	/// <summary>
	/// Gates both Spawn and SpawnStatic. Init, SetLevel and SetWaveData set it; boss waves and Stop
	/// clear it.
	/// </summary>
	[System.NonSerialized] private bool shouldSpawn;
	/// <summary>
	/// Both are reset together by SetLevel and on hub entry. levelDistance feeds environment
	/// events, event triggers and GetLevelProgress; curLevelDistance decides when the exit is
	/// placed.
	/// </summary>
	[System.NonSerialized] public float levelDistance, curLevelDistance;

	/// <summary>
	/// Keeps CreateBestFlag from showing the flag more than once between calls to Init.
	/// </summary>
	[System.NonSerialized] public bool createdFlag;
	/// <summary>
	/// completionLoops counts how often the level list wrapped around. It raises spawn counts and
	/// is checked against each event's reqLoops. enemiesAtPlayer never drops below zero.
	/// </summary>
	[System.NonSerialized] public int completionLoops, enemiesAtPlayer;
	/// <summary>
	/// Created on first use and then shown or hidden with SetActive instead of being created again.
	/// </summary>
	[System.NonSerialized] private GameObject bestDistance;
	/// <summary>
	/// Filled in Awake from three scene colliders. A wave's spawnBounds length picks the index, so
	/// it must not be larger than three.
	/// </summary>
	[System.NonSerialized] private Bounds[] spawnBounds = new Bounds[3];
	/// <summary>
	/// Default spawn point for centre spawns, static spawns and arena spawns. The z of 0.1 is used
	/// for every spawned object.
	/// </summary>
	[System.NonSerialized] private Vector3 spawnPos = new Vector3(0, 8.5f, 0.1f);
	/// <summary>
	/// Player's target Y when a new level starts, used by LoadNextLevel and NextDailyDungeonLevel.
	/// </summary>
	[System.NonSerialized] private float spawnPosY = 0.5f;
	[System.NonSerialized] public int eventTriggerIndex;
	/// <summary>
	/// Kept sorted by triggerDistance; eventTriggerIndex is the next entry that has not been
	/// handled yet.
	/// </summary>
	[System.NonSerialized] public List<EventTrigger> eventTriggers;
	[System.NonSerialized] public WaveDef curWaveDef;
	[System.NonSerialized] public LevelDef curLevelDef;

	[System.NonSerialized] public WaveData waveData;
	[System.NonSerialized] public LevelData levelData;

	/// <summary>
	/// Becomes true once the exit has finished and the level's last wave has been swapped in.
	/// SetLevel clears it again.
	/// </summary>
	[System.NonSerialized] public bool lastWaveSet;
	[System.NonSerialized] public bool killedBoss;

	[System.NonSerialized] public GameModeDef gameMode;
	/// <summary>
	/// Only SetLevel sets Dash. UpdateSpawnTimer does nothing while the state is ModeEnding or
	/// DailyDHub.
	/// </summary>
	[System.NonSerialized] public E.LevelState activeState;

	/// <summary>
	/// Prefixes for PlayerPrefs keys. The current player index is appended, so each player slot has
	/// its own flag, for example "sawDungeonHubFirstTime2".
	/// </summary>
	[System.NonSerialized] public string sawDungeonHubFirstTime = "sawDungeonHubFirstTime";
	[System.NonSerialized] public string sawDungeonHubFirstFreeze = "sawDungeonHubFirstTimeFreeze";

	/// <summary>
	/// The setter ignores the assigned value and always stores 1, so this property cannot clear the
	/// flag. The getter is true only when 1 is stored.
	/// </summary>
	public bool playerHasSeenHub {
		get { return PlayerPrefs.GetInt(sawDungeonHubFirstTime + Game.PlayerM.CurPlayerIndex, 0) == 1; }
		set { PlayerPrefs.SetInt(sawDungeonHubFirstTime + Game.PlayerM.CurPlayerIndex, 1); }
	}

	public bool playerHasSeenHubFreeze {
		get { return PlayerPrefs.GetInt(sawDungeonHubFirstFreeze + Game.PlayerM.CurPlayerIndex, 0) == 1; }
		set { PlayerPrefs.SetInt(sawDungeonHubFirstFreeze + Game.PlayerM.CurPlayerIndex, 1); }
	}

	[System.NonSerialized] float bossHealth;
	[System.NonSerialized] public Boss activeBoss;
	/// <summary>
	/// Invoked, if non-null, at the start of EnterDailyDungHubCR and ExitDailyDungHubCR.
	/// </summary>
	[System.NonSerialized] public System.Action OnDailyDungeonHubEnter;
	[System.NonSerialized] public System.Action OnDailyDungeonHubExit;

	/// <summary>
	/// Copies the world-space bounds of children spawner0 to spawner2 under the scene object
	/// "_spawners". Bounds is a struct, so moving those colliders later does not change the stored
	/// values.
	/// </summary>
	private void Awake()
	{
		this.waveData = new WaveData();
		this.levelData = new LevelData();
		Transform trans = GameObject.Find("_spawners").transform;
		for (int i = 0; i < this.spawnBounds.Length; i++)
		{
			this.spawnBounds[i] = trans.FindChild("spawner" + i).GetComponent<BoxCollider2D>().bounds;
		}
	}

	/// <summary>
	/// Resets the run counters for a new game mode and loads its first level. With a null or empty
	/// level list it only logs an error, and every field except gameMode keeps its old value.
	/// </summary>
	public void Init(GameModeDef _gameMode)
	{
		this.gameMode = _gameMode;
		if (this.gameMode.levelIds == null || this.gameMode.levelIds.Length == 0)
		{
			Debug.LogError("Error! No levels assigned to the game mode.");
			return;
		}

		this.curLevelIndex = 0;
		this.completionLoops = 0;
		this.enemiesAtPlayer = 0;
		this.shouldSpawn = true;
		this.createdFlag = false;

		this.activeLevels = this.gameMode.levelIds;
		Utils.AllocOrClear(ref this.eventTriggers);

		// Passing false loads the level directly by id and sets curLevelIndex to 0 instead of
		// moving to the next index.
		this.SetLevel(false, this.activeLevels[this.curLevelIndex]);
		Game.UI.hud.UpdateWave();
	}

	/// <summary>
	/// amount is the step added to every timer and distance. Nothing happens without a game mode,
	/// in minigames, while the mode is ending, in the daily dungeon hub, while paused, or while the
	/// player is dead or inactive.
	/// </summary>
	public void UpdateSpawnTimer(float amount)
	{
		if (this.gameMode == null || gameMode.gameType == E.GameModes.Minigame || this.activeState == E.LevelState.ModeEnding || this.activeState == E.LevelState.DailyDHub || Game.Clock.isPaused || !Game.PlayerM.isAlive || !Game.playerActive)
		{
			return;
		}

		DailyDungeonDef def = Game.DailyDungeon;
		if (def != null && gameMode.gameType == E.GameModes.DailyDungeon)
		{
			// Daily dungeon prizes and progress are checked and saved on every call that gets past
			// the guard.
			def.CheckPrizesAndSaveProgress();
		}

		this.spawnTimer += amount;
		this.staticTimer += amount;
		this.waveDistance += amount;
		this.levelDistance += amount;
		this.curLevelDistance += amount;
		
		if (this.curWaveDef != null)
		{
			if (GameDetails.EnviroEventsEnabled)
			{
				Game.EnviroM.CurEnviro.CheckForEvent(this.levelDistance);
			}

			// The exit is placed once per level, when 20 units remain. For example, with
			// totalDistance 300 it is placed as soon as curLevelDistance passes 280.
			if (!Game.EnviroM.CurEnviro.exitSet && this.curLevelDistance + 20f > this.curLevelDef.totalDistance)
			{
				bool bossExit = this.IsLastWaveDefBoss();
				Game.EnviroM.CurEnviro.SetExit(bossExit);
				if (bossExit)
				{
					Game.UI.hud.SetBossNear(true);
				}
			}

			// Runs once per level, after the exit finishes. It swaps in the final wave and either
			// starts the boss fight, which stops normal spawning, or ends the level when the final
			// wave is an end wave.
			if (!this.lastWaveSet && Game.EnviroM.CurEnviro.ExitDone)
			{
				this.lastWaveSet = true;
				this.curWaveDef = this.GetLastWaveDef();
				Game.UI.hud.SetBossNear(false);
				if (this.curWaveDef.isBossWave || this.curWaveDef.isBossWaveDD)
				{
					// When a boss is already active, its current life is stored instead of
					// starting a second boss sequence.
					if (this.activeBoss != null && this.activeState == E.LevelState.Boss)
					{
						this.bossHealth = this.activeBoss.bossController.enemy.GetLife();
					}
					Game.UI.hud.EvaluateBossHPToggle(true);

					if (this.activeState != E.LevelState.Boss)
					{
						this.StartCoroutine( this.StartBossSequence() );
					}
					this.shouldSpawn = false;
				}
				else
				{
					// In looping modes an end wave does not end the level here; the wave distance
					// check below moves on instead.
					if (this.curWaveDef.isEndWave && !this.gameMode.loopAllowed)
					{
						this.EndLevelSequence();
					}
					if (this.curWaveDef.isEndWaveDD)
					{
						this.EndLevelSequenceDD();
					}
				}
			}

			// At most one trigger is handled per call, and it fires 10 units early. The index
			// advances whether or not the event spawned, so a trigger whose requirements fail is
			// skipped for the rest of the level.
			if (this.eventTriggers.Count > 0 && this.eventTriggerIndex < this.eventTriggers.Count && this.levelDistance + 10f >= this.eventTriggers[this.eventTriggerIndex].triggerDistance)
			{
				EventDef eventDef = Game.Data.events.eventData[this.eventTriggers[this.eventTriggerIndex].eventId];
				// The player's level must be strictly greater than reqLevel; being equal is not
				// enough.
				if (Game.PlayerM.CurPlayer.level > eventDef.reqLevel)
				{
					if (!Game.PlayerM.HasEventTriggered(eventDef.id))
					{
						if (this.gameMode.gameType == eventDef.reqGameMode || eventDef.reqGameMode == E.GameModes.Any)
						{
							if (this.completionLoops >= eventDef.reqLoops)
							{
								// Every required key item and every required event must pass. One
								// missing entry blocks the spawn.
								bool canSpawn = true;
								if (eventDef.reqKeyItems != null)
								{
									foreach (int reqKeyItem in eventDef.reqKeyItems)
									{
										canSpawn = canSpawn && Game.KeyItemM.GetKeyItemStatus(reqKeyItem) > 0;
									}
								}

								if (eventDef.reqEvents != null)
								{
									foreach (int reqEvent in eventDef.reqEvents)
									{
										canSpawn = canSpawn && Game.PlayerM.HasEventTriggered(reqEvent);
									}
								}

								if (canSpawn)
								{
									// The prefab is loaded by name from Resources/Prefabs and
									// placed above the play area at y 10. StayOnGround is added so
									// the item lands.
									EventItem item = Instantiate(Resources.Load<EventItem>("Prefabs/" + eventDef.prefab), new Vector3(0f, 10f, 0f), Quaternion.identity);
									item.eventId = eventDef.id;
									item.gameObject.AddComponent<StayOnGround>();
								}
							}
						}
					}
				}
				this.eventTriggerIndex++;
			}
			
			// Only isBossWave is checked here. On a daily dungeon boss wave, shouldSpawn is
			// already false, so spawning stops but the wave distance check still runs.
			if (!this.curWaveDef.isBossWave)
			{
				// Once a wave's static limit is reached, SpawnStatic stops resetting staticTimer,
				// so it is called again on every later step.
				if (this.staticTimer >= this.staticNextTime)
				{
					this.SpawnStatic(this.curWaveDef.staticIDS, this.curWaveDef.staticChances);
				}

				if (this.spawnTimer >= this.curWaveDef.GetRate() && this.shouldSpawn)
				{
					this.Spawn();
				}

				// Once the wave's distance is covered, the next wave loads. On the last wave index
				// the next level loads instead.
				float distance = this.curWaveDef.GetDistance();
				if (this.waveDistance >= distance)
				{
					if (this.curWaveIndex < this.curLevelDef.waveIDs.Length - 1)
					{
						this.SetWaveData();
					}
					else
					{
						this.SetLevel();
					}
				}
			}

			if (GameDetails.isDebug)
			{
				Game.UI.hud.UpdateWave();
			}
		}
	}

	/// <summary>
	/// increment=true moves on to the next level in the mode's list. increment=false loads levelId,
	/// or the daily dungeon's current level, without advancing. Minigames return right after event
	/// coroutines stop. Arena builds a placeholder level and returns before any counters are reset.
	/// </summary>
	public void SetLevel(bool increment = true, int levelId = -1)
	{
		Game.Instance.StopAllEventCoroutines();
		Game.UI.ShouldShowQuit = true;

		if (gameMode.gameType == E.GameModes.Minigame)
		{
			return;
		}

		Game.UI.hud.EvaluateBossHPToggle(false);

		if (this.gameMode.gameType == E.GameModes.Arena) // Arena mode stuff.
		{
			Game.EnviroM.SetEnviroBG(this.gameMode.levelIds[0], true);
			this.curLevelDef = new LevelDef();
			this.curLevelDef.name = "Test Arena";
			Game.UI.hud.UpdateAll();
			Game.UI.hud.Init();
			Game.UI.hud.ShowLevel(this.curLevelDef.name);
			return;
		}

		this.lastWaveSet = false;
		if (this.gameMode.gameType != E.GameModes.DailyDungeon)
		{
			Game.PlayerM.useRelativeSpeed = true;
		}

		// Compared below to tell whether the same level is being played again.
		int lastLevelId = this.curLevelDef != null ? this.curLevelDef.id : 0;

		if (increment)
		{
			// On its first pass Endless wraps after index 4, whatever the list length. For an
			// 8-level list, the first pass plays indices 0 to 4 and then sets completionLoops to
			// 1. Later passes play 0 to 7 and wrap through the loopAllowed branch.
			if (this.gameMode.gameType == E.GameModes.Endless && this.completionLoops == 0 && this.curLevelIndex == 4)
			{
				this.curLevelIndex = 0;
				this.completionLoops++;
			}
			else
			{
				if (gameMode.gameType == E.GameModes.DailyDungeon)
				{
					// While at the hub, this call only leaves it. ExitDailyDungHubCR later starts
					// NextDailyDungeonLevel, which calls SetLevel again.
					if (Game.PlayerM.atDailyDungeonHub)
					{
						StopCoroutine("EnterDailyDungHubCR");
						this.ExitDailyDungeonHub();
						return;
					}

					Game.DailyDungeon.UpdateLevelProgress();

					// The hub is shown in place of the next level; distances are cleared so the
					// counters start fresh after the hub.
					if (Game.DailyDungeon.showDailyDungeonHub)
					{
						this.levelDistance = 0;
						this.curLevelDistance = 0;

						this.EnterDailyDungeonHub();

						Game.DailyDungeon.RemoveDamageModifier();
						return;
					}
				}
				else
				{
					if (this.curLevelIndex == this.activeLevels.Length - 1)
					{
						if (this.gameMode.loopAllowed)
						{
							this.curLevelIndex = 0;
							this.completionLoops++;

							if (this.gameMode.gameType == E.GameModes.Endless)
							{
								if (this.completionLoops > Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.MaxLoops])
								{
									Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.MaxLoops] = this.completionLoops;
								}
							}
						}
						else
						{
							// The ending coroutine only starts here; the rest of SetLevel still
							// runs and reloads the level at the same index.
							this.EndLevelSequence();
						}
					}
					else
					{
						this.curLevelIndex += 1;
					}
				}
			}

			if (gameMode.gameType == E.GameModes.DailyDungeon)
			{
				this.curLevelDef = Game.DailyDungeon.curLevelDef;
			}
			else
			{
				this.curLevelDef = this.levelData.levelData[this.gameMode.levelIds[this.curLevelIndex]];
			}
		}
		else
		{
			if (gameMode.gameType == E.GameModes.DailyDungeon)
			{
				this.curLevelDef = Game.DailyDungeon.curLevelDef;
			}
			else if (levelId >= 0 && levelId < this.levelData.levelData.Length)
			{
				this.curLevelDef = this.levelData.levelData[levelId];
				this.curLevelIndex = 0;
			}
			else
			{
				Debug.LogError("Error. Level definition not found");
			}
		}

		this.levelDistance = 0;
		this.curLevelDistance = 0;
		this.spawnTimer = 0;
		this.shouldSpawn = true;

		// Compile event triggers.
		this.eventTriggerIndex = 0;
		Utils.AllocOrClear(ref this.eventTriggers);

		Game.PlayerM.areaStats[0] = 0; // Set to 0 so player can't use changing areas as an exploit to get area completion faster.

		if (gameMode.gameType == E.GameModes.DailyDungeon)
		{
			this.curWaveIndex = Game.DailyDungeon.levelSets[Game.DailyDungeon.curLevelSetIndex].curWaveDefIndex;
			Game.UI.hud.SetDailyDungeonLev(Game.DailyDungeon.curLevelDef.dailyDungeonLev);
		}
		else
		{
			// When the level id matches the previous level, for example a one-level list that
			// loops, the wave index starts at the level's loopWaveIndex instead of 0.
			this.curWaveIndex = lastLevelId == this.curLevelDef.id ? this.curLevelDef.loopWaveIndex : 0;
		}

		LevelDef ld = this.curLevelDef;
		int[] waveIds = ld.waveIDs;

		// Recomputed on every load. Boss and end waves are left out because they are reached
		// through the exit, not by distance. For example, waves of 100 and 150 followed by a boss
		// wave give 250, so the exit is placed after 230.
		this.curLevelDef.totalDistance = 0f;
		if (gameMode.gameType == E.GameModes.DailyDungeon)
		{
			for (int i = 0; i < ld.waveIDs.Length; i++)
			{
				// In daily dungeon mode the wave definitions come from the current level set's
				// curLevelDefIndex row, while ld.waveIDs only supplies the count.
				LevelSet levelSet = Game.DailyDungeon.levelSets[Game.DailyDungeon.curLevelSetIndex];
				WaveDef waveDef = levelSet.waveDefs[levelSet.curLevelDefIndex][i];
				if (!waveDef.isBossWaveDD && !waveDef.isEndWaveDD)
				{
					this.curLevelDef.totalDistance += waveDef.GetDistance();
				}
			}
			this.curWaveDef = Game.DailyDungeon.GetWaveDef();
			Game.UI.hud.UpdateAll();
			Game.UI.hud.Init();
			Game.UI.hud.ShowLevel(string.Empty);
		}
		else
		{
			WaveDef[] wds = this.waveData.waveData;
			for (int i = 0; i < ld.waveIDs.Length; i++)
			{
				WaveDef waveDef = wds[waveIds[i]];
				if (!waveDef.isBossWave && !waveDef.isEndWave)
				{
					ld.totalDistance += waveDef.GetDistance();
				}
			}
			this.curWaveDef = this.GetWaveData(this.curLevelDef.id, 0);
		}


		// The HUD is refreshed only when it is the visible panel and the mode is not ending.
		if (activeState != E.LevelState.ModeEnding && Game.UI.curPanel == UIManager.Panels.HUD)
		{
			Game.UI.hud.UpdateAll();
			Game.UI.hud.ShowLevel(string.Empty);
		}

		if (gameMode.gameType == E.GameModes.DailyDungeon && Game.DailyDungeon.IsBossLevel())
		{
			Game.UI.hud.SetEndLevelIcon("icon_skull");
		}
		else if (gameMode.gameType == E.GameModes.Endless || gameMode.gameType == E.GameModes.Hero || (Game.ActiveMapNode != null && Game.ActiveMapNode.spriteName == "nodeBoss"))
		{
			Game.UI.hud.SetEndLevelIcon("icon_skull");
		}
		else
		{
			Game.UI.hud.SetEndLevelIcon("icon_levelFlag");
		}

		// FurthestLevel stores the highest level id reached, and only for Endless lists longer
		// than three levels.
		if (gameMode.gameType == E.GameModes.Endless && gameMode.levelIds.Length > 3)
		{
			if (gameMode.levelIds[curLevelIndex] > Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.FurthestLevel])
			{
				Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.FurthestLevel] = gameMode.levelIds[curLevelIndex];
			}
		}

		this.activeState = E.LevelState.Dash;

		bool shouldReset = true;
		// The tutorial flag is used up once, so the background position is kept after a tutorial.
		if (Game.PlayerM.justSawTutorialDontResetLevelPos)
		{
			shouldReset = false;
			Game.PlayerM.justSawTutorialDontResetLevelPos = false;
		}

		Game.EnviroM.SetEnviroBG(this.curLevelDef.enviroPrefabIndex, shouldReset);
		if (this.curLevelDef.enviroEffectSettings != null)
		{
			Game.EnviroM.SetEnviroEffect(this.curLevelDef.enviroEffectSettings);
		}
		

		// Master game modes always play the same track instead of the level's own music.
		if (Game.ActiveGameMode.isMaster)
		{
			Game.SoundM.SetMusicTrackFaded(E.MusicList.Adv3, 0.25f);
		}
		else
		{
			Game.SoundM.SetMusicTrackFaded(this.levelData.levelData[this.curLevelDef.id].musicTrack, 0.25f);
		}

		Game.UI.hud.UpdateLoopIcon();
		Game.PlayerM.GiveCurrency();
		// Runs last so that triggers from the newly loaded curWaveDef are included.
		this.BuildEventTriggerList();
	}

	/// <summary>
	/// Moves to the next wave, or to an explicit wave when increment is false and id is not -1. If
	/// the index does not change, the level is over and SetLevel runs. For example, with 3 waves at
	/// index 2, the index becomes 3, is clamped back to 2, matches, and the next level loads.
	/// </summary>
	public void SetWaveData(bool increment = true, int id = -1)
	{
		if (this.gameMode.gameType == E.GameModes.Arena || this.gameMode.gameType == E.GameModes.Minigame)
		{
			return;
		}

		int lastWaveIndex = curWaveIndex;
		if (gameMode.gameType == E.GameModes.DailyDungeon)
		{
			lastWaveIndex = Game.DailyDungeon.levelSets[Game.DailyDungeon.curLevelSetIndex].curWaveDefIndex;
		}

		if (increment || id == -1)
		{
			if (gameMode.gameType == E.GameModes.DailyDungeon)
			{
				Game.DailyDungeon.UpdateWaveDefProgress();
				curWaveIndex = Game.DailyDungeon.levelSets[Game.DailyDungeon.curLevelSetIndex].curWaveDefIndex;
			}
			else
			{
				this.curWaveIndex++;
				this.curWaveIndex = Mathf.Clamp(this.curWaveIndex, 0, this.curLevelDef.waveIDs.Length - 1);
			}
		}
		else
		{
			this.curWaveIndex = id;
		}

		// This equality also catches a daily dungeon whose wave progress did not move.
		if (curWaveIndex == lastWaveIndex)
		{
			SetLevel();
			return;
		}

		if (gameMode.gameType == E.GameModes.DailyDungeon)
		{
			waveDistance = 0f;
			// Once the final wave has been swapped in, the daily dungeon keeps it and does not
			// load the next one.
			if (!lastWaveSet)
			{
				curWaveDef = Game.DailyDungeon.GetWaveDef();
			}
		}
		else
		{
			if (lastWaveIndex != this.curWaveIndex || id == -1)
			{
				this.waveDistance = 0;
				this.curWaveDef = this.GetWaveData(this.curLevelDef.id, this.curWaveIndex);
			}
		}

		// staticSpawnDetails holds a base interval at [0], a random spread at [1] and a per-wave
		// cap at [2], where -1 means no cap. For example, 10 and 3 give a next time of about 7 to
		// 13, never below 1. staticTimer is not reset here.
		this.shouldSpawn = true;
		this.staticWaveCount = 0;
		this.staticNextTime = Mathf.Max(1, this.curWaveDef.staticSpawnDetails[0] + UnityEngine.Random.Range(-this.curWaveDef.staticSpawnDetails[1], this.curWaveDef.staticSpawnDetails[1]));

		Game.UI.hud.UpdateWave();
	}

	/// <summary>
	/// Spawns a random-sized batch of weighted enemy picks, then restarts spawnTimer.
	/// </summary>
	private void Spawn()
	{
		if (this.shouldSpawn)
		{
			
			// Each loop adds round(loops × loopSpawnMultiplier) to both bounds. For example, 2
			// loops with a multiplier of 1.5 add 3, so spawnCounts of [2,5] become Range(5,8),
			// which gives 5 to 7 because the integer upper bound is excluded.
			int addCount = this.completionLoops > 0 ? Mathf.RoundToInt(this.completionLoops * this.gameMode.loopSpawnMultiplier) : 0;
			int randomCount = UnityEngine.Random.Range(this.curWaveDef.spawnCounts[0] + addCount, this.curWaveDef.spawnCounts[1] + addCount);
			for (int i = 0; i < randomCount; ++i)
			{
				int bound = UnityEngine.Random.Range(0, this.curWaveDef.spawnBounds.Length);
				int index = Utils.GetWeightedChoiceIndex(this.curWaveDef.spawnIDS, this.curWaveDef.spawnChances);
				int id = this.curWaveDef.spawnIDS[index];
				// A pick of -1 or a boss ends the whole batch early, before spawnTimer is reset,
				// so another batch is tried on the next step.
				if (id == -1)
				{
					return;
				}
				BattleObjectDef def = Game.Data.battleObjects.battleObjectData[id];
				if (def.IsBoss())
				{
					return;
				}
				int level = this.curWaveDef.GetRandomLevelAtIndex(index);
				BattleObject bo = Game.GetOrInstantiateEnemy(def, spawnPos, level);
				// Non-centre enemies go to a random point inside one of the wave's spawner bounds.
				// Centre-spawned stationary enemies snap to spawnPos. Other centre spawns stay
				// where GetOrInstantiateEnemy placed them.
				if (!def.IsCenterSpawn())
				{
					bo.transform.position = new Vector3(UnityEngine.Random.Range(this.spawnBounds[bound].min.x, this.spawnBounds[bound].max.x), UnityEngine.Random.Range(this.spawnBounds[bound].min.y, this.spawnBounds[bound].max.y), 0.1f);
				}
				else
				{
					if (def.IsStationary())
					{
						bo.transform.position = new Vector3(spawnPos.x, spawnPos.y, 0.1f);
					}
				}
			}
			this.spawnTimer = 0;
		}
	}

	/// <summary>
	/// Spawns one weighted pick at level 1 while the wave's static cap allows, then restarts
	/// staticTimer and sets the next interval. A pos of (0,0,0) counts as "not given" and uses
	/// spawnPos, so the exact origin cannot be requested.
	/// </summary>
	public GameObject SpawnStatic(int[] ids, int[] chances, Vector3 pos = default(Vector3))
	{
		if (shouldSpawn)
		{
			if (staticWaveCount < curWaveDef.staticSpawnDetails[2] || curWaveDef.staticSpawnDetails[2] == -1)
			{
				int index = Utils.GetWeightedChoiceIndex(ids, chances);
				int id = ids[index];

				// A -1 pick or an id outside the data table returns null and leaves the timer
				// running.
				if (id == -1)
				{
					return null;
				}
				if (id >= Game.Data.battleObjects.battleObjectData.Length)
				{
					return null;
				}
				Vector3 spawnTarget = pos == default(Vector3) ? spawnPos : pos;
				int number = curWaveDef.GetRandomLevelAtIndex(index);
				BattleObjectDef def = Game.Data.battleObjects.battleObjectData[id];

				// Return, so we can reference this, and have it tied to someone else.
				BattleObject bo = Game.GetOrInstantiateEnemy(def, spawnTarget, 1);

				staticTimer = 0;
				staticWaveCount++;
				staticNextTime = Mathf.Max(1f, curWaveDef.staticSpawnDetails[0] + UnityEngine.Random.Range(-curWaveDef.staticSpawnDetails[1], curWaveDef.staticSpawnDetails[1]));
				
				return bo.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Centre spawns are jittered by ±0.2 around spawnPos. Other spawns get a random X across the
	/// camera's width at spawnPos.y.
	/// </summary>
	public void SpawnFromArena(int id, int level, bool center)
	{
		BattleObjectDef def = Game.Data.battleObjects.battleObjectData[id];
		Vector3 pos = center ? new Vector3(spawnPos.x + UnityEngine.Random.Range(-0.2f, 0.2f), spawnPos.y + UnityEngine.Random.Range(-0.2f, 0.2f), 0.1f) : new Vector3(UnityEngine.Random.Range(Utils.CamToWorldMinX(), Utils.CamToWorldMaxX()), spawnPos.y, 0.1f);
		BattleObject bo = Game.GetOrInstantiateEnemy(def, pos, level);
	}

	/// <summary>
	/// The spawnPos parameter hides the field, so this.spawnPos is the class default. With no
	/// position given, the object appears within ±0.2 of that default. delay becomes the enemy's
	/// invincibility time. Returns null when the definition is null.
	/// </summary>
	public BattleObject SpawnSpecific(int id, int level = 1, Vector3 spawnPos = default(Vector3), float delay = 0)
	{
		int bound = 0;
		if (curWaveDef == null)
		{
			// With no wave loaded, any of the three spawner bounds may be chosen.
			bound = UnityEngine.Random.Range(0, 3);
		}
		else
		{
			bound = UnityEngine.Random.Range(0, this.curWaveDef.spawnBounds.Length);
		}

		BattleObjectDef def = Game.Data.battleObjects.battleObjectData[id];
		if (def != null)
		{
			if (spawnPos == default(Vector3))
            {
				spawnPos = new Vector3(this.spawnPos.x + UnityEngine.Random.Range(-0.2f, 0.2f), this.spawnPos.y + UnityEngine.Random.Range(-0.2f, 0.2f), 0.1f);
			}
			BattleObject bo = Game.GetOrInstantiateEnemy(def, spawnPos, level);
			if (bo.enemy != null) bo.enemy.invincTimer = delay;

			// Item spawns also play the "fxAppear" effect just above their position.
			if (def.GetSpawnType() == E.SpawnTypes.Item)
			{
				Game.AddEffectPrefabToDic("fxAppear");
				Game.GetEffect("fxAppear", new Vector3(spawnPos.x, spawnPos.y + 0.15f, 0.1f), Quaternion.identity);
			}

			if (!def.IsCenterSpawn())
			{
				if (spawnPos == default(Vector3))
				{
					bo.transform.position = new Vector3(UnityEngine.Random.Range(this.spawnBounds[bound].min.x, this.spawnBounds[bound].max.x), UnityEngine.Random.Range(this.spawnBounds[bound].min.y, this.spawnBounds[bound].max.y), 0.1f);
				}
			}

			return bo;
		}

		return null;
	}

	public void DEBUGDamageAll(int amount)
    {
		// Does nothing unless the debug flag is set.
		if (GameDetails.isDebug)
        {
			Enemy[] enemies = FindObjectsOfType<Enemy>();
			if (enemies.Length > 0)
			{
				for (int i = 0; i < enemies.Length; ++i)
				{
					enemies[i].TakeDamage(amount);
				}
			}
		}
	}

	/// <summary>
	/// Clearing gameMode makes UpdateSpawnTimer return at once until Init runs again.
	/// </summary>
	public void Stop()
	{
		this.enemiesAtPlayer = 0;
		this.shouldSpawn = false;
		this.gameMode = null;
		if (bestDistance)
		{
			bestDistance.SetActive(false);
		}
		StopCoroutine("EndBossSequenceCR");
	}

	public void ModifyEnemiesAtPlayer(int amount)
	{
		// Clamped so extra decrements cannot make the count negative.
		this.enemiesAtPlayer = Mathf.Max(0, this.enemiesAtPlayer + amount);
	}

	public void CreateBestFlag()
	{
		// Only Endless and Hero show the best-distance flag. It is placed at y 15.
		bool validMode = this.gameMode.gameType == E.GameModes.Endless || this.gameMode.gameType == E.GameModes.Hero;
		if (!this.createdFlag && validMode)
		{
			this.createdFlag = true;
			if (bestDistance)
			{
				bestDistance.SetActive(true);
			}
			else
			{
				bestDistance = GameResources.Instantiate(Resources.Load("Prefabs/prefabBestDistance")) as GameObject;
			}
			bestDistance.transform.position = new Vector3(0, 15f, 0);
			bestDistance.transform.rotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Merges the triggers from the level, the active map node and the current wave into one list
	/// sorted by distance. The sort lets UpdateSpawnTimer walk it with a single index.
	/// </summary>
	private void BuildEventTriggerList()
	{
		Utils.AllocOrClear(ref this.eventTriggers);
		if (this.curLevelDef.eventTriggers != null)
		{
			for (int i = 0; i < this.curLevelDef.eventTriggers.Length; i++)
			{
				this.eventTriggers.Add(this.curLevelDef.eventTriggers[i]);
			}
		}

		if (Game.ActiveMapNode != null && Game.ActiveMapNode.eventTriggers != null)
		{
			for (int i = 0; i < Game.ActiveMapNode.eventTriggers.Length; i++)
			{
				this.eventTriggers.Add(Game.ActiveMapNode.eventTriggers[i]);
			}
		}

		if (this.curWaveDef != null && this.curWaveDef.eventTriggers != null)
		{
			for (int i = 0; i < this.curWaveDef.eventTriggers.Length; i++)
			{
				this.eventTriggers.Add(this.curWaveDef.eventTriggers[i]);
			}
		}

		if (this.eventTriggers.Count > 0)
		{
			this.eventTriggers = this.eventTriggers.OrderBy(o => o.triggerDistance).ToList();
		}
	}

	/// <summary>
	/// Predicts whether finishing this level will wrap around. It uses index 4 on Endless's first
	/// pass, index 5 on later Endless passes, and the last index in Hero.
	/// </summary>
	public bool GetWillBeLoop()
	{
		if (this.gameMode.gameType == E.GameModes.Endless)
		{
			if ((this.completionLoops == 0 && this.curLevelIndex == 4) || (this.completionLoops > 0 && this.curLevelIndex == 5))
			{
				return true;
			}
		}

		if (gameMode.gameType == E.GameModes.Hero)
		{
			if (curLevelIndex == gameMode.levelIds.Length - 1)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the highest index i whose ratingTimes[i] areaStats[0] exceeds. For example, with
	/// ratingTimes of [30, 60, 90] and a stat of 70 it returns 1; with no time exceeded it returns
	/// 0. ratingTimes needs at least as many entries as GameDetails.areaRatings.
	/// </summary>
	public int GetAreaRating()
	{
		int i;
		int rating = 0;
		for (i = 0; i < GameDetails.areaRatings.Length; i++)
		{
			if (Game.PlayerM.areaStats[0] > levelData.levelData[activeLevels[curLevelIndex]].ratingTimes[i])
			{
				rating = i;
			}
		}

		return rating;
	}

	public WaveDef GetLastWaveDef()
	{
		if (gameMode.gameType == E.GameModes.DailyDungeon)
		{
			return Game.DailyDungeon.GetLastWaveDef();
		}

		// The last id in waveIDs is the level's final wave, the one swapped in once the exit
		// finishes.
		int id = this.curLevelDef.waveIDs[this.curLevelDef.waveIDs.Length - 1];
		return this.waveData.waveData[id];
	}

	public bool IsLastWaveDefBoss()
	{
		WaveDef wd = this.GetLastWaveDef();
		return wd.isBossWave || wd.isBossWaveDD;
	}

	public float GetWaveRemaining()
	{
		// Rounded to a whole number but returned as float. It goes negative once the wave distance
		// is passed.
		return Mathf.RoundToInt(this.curWaveDef.GetDistance() - this.waveDistance);
	}
	public float GetLevelProgress()
	{
		// Fraction of the level covered, clamped to 0..1. For example, 150 of 300 gives 0.5.
		float prog = this.curLevelDef != null ? this.levelDistance / this.curLevelDef.totalDistance : 0f;
		return Mathf.Clamp(prog, 0f, 1f);
	}

	public bool GetIsModeOver()
	{
		// True on the last level of a mode that does not loop.
		return this.curLevelIndex + 1 >= this.gameMode.levelIds.Length && this.gameMode.loopAllowed == false;
	}

	/// <summary>
	/// level is an index into levelData; id is a wave position within that level's waveIDs.
	/// </summary>
	private WaveDef GetWaveData(int level, int id)
	{
		return this.waveData.waveData[this.levelData.levelData[level].waveIDs[id]];
	}

	public float GetAreaProgress()
	{
		// For example, at index 1 of 3 levels this gives 2/3.
		return Mathf.Min((float)(this.curLevelIndex + 1) / (float)gameMode.levelIds.Length, 1f);
	}

	public void EndBossSequence(BattleObjectDef spawnItem)
	{
		// Started by name so Stop and StopCoroutines can stop it by name. Coroutines started from
		// an IEnumerator, like EndLevelSequenceCR, cannot be stopped that way.
		StartCoroutine("EndBossSequenceCR", spawnItem);
	}

	public void EndLevelSequence()
	{
		StartCoroutine(this.EndLevelSequenceCR());
	}
	public void EndLevelSequenceDD()
	{
		StartCoroutine("EndLevelSequenceCRDD");
	}

	public void EnterDailyDungeonHub()
	{
		StartCoroutine("EnterDailyDungHubCR");
	}

	public void ExitDailyDungeonHub()
	{
		StartCoroutine("ExitDailyDungHubCR");
	}

	public void LoadNextLevel()
	{
		// The HUD panel is shown before SetLevel so that the HUD refresh inside SetLevel runs.
		Game.UI.ShowPanel(UIManager.Panels.HUD);
		this.SetLevel();
		Game.PlayerM.SetPlayerVisible(true);
		if (!Game.PlayerM.atDailyDungeonHub)
		{
			Game.PlayerM.SetTargetPos(this.spawnPosY, 2f);
		}
	}

	public void StopCoroutines()
	{
		StopCoroutine("EndBossSequenceCR");
		StopCoroutine("EnterDailyDungHubCR");
		StopCoroutine("ExitDailyDungHubCR");
		StopCoroutine("NextDailyDungeonLevel");
	}

	/// <summary>
	/// Common tail of every ending coroutine. It first undoes a freeze on the player, then either
	/// starts the next daily dungeon level or cleans up and ends the mode or shows the level-end
	/// panel.
	/// </summary>
	private void LevelEndLogic()
	{
		PromoManager.CheckGoldAndEpic();

		if (Game.PlayerM.Controller.IsFrozen)
		{
			PlayerController pc = Game.PlayerM.Controller;
			pc.animator.enabled = true;
			pc.fxFreeze.SetActive(false);
			Game.PlayerM.useRelativeSpeed = true;
			if (Game.EnviroM.CurEnviro.EnvEffect != null)
			{
				if (Game.EnviroM.CurEnviro.EnvEffect.type == EnviroEffectType.Freeze)
				{
					// Lowers the shared freeze build-up by 10 when the current environment effect
					// is a freeze.
					EnviroEffect.curAmount -= 10f;
				}
			}
			
			pc.IsFrozen = false;
		}
		
		if (gameMode.gameType == E.GameModes.DailyDungeon)
		{
			StartCoroutine("NextDailyDungeonLevel");
		}
		else
		{
			Game.CleanUp();
			if (this.GetIsModeOver())
			{
				int idToSend = 0;
				if (Game.ActiveGameMode.isMaster)
				{
					// For master modes the value sent is one more than the map node's status,
					// capped at 6.
					idToSend = Mathf.Min(Game.ActiveMapNode.GetStatus() + 1, 6);
				}
				else
				{
					idToSend = Game.ActiveMapNode != null ? Game.ActiveGameMode.finishStatus : 0;
				}

				Game.StopGame(true, idToSend);
			}
			else
			{
				if (gameMode.showAreaComplete)
				{
					Game.PlayerM.Controller.canPlayerInput = true;
					Game.PlayerM.Controller.forceMoveSpeed = false;
					Game.UI.ShowPanel(UIManager.Panels.LevelEnd);
				}
			}
		}
	}

	/// <summary>
	/// Sets the Boss state at once, which blocks a second start, then waits until the exit
	/// finishes. After that it stops the player, spawns the wave's first spawn id as the boss, and
	/// switches to boss music.
	/// </summary>
	private IEnumerator StartBossSequence()
	{
		this.activeState = E.LevelState.Boss;
		while (!Game.EnviroM.CurEnviro.ExitDone)
		{
			yield return null;
		}
		
		Game.PlayerM.Controller.IsStopped = true;

		if (gameMode.gameType == E.GameModes.DailyDungeon)
		{
			Game.UI.hud.ShowDailyDungeonHud(true);
		}

		int level = curWaveDef.GetRandomLevelAtIndex(0);
		activeBoss = SpawnSpecific(curWaveDef.spawnIDS[0], level).GetComponent<Boss>();
		bossHealth = activeBoss.bossController.enemy.GetLife();

		if (bossHealth > 0)
		{
			activeBoss.bossController.enemy.SetLife(bossHealth);
			Game.UI.hud.UpdateBossHP(activeBoss.bossController.enemy.GetLifePercent());
		}

		Game.KillAllEnemies(true, true);
		Game.SoundM.SetMusicTrack(E.MusicList.NewBoss);
		yield return null;
	}

	/// <summary>
	/// Runs after a boss dies. It drops a weighted reward at (0,3), pays and heals the player,
	/// plays the cheer and run-off, fades out, and then hands over to LevelEndLogic. It stops early
	/// if the player died during the first wait.
	/// </summary>
	private IEnumerator EndBossSequenceCR(BattleObjectDef def)
	{
		this.activeState = E.LevelState.Inactive;
		this.killedBoss = true;
		Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.AreasCompleted]++;
		Game.SoundM.SetMusicTrack(E.MusicList.Victory);
		if (def != null)
		{
			int id = Utils.GetWeightedChoice(def.spawnOnDeathIDs, def.spawnOnDeathChances);
			Game.LevelM.SpawnSpecific(id, 1, new Vector3(0, 3f, 0), 0f);
			Game.SoundM.Play2DSound(E.SoundList.ItemAppeared);
		}

		yield return new WaitForSeconds(0.35f);

		if (!Game.PlayerM.isAlive)
		{
			yield break;
		}

		if (gameMode.gameType == E.GameModes.WorldMapBattle)
		{
			Game.PlayerM.ModifyGold((int)Game.PlayerM.areaStats[2]);
		}

		if (Game.PlayerM.GetAttribValue(E.Attribs.RegenStageComplete, true) > 0)
		{
			// Healing is (1 + attribute) × maximum. For example, an attribute of 0.1 with MaxHP
			// 100 restores 110 stamina.
			float recovery = 1f + Game.PlayerM.GetAttribValue(E.Attribs.RegenStageComplete, true);
			Game.PlayerM.ModifyStamina(recovery * Game.PlayerM.GetAttribValue(E.Attribs.MaxHP, true));
			Game.PlayerM.ModifyMagic(recovery * Game.PlayerM.GetAttribValue(E.Attribs.MaxMana, true));
		}

		Game.PlayerM.Controller.AnimCheer();
		yield return new WaitForSeconds(0.65f);
		Game.PlayerM.itemMagnetOn = true;
		Game.PlayerM.Controller.IsStopped = false;
		Game.PlayerM.useRelativeSpeed = false;
		Game.PlayerM.SetTargetPos(10f, 4f);
		Game.PlayerM.Controller.forceMoveSpeed = true;
		Game.PlayerM.Controller.SetDefaultState();

		if (gameMode.gameType == E.GameModes.DailyDungeon)
		{
			Game.UI.hud.ShowDailyDungeonHud(false);
			yield return new WaitForSeconds(0.6f);
			Game.UI.AreaFade(0.5f, 0.2f, 1f, Color.black);
		}
		else
		{
			yield return new WaitForSeconds(1.0f);
			Game.UI.EndAreaWipe(100f, 1500f, Color.black);
		}
		
		yield return new WaitForSeconds(2f);
		if (gameMode != null && gameMode.gameType != E.GameModes.DailyDungeon)
		{
			Game.UI.EndAreaWipeReset();
		}

		if (Game.PlayerM.atDailyDungeonHub)
		{
			Game.PlayerM.ForceMovePlayer(new Vector3(0, -3f, 0), false);
		}
		else
		{
			Game.PlayerM.ForceMovePlayer(new Vector3(0, -3f, 0), true, -3f);
		}
		
		this.LevelEndLogic();
		activeBoss = null;
	}

	/// <summary>
	/// The ending for a normal final wave. It clears enemies, counts the area as completed, plays
	/// the cheer and run-off, then runs the same wipe or fade and LevelEndLogic as the boss ending.
	/// </summary>
	private IEnumerator EndLevelSequenceCR()
	{
		this.activeState = E.LevelState.ModeEnding;
		Game.UI.ShouldShowQuit = false;
		Game.KillAllEnemies(true);
		Game.UI.hud.ShowAreaComplete();

		if (gameMode.gameType == E.GameModes.WorldMapBattle)
		{
			Game.PlayerM.ModifyGold((int)Game.PlayerM.areaStats[2]);
		}

		yield return new WaitForSeconds(0.5f);

		Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.AreasCompleted]++;
		Game.SoundM.SetMusicTrack(E.MusicList.Victory);

		Game.PlayerM.Controller.AnimCheer();
		yield return new WaitForSeconds(0.65f);
		Game.PlayerM.SetTargetPos(10f, 4f);
		Game.PlayerM.Controller.forceMoveSpeed = true;

		if (gameMode != null && gameMode.gameType == E.GameModes.DailyDungeon)
		{
			yield return new WaitForSeconds(0.6f);
			Game.UI.AreaFade(0.5f, 0.2f, 1f, Color.black);
		}
		else
		{
			yield return new WaitForSeconds(1f);
			Game.UI.EndAreaWipe(100f, 1500f, Color.black);
		}
		
		yield return new WaitForSeconds(2f);
		if (gameMode != null && gameMode.gameType != E.GameModes.DailyDungeon)
		{
			Game.UI.EndAreaWipeReset();
		}
		Game.PlayerM.ForceMovePlayer(new Vector3(0, -3f, 0), true, -3f);
		this.LevelEndLogic();
	}

	private IEnumerator EndLevelSequenceCRDD()
	{
		this.activeState = E.LevelState.ModeEnding;
		Game.UI.ShouldShowQuit = false;

		// When the environment has an end section the half-second pause is skipped; both branches
		// otherwise do the same work.
		if (Game.EnviroM.CurEnviro.endSection != null)
		{
			Game.KillAllEnemies(true);
			Game.UI.hud.ShowAreaComplete();

			Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.AreasCompleted]++;
			Game.SoundM.SetMusicTrack(E.MusicList.Victory);
		}
		else
		{
			Game.KillAllEnemies(true);
			Game.UI.hud.ShowAreaComplete();

			Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.AreasCompleted]++;
			Game.SoundM.SetMusicTrack(E.MusicList.Victory);

			yield return new WaitForSeconds(0.5f);
		}
		
		Game.UI.hud.ShowDailyDungeonHud(false);
		Game.PlayerM.useRelativeSpeed = false;
		Game.PlayerM.SetTargetPos(10f, 4f);
		Game.PlayerM.Controller.forceMoveSpeed = true;

		// Gradual fade to black.
		Game.UI.AreaFade(0.3f, 0.125f, 1f, Color.black);
		Game.PlayerM.Controller.canPlayerInput = false;

		// The player is moved and the level changed only after the fade has fully finished.
		while (Game.UI.uiFader.isFading)
		{
			yield return null;
		}

		Game.EnviroM.CurEnviro.UnhideHiddenSprites();

		Game.PlayerM.ForceMovePlayer(new Vector3(0, -3f, 0), true, -3f);
		this.LevelEndLogic();
	}

	/// <summary>
	/// Clears run items, spells, effects and enemies for the daily dungeon hub. It then switches to
	/// the DailyDHub state, which pauses UpdateSpawnTimer, and walks the player to y 2.5.
	/// </summary>
	private IEnumerator EnterDailyDungHubCR()
	{
		Game.PlayerM.specialItemId = -1;
		if (Game.PetM.curPetGO != null)
		{
			Game.PetM.curPetGO.SetActive(false);
		}
		Game.DungeonShop.Reset();
		FountainAccess.ResetFountain();
		Game.SpellM.StopAllSpells();
		Game.BattleEffectM.StopAllBattleEffects();
		DungeonShopTrigger.SetCollider(true);
		EnviroEffect.curAmount = 0;
		if (Game.spawnedInEnviroEffectPrefab != null)
		{
			Utils.Destroy(Game.spawnedInEnviroEffectPrefab);
		}

		if (this.OnDailyDungeonHubEnter != null)
		{
			this.OnDailyDungeonHubEnter();
		}
		
		this.enemiesAtPlayer = 0;
		Game.PlayerM.Controller.IsStopped = true;

		Game.UI.hud.ShowDailyDungeonHud(false);
		Game.PlayerM.atDailyDungeonHub = true;
		Game.PlayerM.ForceMovePlayer(new Vector3(0, -3f, 0), false);
		
		Game.CleanUp();
		this.activeState = E.LevelState.DailyDHub;
		Game.EnviroM.ShowDailyDungeonHub(true, true);
		Game.UI.AreaFade(0.5f, 0.2f, -1f, Color.black);
		Game.UI.hud.HideStuffForHub(true);

		
		Game.PlayerM.SetTargetPos(2.5f, 2f);
		Game.PlayerM.Controller.AnimMoveSpeed(2f);
		// The speed is set again every frame until the player is within 0.1 of the target.
		while (!Game.PlayerM.AtTargetPosition(0.1f))
		{
			Game.PlayerM.Controller.curSpeed = 4f;
			yield return null;
		}

		Game.PlayerM.Controller.AnimCheer();
		yield return new WaitForSeconds(0.65f);
		Game.PlayerM.Controller.canPlayerInput = false;
		Game.PlayerM.Controller.StopMoving();
	}

	/// <summary>
	/// Walks the player off the hub, fades out, hides the hub, restores the pet and starts the next
	/// level. atDailyDungeonHub is cleared before NextDailyDungeonLevel starts so that it loads a
	/// level and not the hub.
	/// </summary>
	private IEnumerator ExitDailyDungHubCR()
	{
		Game.PlayerM.Controller.SetDefaultState();
		if (this.OnDailyDungeonHubExit != null)
		{
			this.OnDailyDungeonHubExit();
		}
		Game.PlayerM.Controller.canPlayerInput = false;
		DungeonShopTrigger.SetCollider(false);
		Game.PlayerM.Controller.IsStopped = false;
		Game.PlayerM.useRelativeSpeed = true;
		Game.PlayerM.Controller.AnimMoveSpeed(4f);
		Game.PlayerM.Controller.curSpeed = 4f;
		Game.PlayerM.SetTargetPos(10f, 4f);
		Game.PlayerM.Controller.forceMoveSpeed = true;
		yield return new WaitForSeconds(0.6f);
		Game.UI.AreaFade(0.5f, 0.2f, 1f, Color.black);
		yield return new WaitForSeconds(1.6f);

		Game.PlayerM.ForceMovePlayer(new Vector3(0, -3f, 0), true, -3f);
		
		Game.EnviroM.ShowDailyDungeonHub(false, false);

		Game.PlayerM.atDailyDungeonHub = false;
		if (Game.PetM.curPetGO)
		{
			Game.PetM.curPetGO.SetActive(true);
			Game.PetM.SpawnPet();
		}
		
		StartCoroutine("NextDailyDungeonLevel");

		Game.DailyDungeon.CheckDamageModifier();
	}

	private IEnumerator NextDailyDungeonLevel()
	{
		Game.PlayerM.useRelativeSpeed = false;
		Game.PlayerM.Controller.forceMoveSpeed = false;

		// After a hub visit the flag is cleared, and SetLevel(false) loads the daily dungeon's
		// current level without advancing again.
		if (Game.DailyDungeon.showDailyDungeonHub)
		{
			Game.DailyDungeon.showDailyDungeonHub = false;
			SetLevel(false);
		}
		else
		{
			SetLevel();
		}

		Game.UI.ShowPanel(UIManager.Panels.HUD);
		Game.PlayerM.SetPlayerVisible(true);

		if (!Game.PlayerM.atDailyDungeonHub)
		{
			Game.PlayerM.SetTargetPos(this.spawnPosY, 2f);
			Game.UI.hud.HideStuffForHub(false);
		}
		else
		{
			// On the first hub visit the fountain and entry arrows always show. Later visits show
			// the fountain when a roll of 1 to 100 is at most fountainShowChance; for example, 25
			// gives a 25% chance.
			bool showFountain = false;
			if (this.playerHasSeenHub)
			{
				Game.UI.hud.containerFirstEntryArrows.SetActive(false);
				int choice = UnityEngine.Random.Range(1, 101);
				if (choice <= GameDetails.fountainShowChance)
				{
					showFountain = true;
				}
			}
			else
			{
				this.playerHasSeenHub = true;
				Game.UI.hud.containerFirstEntryArrows.SetActive(true);
				showFountain = true;
			}

			Game.EnviroM.ShowDailyDungeonHub(true, showFountain);
			Game.UI.hud.ShowDailyDungeonHud(false);
			Game.UI.hud.HideStuffForHub(true);
		}

		Game.UI.AreaFade(0.7f, 0.2f, -1f, Color.black);
		Game.PlayerM.Controller.curSpeed = 0;

		// Input comes back one frame later, after the new level and panel are in place.
		yield return new WaitForEndOfFrame();
		Game.PlayerM.Controller.canPlayerInput = true;

		yield return new WaitForSeconds(1.3f);
		// Relative speed returns only after the fade-in and only outside the hub.
		if (!Game.PlayerM.atDailyDungeonHub) Game.PlayerM.useRelativeSpeed = true;

		// Enable the hud.
		if (Game.EnviroM.CurEnviro.EnvEffect != null)
		{
			Game.EnviroM.CurEnviro.EnvEffect.EnableHud(true);
		}
	}
}
