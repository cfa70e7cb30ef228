using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Runtime.Serialization.Formatters.Binary;
/// <summary>
/// all this nasty code for serializing, but it does it's job 
/// </summary>
[Serializable]
public class DailyDungeonEditorDef
{
    public int currentLevelSetIndex;
    public int totalNumberOfLevels;
    public string name = "Daily Dungeon";
    public List<DailyDungeonEditorLevelSet> levelSets;
    public string description;
    public int numLevelSets = 5;
    //so we can increment this each time we add a new set, which is much easier tracking than just static 
    public int itemId;
    public E.OtherPrizes[] otherPrizes;

    public void CreateEmpty(int numSets, int numLevels, int numWaves)
    {
        numLevelSets = numSets;
        levelSets = new List<DailyDungeonEditorLevelSet>();
        otherPrizes = new E.OtherPrizes[0];
        for (int i = 0; i < numSets; i++)
        {
            currentLevelSetIndex = i;
            AddLevelSet(i);
            // Each new set is sized to 5 levels of 7 waves, whatever numLevels and numWaves hold.
            // Resize acts on currentSet, which is why the index is set just above.
            Resize(5, 7);
        }
        // The index is set back to 0 after the loop so the editor opens on the first set.
        currentLevelSetIndex = 0;
        RefreshAllLevelNumbers();
    }

    public void AddPrize()
    {
        Array.Resize<E.OtherPrizes>(ref otherPrizes, otherPrizes.Length + 1);
    }
    public void RemovePrize()
    {
        if (otherPrizes.Length == 0) return;
        Array.Resize<E.OtherPrizes>(ref otherPrizes, otherPrizes.Length - 1);
    }

    public void AddSet()
    {
        numLevelSets++;
        levelSets.Add(new DailyDungeonEditorLevelSet());
        levelSets[levelSets.Count - 1].gameModeRules = new ModeRules[0];
        levelSets[levelSets.Count - 1].month = E.Months.January;
        // Resize only works on currentSet, so the index is switched to the new set and then
        // restored.
        var i = currentLevelSetIndex;
        currentLevelSetIndex = levelSets.Count - 1;
        Resize(5, 7);
        currentLevelSetIndex = i;
        RefreshAllLevelNumbers();
    }
    public void AddLevel()
    {
        currentSet.levels++;
        // Every per-level list must grow together so they stay index-aligned with waveStats.
        currentSet.levelEnabled.Add(false);
        currentSet.levelNumber.Add(0);
        currentSet.LevelEnviros.Add(E.LevelEnviro.GoblinHills);
        currentSet.levelEnviroEffects.Add(new EnviroEffectSettings());
        currentSet.levelEnviroEffectsEnabled.Add(false);
        currentSet.waveStats.Add(new List<WaveEditor>());
        // A new level always gets 7 waves, independent of the set's wave count.
        for (int i = 0; i < 7; i++)
        {
            currentSet.wavesEnabled.Add(false);
            currentSet.waveStats[currentSet.waveStats.Count - 1].Add(new WaveEditor());
        }
        RefreshAllLevelNumbers();
        Recalc();
    }
    public void RemoveLevel()
    {
        currentSet.levels--;
        currentSet.levelEnabled.RemoveAt(currentSet.levelEnabled.Count - 1);
        currentSet.levelNumber.RemoveAt(currentSet.levelNumber.Count - 1);
        currentSet.LevelEnviros.RemoveAt(currentSet.LevelEnviros.Count - 1);
        currentSet.levelEnviroEffectsEnabled.RemoveAt(currentSet.levelEnviroEffectsEnabled.Count - 1);
        currentSet.levelEnviroEffects.RemoveAt(currentSet.levelEnviroEffects.Count - 1);
        currentSet.waveStats.RemoveAt(currentSet.waveStats.Count - 1);
        RefreshAllLevelNumbers();
        Recalc();
    }
    public void AddWave(int lev)
    {
        currentSet.waves++;
        // wavesEnabled is one flat list for the whole set and is not split per level.
        currentSet.wavesEnabled.Add(false);
        currentSet.waveStats[lev].Add(new WaveEditor());
        Recalc();
    }
    public void RemoveWave(int lev)
    {
        currentSet.waves--;
        currentSet.wavesEnabled.RemoveAt(currentSet.wavesEnabled.Count - 1);
        currentSet.waveStats[lev].RemoveAt(currentSet.waveStats[lev].Count - 1);
    }

    //we manage these sets as single levelset files.  So kill them all to kill the file
    public void RemoveSet()
    {
        // The last remaining set is never removed.
        if (levelSets.Count == 1)
            return;
        // The index is moved to 0 so currentSet stays in range after the last set is dropped.
        currentLevelSetIndex = 0;
        numLevelSets--;
        levelSets.RemoveAt(levelSets.Count - 1);
    }

    public void AddLevelSet(int i)
    {
        //add a level
        levelSets.Add(new DailyDungeonEditorLevelSet());
        levelSets[i].gameModeRules = new ModeRules[0];
        levelSets[i].month = E.Months.January;
    }

    public DailyDungeonEditorLevelSet currentSet
    {
        get
        {
            return levelSets[currentLevelSetIndex];
        }
    }

    public void Resize(int numLevels, int numWaves)
    {
        //wipe it clean, creating a new one
        //level sets don't store data, so this one will affect others if we set them in a certain way. hence no data storing
        currentSet.waves = numWaves;
        currentSet.levels = numLevels;
        currentSet.levelEnabled = new List<bool>();
        currentSet.levelNumber = new List<int>();
        currentSet.LevelEnviros = new List<E.LevelEnviro>();
        currentSet.levelEnviroEffects = new List<EnviroEffectSettings>();
        currentSet.levelEnviroEffectsEnabled = new List<bool>();
        currentSet.wavesEnabled = new List<bool>();
        currentSet.waveStats = new List<List<WaveEditor>>();
        for (int i = 0; i < numLevels; i++)
        {
            currentSet.levelEnabled.Add(false);
            currentSet.levelNumber.Add(0);
            currentSet.LevelEnviros.Add(E.LevelEnviro.GoblinHills);
            currentSet.levelEnviroEffects.Add(new EnviroEffectSettings());
            currentSet.levelEnviroEffectsEnabled.Add(false);
            currentSet.waveStats.Add(new List<WaveEditor>());
            for (int j = 0; j < numWaves; j++)
            {
                currentSet.wavesEnabled.Add(false);
                currentSet.waveStats[i].Add(new WaveEditor());
            }
        }
        Recalc();
    }

    //dastardly set
    public void RefreshAllLevelNumbers()
    {
        int count = 0;
        for (int i = 0; i < levelSets.Count; i++)
        {
            for (int j = 0; j < levelSets[i].waveStats.Count; j++)
            {
                count++;
                // Level numbers are 1-based and contiguous across all sets. levelNumber must have
                // at least as many entries as waveStats.
                levelSets[i].levelNumber[j] = count;
            }
        }
        // This total is what IncrementLevelSets adds to each level number per loop.
        totalNumberOfLevels = count;
    }

    //helper method a levelsets level... figure it's own numbering.  Never used it
    public int GetPreviousLevelSetsTotalLevels(int index)
    {
        if (index == 0)
            return 0;
        int currIndex = index;
        int total = 0;
        // This sums the level counts of all sets before the given index. For example, sets of 5, 5
        // and 4 levels give 10 for index 2.
        for (int i = currIndex; i > 0; i--)
        {
            total += levelSets[i - 1].levels;
        }
        return total;
    }

    public void AlterGameRules(int dir)
    {
        //editor stuff.  Just lets you resize and define an array of game rules, starting
        //at the simplest enum member (mostly).
        //positive = add
        //note if it's empty the index is still modified at initialization
        if (dir != 1 && currentSet.gameModeRules.Length == 0)
            return;
        switch (dir)
        {
            case 1:
                {
                    var arr = new ModeRules[currentSet.gameModeRules.Length + 1];
                    arr[currentSet.gameModeRules.Length] = ModeRules.NoBlock;
                    for (int i = 0; i < currentSet.gameModeRules.Length; i++)
                        arr[i] = currentSet.gameModeRules[i];
                    currentSet.gameModeRules = arr;
                }
                break;
            default:
                {
                    // Any dir other than 1 drops the last rule.
                    var arr = new ModeRules[currentSet.gameModeRules.Length - 1];
                    for (int i = 0; i < arr.Length; i++)
                        arr[i] = currentSet.gameModeRules[i];
                    currentSet.gameModeRules = arr;
                }
                break;
        }

    }

    public void Recalc()
    {
        //basically a way for us to visualize how these modified values change the numbers realtime
        //when creating level sets in the editor
        //and sets wave stats appropriately here so we don't have to test the game for them
        for (int i = 0; i < currentSet.waveStats.Count; i++)
        {
            for (int j = 0; j < currentSet.waveStats[i].Count; j++)
            {
                // This is the editor preview of a wave's distance, growing with wave index, level
                // index and the set multiplier. For example, base 10, modifier 2, level 1, wave 2,
                // multiplier 1 gives 10 + 2*3*2*1 = 22.
                currentSet.waveStats[i][j].distance = currentSet.baseDistance + currentSet.distanceModifier * (j + 1) * (i + 1) * currentSet.currLevelSet;
                // The spawn rate shrinks with the same factors and is clamped to 0..9. For
                // example, base 5, modifier 0.5, level 0, wave 1, multiplier 1 gives 5 - 0.5*2 =
                // 4.
                currentSet.waveStats[i][j].spawnRate = Mathf.Clamp(currentSet.baseSpawnRate - currentSet.spawnRateModifier * (j + 1) * (i + 1) * currentSet.currLevelSet, 0, 9);
            }
        }
    }

    public void CompatibilityCheck()
    {
        //fixes compat for upcoming update!
        foreach (var set in levelSets)
        {
            // Only sets lacking effect lists are filled, with one enabled default effect per
            // level.
            if (set.levelEnviroEffects == null)
            {
                set.levelEnviroEffects = new List<EnviroEffectSettings>();
                set.levelEnviroEffectsEnabled = new List<bool>();
                for (int i = 0; i < set.levelNumber.Count; i++)
                {
                    set.levelEnviroEffects.Add(new EnviroEffectSettings());
                    set.levelEnviroEffectsEnabled.Add(true);
                }
            }

        }
    }
}
public class LevelSet
{
    public GameModeDef _GameModeDef;
    public LevelDef[] _LevelDefs;
    public List<List<WaveDef>> waveDefs;
    public string levelSetDescription;
    public Enviro dailyEnviro;
    public int curLevelDefIndex;
    public int curWaveDefIndex;
    public float levelSetDifficultyModifier;
    public float enemyLevelSetModifier;
    public float spawnRateModifier = .3f;
    public float distanceModifier = 5;

}
public class DailyDungeonDef
{
    //each dailydungeon consists of multiple levelsets of 5/difficulty setting
    public float targetDistance;
    public System.Action<int> OnLevelIncrease;
    public System.Action<int> OnLevelSetIncrease;
    public LevelSet[] levelSets;
    public string originalName;
    public string description;
    public int totalNumLevels;
    public int curLevelSetIndex;    //current level set
    public int curLevelSetIncrement;//how many total sets the player has played through
    public int levelSetCount;       //set count for this current daily dungeon, like 5/difficulty
    //levelsets usually have 5 levels//example, 4 waves;
    public int itemId;

    public float currentAccumulatedDist;

    public bool showDailyDungeonHub;
    public bool atLastLevelOfDungeon;

    public GameModeDef currentGameModeDef;

    //iterators for current vals
    public WaveDef curWaveDef
    {
        get
        {
            return curLevSet.waveDefs[curLevSet.curLevelDefIndex][curLevSet.curWaveDefIndex];
        }
    }
    public LevelDef curLevelDef
    {
        get
        {
            return curLevSet._LevelDefs[curLevSet.curLevelDefIndex];
        }
    }
    public LevelSet curLevSet
    {
        get
        {
            return levelSets[curLevelSetIndex];
        }
    }
    public int curLevelCount
    {
        get
        {
            return curLevSet.waveDefs.Count;
        }
    }
    public int curWaveCount
    {
        get
        {
            return curLevSet.waveDefs[curLevSet.curLevelDefIndex].Count;
        }
    }

    public float totalAccumulatedDist
    {
        get
        {
            return Game.CurDungeonInfo.AccumulatedDistance;
        }
        set
        {
            Game.CurDungeonInfo.AccumulatedDistance = value;
        }
    }

    public float GetProgress()
    {
        // A targetDistance of 0 makes this float division give infinity or NaN rather than throw.
        return totalAccumulatedDist / targetDistance;
    }

    public bool IsActive { get { return Game.ActiveGameMode.gameType == E.GameModes.DailyDungeon; } }

    public float GetTotalDistance()
    {
        float total = 0f;
        foreach (LevelSet levelSet in levelSets)
        {
            for (int _levelDefIndex = 0; _levelDefIndex < levelSet._LevelDefs.Length; _levelDefIndex++)
            {
                LevelDef levelDef = levelSet._LevelDefs[_levelDefIndex];
                foreach (int waveID in levelDef.waveIDs)
                {
                    WaveDef waveDef = levelSet.waveDefs[_levelDefIndex][waveID];
                    // Boss and end waves add no distance to the total.
                    if (!waveDef.isBossWave && !waveDef.isEndWave)
                        total += waveDef.GetDistance();
                }
            }
        }
        return total;
    }

    public void LoadAndInit(int _dungeonId, int _itemId, float _targetDistance)
    {
        var editor = new DailyDungeonEditorDef();
        //loads a daily dungeon def
        var loadName = @"DailyDungeonDefs/TestDungeon_" + _dungeonId;
        // The dungeon definition is stored as base64 text in a Resources asset named by the
        // dungeon id.
        TextAsset asset = Resources.Load<TextAsset>(loadName);
        string data = asset.text;

        //deserializes base64 string to a dungeon def 
        byte[] b = Convert.FromBase64String(data);
        using (var stream = new MemoryStream(b))
        {
            var formatter = new BinaryFormatter();
            var obj = formatter.Deserialize(stream);
            editor = obj as DailyDungeonEditorDef;
        }

        //now load
        levelSetCount = editor.levelSets.Count;
        totalNumLevels = editor.totalNumberOfLevels;
        originalName = editor.name;
        description = editor.description;
        itemId = _itemId;
        targetDistance = _targetDistance;

        levelSets = new LevelSet[editor.levelSets.Count];
        for (int i = 0; i < levelSetCount; i++)
        {
            //set the current set for testing purposes and editor stuff
            curLevelSetIndex = i;

            LevelSet set = new LevelSet();
            levelSets[i] = set;
            set.waveDefs = new List<List<WaveDef>>();


            //uses all the definitions to make a level and wave, and creates a proper gameModeDef from that.  
            //we use the currentlevelsetdef
            var def = editor.levelSets[i];
            set.spawnRateModifier = def.spawnRateModifier;
            set.distanceModifier = def.distanceModifier;
            set.levelSetDescription = def.levelSetDescription;
            // A zero modifier is stored as 1, because IncrementLevelSets multiplies gold and xp by
            // it and 0 would wipe them out on the first loop.
            set.levelSetDifficultyModifier = def.levelSetDifficultyModifier == 0 ? 1 : def.levelSetDifficultyModifier;
            set._GameModeDef = new GameModeDef(9999, E.GameModes.DailyDungeon, def.goldMultiple, def.xpMultiple);
            // The rule array is indexed by rule value and sized to ModeRules.END. Listed rules are
            // flagged 1, so listing a rule twice has the same effect as listing it once.
            set._GameModeDef.modeRules = new int[(int)ModeRules.END];
            for (int j = 0; j < def.gameModeRules.Length; j++)
            {
                //set gamemode rules
                var theRule = (int)def.gameModeRules[j];
                set._GameModeDef.modeRules[theRule] = 1;
            }

            //this controls how much stronger the enemies are
            //note: this seems like it's completely necessary.  otherwise this daily dungeon will spew levels of 200+ up from doing any repeated sets 
            set.enemyLevelSetModifier = def.enemyLevelModifier;
            set._GameModeDef.enemyLevelGrowth = 0;
            for (int y = 0; y < def.waveStats.Count; y++)
            {
                //y is the level here
                set.waveDefs.Add(new List<WaveDef>());
                for (int j = 0; j < def.waveStats[y].Count; j++)
                {
                    //j is the actual wave/battle
                    set.waveDefs[y].Add(new WaveDef());

                    var waveEditor = def.waveStats[y][j];
                    // Only the last stat entry of a wave decides its type, so reordering entries
                    // in the editor changes what the wave becomes.
                    var waveEditDef = waveEditor.waveStats[waveEditor.waveStats.Count - 1];//get the last one.  Make sure the ui isn't dumb
                    switch (waveEditDef.type)
                    {
                        case E.WaveType.Boss:
                            set.waveDefs[y][j] = BossWave((int)waveEditDef.bossType);
                            break;
                        case E.WaveType.Enemy:
                            set.waveDefs[y][j] = EnemyWave(waveEditor);
                            break;
                        case E.WaveType.Misc:
                            set.waveDefs[y][j] = MiscWave(waveEditor);
                            break;
                        case E.WaveType.None:
                            set.waveDefs[y][j] = EndWave();
                            break;
                        default:
                            set.waveDefs[y][j] = EndWave();
                            break;
                    }

                    set.waveDefs[y][j].id = j;
                    // There is one min/max level pair per stat entry, in the same order as
                    // waveStats.
                    set.waveDefs[y][j].spawnMinLevel = new int[waveEditor.waveStats.Count];
                    set.waveDefs[y][j].spawnMaxLevel = new int[waveEditor.waveStats.Count];

                    //fills our level ranges for this wave
                    for (int k = 0; k < waveEditor.waveStats.Count; k++)
                    {
                        var min = waveEditor.waveStats[k].minLevel;
                        var max = waveEditor.waveStats[k].maxLevel;

                        // Unset (zero) levels become 1, so no enemy spawns at level 0.
                        if (min == 0) min = 1;
                        if (max == 0) max = 1;

                        set.waveDefs[y][j].spawnMinLevel[k] = min;
                        set.waveDefs[y][j].spawnMaxLevel[k] = max;
                    }
                }
            }

            //fix levelDef theIds of levels
            set._LevelDefs = new LevelDef[def.waveStats.Count];
            set._GameModeDef.levelIds = new int[def.waveStats.Count];
            for (int z = 0; z < def.waveStats.Count; z++)
                set._GameModeDef.levelIds[z] = z;

            set._GameModeDef.loopAllowed = true;
            set._GameModeDef.showAreaComplete = false;       //we don't need this pretty much ever
            set._GameModeDef.finishPrizeID = 7;

            for (int z = 0; z < def.waveStats.Count; z++)
            {
                LevelDef levelDef = new LevelDef();
                // Files saved before enviro effects existed can have a null list or entry. Such
                // levels get no effect instead of failing.
                if (def.levelEnviroEffects != null && def.levelEnviroEffects[z] != null && def.levelEnviroEffects[z].useEnviroEffect)
                {
                    levelDef.enviroEffectSettings = (def.levelEnviroEffects[z]);
                }
                set._LevelDefs[z] = levelDef;

                //level info handled by editor def
                levelDef.dailyDungeonLev = def.levelNumber[z];
                levelDef.name = editor.name + " " + levelDef.dailyDungeonLev.ToString();
                levelDef.waveIDs = new int[def.waveStats[z].Count];
                for (int x = 0; x < def.waveStats[z].Count; x++) levelDef.waveIDs[x] = x;

                //all enviro prefabs are such that the enum corresponds to the index
                //the editor prevents you from setting the daily dungeon to tutorial enviro
                //there are tutorial scripts in the code so i don't want to risk messing up by doing that right now
                levelDef.enviroPrefabIndex = (int)def.LevelEnviros[z];

                //fill out other levelDef info that doesn't matter
                //we don't need these at all, it's just for the UI
                levelDef.bossIcon = GetCurrBossString(editor, i, z);
                levelDef.charScreenIconID = 1;
                levelDef.musicTrack = E.MusicList.Adv2;
                levelDef.lastLevOfSet = z == def.waveStats.Count - 1;
                if (z == def.waveStats.Count - 1)
                {
                    levelDef.lastLevOfSet = true;
                }
            }
        }

        Reset();
        SetCurrentGameModeDef();
    }



    public void Reset()
    {
        curLevelSetIncrement = 0;
        curLevelSetIndex = 0;
        for (int i = 0; i < levelSets.Length; i++)
        {
            levelSets[i].curLevelDefIndex = 0;
            levelSets[i].curWaveDefIndex = 0;
        }
    }

    public void IncrementLevelSets()
    {
        for (int i = 0; i < levelSets.Length; i++)
        {
            //multiply goldmult and xp mult
            GameModeDef gameModeDef = levelSets[i]._GameModeDef;
            gameModeDef.goldMultiple *= levelSets[i].levelSetDifficultyModifier;
            gameModeDef.xpMultiple *= levelSets[i].levelSetDifficultyModifier;
            for (int j = 0; j < levelSets[i].waveDefs.Count; j++)
            {
                //get levName, replace numbers, and add the increment
                var lvlDef = levelSets[i]._LevelDefs[j];
                // Adding the total level count continues the numbering on each loop. For example,
                // with 25 total levels, level 3 becomes 28, then 53.
                lvlDef.dailyDungeonLev += totalNumLevels;  // dailyDungeonLev is 1 indexed
                lvlDef.name = originalName + " " + lvlDef.dailyDungeonLev.ToString();

                //int k is each wave in the level
                for (int k = 0; k < levelSets[i].waveDefs[j].Count; k++)
                {
                    WaveDef waveDef = levelSets[i].waveDefs[j][k];
                    // Buffer, boss and end waves keep their fixed settings. Only enemy waves get
                    // stronger per loop.
                    if (waveDef.isBufferWaveDD) continue;
                    if (waveDef.isBossWaveDD) continue;
                    if (waveDef.isEndWaveDD) continue;

                    //note, the spawnlevel stuff is so the enemies can get stronger as the player is in a loop

                    int increaseEnemyLevels = (int)levelSets[i].enemyLevelSetModifier;
                    DQUtils.Add(waveDef.spawnMinLevel, increaseEnemyLevels);
                    DQUtils.Add(waveDef.spawnMaxLevel, increaseEnemyLevels);

                    //wavedef rate needs to be converted (well actually it just needs to increase)
                    //formula is 9f - val -> .25f + val
                    //9 max
                    //.25 min
                    //2 defval
                    waveDef.SetSpawnControl(k == 0 ? waveDef.GetDistance() : waveDef.GetDistance() + (levelSets[i].distanceModifier), waveDef.GetRate() - levelSets[i].spawnRateModifier, .25f, 2f);
                }
            }
        }
    }
    public void UpdateLevelProgress()
    {
        //go to next level;
        curLevSet.curLevelDefIndex++;
        curLevSet.curWaveDefIndex = 0;
        // After the last level of a set, play moves to the next set's first level and the dungeon
        // hub is flagged.
        if (curLevSet.curLevelDefIndex > curLevSet.waveDefs.Count - 1)
        {
            curLevSet.curLevelDefIndex = 0;
            curLevelSetIndex++;
            curLevelSetIncrement++;
            // Past the last set, all sets are made harder and the indices wrap to the start. Reset
            // also sets curLevelSetIncrement back to 0, so the callback below then receives 0.
            if (curLevelSetIndex > levelSets.Length - 1)
            {
                //set back to original values, but keep some of the increase
                IncrementLevelSets();
                Reset();
                curLevelSetIndex = 0;
            }

            if (OnLevelSetIncrease != null)
                OnLevelSetIncrease(curLevelSetIncrement);
            //hit this so we can handle dailydungeon hub logic
            showDailyDungeonHub = true;
        }

        if (OnLevelIncrease != null)
            OnLevelIncrease(curLevelDef.dailyDungeonLev);

        SetCurrentGameModeDef();
    }

    public void SetCurrentGameModeDef()
    {
        currentGameModeDef = curLevSet._GameModeDef;
        Game.ActiveGameMode = currentGameModeDef;
    }

    //The game doesn't use normal Waves/Battles when the game mode is the dailyDungeon.  It uses levels, and wave defs line up with those levels
    //level = battle/wave fusion here
    public void UpdateWaveDefProgress()
    {
        curLevSet.curWaveDefIndex++;
        //make sure the wave def index is not so high it goes out of bounds, as we check for boss levels/bufferwaves/lastwaves in this level, we need an indexer
        //to make sure we're not messingEpicBits
        if (curLevSet.curWaveDefIndex > curWaveCount - 1)
            curLevSet.curWaveDefIndex = curWaveCount - 1;

        //show the boss if it's well... within distance, but we also need an indicator even if we're near the boss
        if (curLevSet.curWaveDefIndex + 1 < curLevelDef.waveIDs.Length && curLevSet.waveDefs[curLevSet.curLevelDefIndex][curLevSet.curWaveDefIndex + 1].isBossWaveDD)
        {
            if (!Game.EnviroM.CurEnviro.exitSet)
            {
                Game.UI.hud.SetBossNear(true);
            }
        }
        else Game.UI.hud.SetBossNear(false);
    }

    public bool IsBossLevel()
    {
        bool retval = false;
        // A level counts as a boss level when its final wave is a boss wave.
        if (curLevSet.waveDefs[curLevSet.curLevelDefIndex][curWaveCount - 1].isBossWaveDD)
            retval = true;
        return retval;
    }


    /// <summary>
    ///  Wave types 
    /// </summary>
    /// <returns></returns>
    public WaveDef BufferWave()
    {
        WaveDef wave = new WaveDef();
        wave.SetSpawnControl(8, 100, .25f, 2);
        wave.isBufferWaveDD = true;
        return wave;
    }
    public WaveDef ItemPouch()
    {
        WaveDef wave = new WaveDef();
        //spawn an item pouch in the middle of the screen
        wave.SetSpawnControl(8, 100, .25f, 2);
        wave.spawnIDS = new int[] { -1 };
        //53 is the item pouch
        wave.staticIDS = new int[] { -1, (int)E.Misc.ItemPouch };
        wave.staticSpawnDetails = new float[] { 4, 2, 1 };
        wave.staticChances = new int[] { 1, 1 };
        return wave;
    }
    public WaveDef MediumChest()
    {
        WaveDef wave = new WaveDef();
        wave.SetSpawnControl(8, 100, .25f, 2);
        wave.spawnIDS = new int[] { -1 };
        wave.staticIDS = new int[] { -1, (int)E.Misc.BronzeChest };
        wave.staticSpawnDetails = new float[] { 1, 0, 1 };
        wave.staticChances = new int[] { 2, 1 };
        return wave;
    }
    public WaveDef SpecialItem(int id)
    {
        WaveDef wave = new WaveDef();
        wave.SetSpawnControl(8, 100, .25f, 2);
        wave.spawnIDS = new int[] { -1 };
        wave.staticIDS = new int[] { -1, id };
        wave.staticSpawnDetails = new float[] { 1, 0, 1 };
        wave.staticChances = new int[] { 2, 1 };
        return wave;
    }

    public WaveDef BossWave(int bossNum)
    {
        WaveDef wave = new WaveDef();
        wave.SetSpawnControl(20, 1, .25f, 2);
        //bosswave triggered in battlemanager BossLine
        wave.spawnIDS = new int[] { bossNum };
        wave.spawnChances = new int[] { 1 };
        wave.spawnCounts = new int[] { 1, 1 };
        wave.isBossWaveDD = true;
        return wave;
    }
    public WaveDef EnemyWave(WaveEditor wave)
    {
        WaveDef waveDef = new WaveDef();
        waveDef.SetSpawnControl(wave.distance, wave.spawnRate, .25f, 2);

        // A single stat is duplicated into the editor object itself, so the wave always ends up
        // with at least two spawn entries.
        if (wave.waveStats.Count == 1)
        {
            var stat = new WaveStatEditor();
            stat.enemyType = wave.waveStats[0].enemyType;
            stat.spawnChance = wave.waveStats[0].spawnChance;
            stat.spawnCount = wave.waveStats[0].spawnCount;
            stat.minLevel = wave.waveStats[0].minLevel;
            stat.maxLevel = wave.waveStats[0].maxLevel;
            wave.waveStats.Add(stat);
        }

        waveDef.spawnIDS = new int[wave.waveStats.Count];
        waveDef.spawnChances = new int[wave.waveStats.Count];
        waveDef.spawnCounts = new int[wave.waveStats.Count];

        waveDef.staticIDS = new int[wave.staticStats.Count];
        waveDef.staticChances = new int[wave.staticStats.Count];

        for (int i = 0; i < wave.waveStats.Count; i++)
        {
            waveDef.spawnIDS[i] = (int)wave.waveStats[i].enemyType;
            waveDef.spawnChances[i] = wave.waveStats[i].spawnChance;
            // A spawn count of 0 is treated as 1.
            waveDef.spawnCounts[i] = wave.waveStats[i].spawnCount == 0 ? 1 : wave.waveStats[i].spawnCount;
        }
        for (int i = 0; i < wave.staticStats.Count; i++)
        {
            waveDef.staticIDS[i] = (int)wave.staticStats[i].staticType;
            waveDef.staticChances[i] = wave.staticStats[i].spawnChance;
        }

        waveDef.isBossWave = false;
        waveDef.isEndWave = false;

        return waveDef;
    }
    public WaveDef MiscWave(WaveEditor wave)
    {

        switch (wave.waveStats[wave.waveStats.Count - 1].miscType)
        {
            case E.Misc.buffer:
                return BufferWave();
            case E.Misc.ItemPouch:
                return ItemPouch();
            case E.Misc.Levelend:
                return EndWave();
            case E.Misc.BronzeChest:
                return MediumChest();
            case E.Misc.SilverChest:
                // For these chest and bag types, the misc enum value itself is used as the static
                // id.
                return SpecialItem((int)wave.waveStats[wave.waveStats.Count - 1].miscType);
            case E.Misc.EpicChest:
                return SpecialItem((int)wave.waveStats[wave.waveStats.Count - 1].miscType);
            case E.Misc.GoldBag:
                return SpecialItem((int)wave.waveStats[wave.waveStats.Count - 1].miscType);
            case E.Misc.GoldChest:
                return SpecialItem((int)wave.waveStats[wave.waveStats.Count - 1].miscType);
            case E.Misc.GoldPouch:
                return SpecialItem((int)wave.waveStats[wave.waveStats.Count - 1].miscType);
            case E.Misc.XPBag:
                return SpecialItem((int)wave.waveStats[wave.waveStats.Count - 1].miscType);
            case E.Misc.XPPouch:
                return SpecialItem((int)wave.waveStats[wave.waveStats.Count - 1].miscType);
            case E.Misc.None:
                return EndWave();
            default:
                return EndWave();
        }
    }
    public WaveDef EndWave()
    {
        WaveDef waveDef = new WaveDef();
        waveDef.SetSpawnControl(20, 500, .25f, 2);
        waveDef.isEndWaveDD = true;
        return waveDef;
    }
    public WaveDef GetWaveDef()
    {
        return curLevSet.waveDefs[curLevSet.curLevelDefIndex][curLevSet.curWaveDefIndex];
    }

    public WaveDef GetLastWaveDef()
    {
        int index = curLevSet.waveDefs[curLevSet.curLevelDefIndex].Count - 1;
        return curLevSet.waveDefs[curLevSet.curLevelDefIndex][index];
    }

    //used for the boss icon in the show set screen
    public string GetCurrBossString(DailyDungeonEditorDef def, int curLevSetIndex, int curLevelIndex)
    {
        int lastWaveOfLevIndex = def.levelSets[curLevSetIndex].waveStats[curLevelIndex].Count - 1;
        WaveEditor waveEdit = def.levelSets[curLevSetIndex].waveStats[curLevelIndex][lastWaveOfLevIndex];
        WaveStatEditor weDef = waveEdit.waveStats[waveEdit.waveStats.Count - 1];
        if (weDef.type == E.WaveType.Boss)
        {
            switch (weDef.bossType)
            {
                case E.Boss.GoblinKing:
                    return "icon_bossOgre";
                case E.Boss.MoBat:
                    return "icon_bossBat";
                case E.Boss.OozeQueen:
                    return "icon_bossOoze";
                case E.Boss.SwampMonster:
                    return "icon_bossSwamp";
                case E.Boss.DemonKnight:
                    return "icon_bossKnight";
                case E.Boss.Lich:
                    return "icon_bossLich";
                default:
                    break;
            }

        }
        return string.Empty;
    }

    //used for the rules sections, and we then compile all rules into the 1 screen so you can see the full set you've set this dungeon to
    public int[] GetAllRules()
    {
        //make a new gameruleset of all rules in leveldef that are true, and return that
        //so the description screen can display them
        var newRules = new int[(int)ModeRules.END];
        for (int i = 0; i < levelSets.Length; i++)
        {
            var set = levelSets[i];
            var gameRules = set._GameModeDef.modeRules;
            for (int j = 0; j < gameRules.Length; j++)
            {
                var rule = gameRules[j];
                if (rule == 1)
                    newRules[j] = 1;
            }
        }
        return newRules;
    }
    public bool IsRuleInCurrentSet(int theRule)
    {
        bool isInSet = false;
        var gameRules = curLevSet._GameModeDef.modeRules;
        // The loop runs to ModeRules.END, so modeRules must be at least that long, as LoadAndInit
        // makes it.
        for (int i = 0; i < (int)ModeRules.END; i++)
        {
            var rule = gameRules[i];
            if (i == theRule && rule == 1)
            {
                isInSet = true;
                break;
            }
        }
        return isInSet;
    }
    public bool ThereAreNoRules()
    {
        bool theyAreNoRules = true;
        var gameRules = curLevSet._GameModeDef.modeRules;
        for (int i = 0; i < gameRules.Length; i++)
        {
            var rule = gameRules[i];
            if (rule == 1)
            {
                theyAreNoRules = false;
                break;
            }
        }
        return theyAreNoRules;
    }
    public void CheckDamageModifier()
    {
        // This indexes by the rule value, which relies on modeRules being sized to ModeRules.END.
        if (curLevSet._GameModeDef.modeRules[(int)ModeRules.EnvironDamageUp] == 1)
        {
            Game.StatusEffectM.AddPlayerEffect((int)ModeRules.EnvironDamageUp, true);
        }
    }
    public void RemoveDamageModifier()
    {
        List<StatusEffectDef> statusEffects = Game.PlayerM.curStatusEffects;
        for (int i = 0; i < statusEffects.Count; i++)
        {
            StatusEffectDef statusEffectDef = statusEffects[i];
            if (null == statusEffectDef)
                continue;

            if (statusEffectDef.attribs[0] == E.Attribs.EnvironmentDamage)
            {
                Game.StatusEffectM.RemovePlayerEffect(i, false, false);
            }
        }
    }
    public void CheckModButton()
    {

        if (ButtonDungeonMod.Instance)
        {
            if (ThereAreNoRules())
            {
                ButtonDungeonMod.Instance.Hide();
            }
            else
            {
                ButtonDungeonMod.Instance.SlideIn();
            }
        }
    }

    static int PlayerIndex
    {
        get
        {
            return Game.CurPlayerIndex;
        }
    }

    public void CheckPrizesAndSaveProgress()
    {
        DailyDungeonInfo dungeonInfo = Game.CurDungeonInfo;
        float currentProgress = GetProgress();
        bool shouldSaveProgress = false;

        //Check if prizes should be awarded
        if (dungeonInfo.AwardedPrizes < 3)
        {
            //Calculate current progress         
            float addProgress = 4; // the number of waves to spawn on the last level:
            // Four extra units are added so prizes trigger slightly ahead of the real distance.
            // For example, with target 100 and progress 0.31, this adds 4 / 100.5 ≈ 0.04, giving
            // 0.35, which is past the 0.333 milestone.
            currentProgress += addProgress / (targetDistance + 0.5f);

            // Reaching full progress sets AwardedPrizes straight to 3 and grants only the final
            // gear and chest, even if the 1/3 and 2/3 prizes were never given.
            if (currentProgress >= 1)
            {
                dungeonInfo.AwardedPrizes = 3;
                // A prize award always forces a save, so the step below is skipped when one was
                // granted.
                shouldSaveProgress = true;

                GearManager.UpgradeLegendaryGear(itemId);
                SpawnPrizeChest(itemId, true);
            }
            else if (dungeonInfo.AwardedPrizes == 0)
            {
                if (currentProgress >= 0.333f)
                {
                    dungeonInfo.AwardedPrizes = 1;
                    shouldSaveProgress = true;
                    int prizeId = UnityEngine.Random.Range(260, 281);
                    Game.AwardPrize(prizeId, false);
                    SpawnPrizeChest(prizeId, false);
                }
            }
            else
            {
                if (dungeonInfo.AwardedPrizes == 1 && currentProgress >= 0.666f)
                {
                    dungeonInfo.AwardedPrizes = 2;
                    shouldSaveProgress = true;
                    int prizeId = UnityEngine.Random.Range(260, 281);
                    Game.AwardPrize(prizeId, false);
                    SpawnPrizeChest(prizeId, false);
                }
            }
        }

        //Check if the player has reached save point every 1km
        if (!shouldSaveProgress)
        {
            var saveStep = 1000;//cache for comparison
            // The distance is rounded to the nearest whole unit, and a save happens only when that
            // rounded value is an exact multiple of 1000. 1999.6 rounds to 2000 and saves. Calls
            // at 1998 and then 2003 never land on 2000, so no save happens.
            int roundedCurrentDistance = (int)(currentAccumulatedDist + 0.5f);
            // A distance of 0 would pass the modulo test, so it is excluded here.
            if (roundedCurrentDistance > 0)
                shouldSaveProgress = (roundedCurrentDistance % saveStep == 0);  //should never mod the 0
        }

        //Save Progress
        if (shouldSaveProgress)
        {
            //Can't use regular battle save, because we also need to save
            //additional data in dungeonInfo
            SaveDataManager.SavePlayerData(false);
        }
    }

    private void SpawnPrizeChest(int prizeId, bool isFinalPrize)
    {
        //Spawn prize chest
        int staticId = isFinalPrize ? (int)E.Misc.EpicChest : (int)E.Misc.SilverChest;

        var pos = new Vector3(0, 15, 0);
        GameObject prizeChestGO = Game.LevelM.SpawnStatic(new int[] { staticId }, new int[] { 1 }, new Vector3());

        if (prizeChestGO)
        {
            var prizeChest = Utils.GetOrAddComponent<DungeonPrizeChest>(prizeChestGO);
            prizeChest.Init(prizeId, isFinalPrize);
            var battleObject = prizeChestGO.GetComponent<BattleObject>();
            if (battleObject)
            {
                battleObject.ignoreLootDrop = true;
            }
        }
    }

    public int GetRoundedTargetDistance()
    {
        // Rounding adds 0.5 before truncating, so 99.5 becomes 100.
        return (int)(targetDistance + 0.5f);
    }

    public int GetRoundedCurrentDistance()
    {
        return (int)(totalAccumulatedDist + 0.5f);
    }

    public void CheckTheyGotPrize()
    {
        DailyDungeonSettings settings = Game.DungeonSettings;
        PlayerDef playerDef = Game.PlayerM.CurPlayer;

        //If player doesn't have this item yet, then it's a prize for completion
        if (!playerDef.ownedGear[settings.ActiveItemId])
        {
            GearManager.UpgradeLegendaryGear(settings.ActiveItemId);
        }
    }
}
