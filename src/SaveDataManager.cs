/*
 * Persists two objects: a settings object, and an array of player slots wrapped in GameSaveData.
 * Each is written both as raw bytes in a file in a per-platform directory and as a Base64 string
 * in PlayerPrefs, and player data can also be pushed to a cloud store. Init must run first: it
 * builds the header bytes, seeds settings if none exist, loads players (file first, then
 * PlayerPrefs, then fresh slots), loads settings, initialises each player, stamps a shared guid,
 * and writes the players back. SetKey routes a keyed value into Settings or the current player and
 * then saves both. Public saves and loads go through the _Legacy BinaryFormatter functions, while
 * the V2 functions wrap TinySerializer output in a length-prefixed header and check it on read.
 * The remaining classes are serializable server-settings containers with constructor defaults and
 * index-based lookups for the active promo, sale and platform.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using System.Text;

#region Save System
//.dqd = Depths Quest Data
//.dqs = Depths Quest Settings

public static class SaveDataManager
{

	/// <summary>
	/// Members are turned into PlayerPrefs key names with ToString(): playerDef and
	/// settingsDefinition name the Base64 blobs, while the rest pick a branch in SetKey. Renaming
	/// playerDef or settingsDefinition changes the key, so strings stored under the old name would
	/// no longer be found.
	/// </summary>
	public enum DataKey{musicVolume,sfxVolume,timesPlayed,ratingCountdown,hasRated,hasLiked,goldCollected,goldCollectedTotal,playerDef,settingsDefinition,
		purchaseRemovedAds,purchaseDoubleXP,purchaseEpicCoinDoubler}

    #region Members

	/// <summary>
	/// Init encodes this as ASCII into HeaderBytes. The V2 format writes the byte count and then
	/// these bytes ahead of the game data, and it rejects input whose prefix differs.
	/// </summary>
	private const string kHeaderString = "TTSDQH";
    /// <summary>
    /// Init sets this first to a new SettingsDef when PlayerPrefs lacks the settings key, and then
    /// to whatever LoadSettings returns. SaveSettings serializes whatever this field holds when it
    /// is called.
    /// </summary>
    public static SettingsDef Settings;
	/// <summary>
	/// Replaced by Init and by LoadDataFromCloud. Every player save serializes its Players array,
	/// so it must be set before any save.
	/// </summary>
	public static GameSaveData SaveData;
    /// <summary>
    /// Stays null until Init runs, so the V2 serializers can only work after Init.
    /// </summary>
    private static byte[] HeaderBytes;

    #endregion    

	/// <summary>
	/// Must run before any other member touches Settings, SaveData or HeaderBytes. ClearAllKeys
	/// calls it again to rebuild everything after wiping the stored data.
	/// </summary>
	public static void Init()
	{
        HeaderBytes = Encoding.ASCII.GetBytes(kHeaderString);

        // On a first launch, default settings are written to both PlayerPrefs and the settings
        // file before LoadSettings runs, so that read finds the defaults instead of going through
        // its error paths.
        if (!PlayerPrefs.HasKey(DataKey.settingsDefinition.ToString()))
		{
			Settings = new SettingsDef();
			SaveSettings();
		}

        // Called without alternate data, the loader falls back from file to PlayerPrefs to three
        // new slots, so it returns a non-null GameSaveData here. The asserts below check this.
        SaveData = LoadPlayerData();
        AssertDataIsNotNull();

        Settings = LoadSettings();
        Assert.IsNotNull(Settings);

        // InitAll runs on every slot, freshly created ones included, and it runs before the guid
        // is assigned below.
        for (int i = 0; i < SaveData.Players.Length; ++i)
        {
            PlayerDef player = SaveData.Players[i];
            player.InitAll();
        }
	
		// A guid is generated only when the loaded settings lack one, and it is copied into every
		// slot so all players share the settings' identifier. On later launches the stored guid is
		// kept and the slots are left as loaded.
		if (string.IsNullOrEmpty(Settings.guid))
		{
			string newGuid = System.Guid.NewGuid().ToString();
			Settings.guid = newGuid;

			for (int i = 0; i < SaveData.Players.Length; ++i)
				SaveData.Players[i].guid = newGuid;
		}

        // Writes the initialised, guid-stamped players back to the file and PlayerPrefs without a
        // cloud push, so both local copies agree after startup.
        SavePlayerData(SaveToCloud: false);
    }

    /// <summary>
    /// Checks the container, its array and each slot in turn, so a null slot is reported at its own
    /// index.
    /// </summary>
    private static void AssertDataIsNotNull()
    {
        Assert.IsNotNull(SaveData);
        Assert.IsNotNull(SaveData.Players);
        for (int i = 0; i < SaveData.Players.Length; ++i)
        {
            Assert.IsNotNull(SaveData.Players[i]);
        }
    }

	/// <summary>
	/// Value is unboxed with a direct cast, so its runtime type must match the key: float for the
	/// two volumes, int for ratingCountdown, goldCollected and goldCollectedTotal, and bool for the
	/// flags. Any other type throws InvalidCastException before anything is saved. timesPlayed
	/// ignores Value and adds one. Keys without a case, such as playerDef, change nothing but still
	/// trigger both saves at the end.
	/// </summary>
	public static void SetKey(DataKey Key, object Value)
	{
		switch(Key)
		{
			case DataKey.musicVolume:
                // The volume goes to the sound manager as well as into Settings, so the change is
                // heard at once and is also persisted by SaveSettings below.
                Game.SoundM.MusicVolume =  (float)Value;
                Settings.musicVolume = (float)Value;
				break;
			case DataKey.sfxVolume:
                Game.SoundM.SFXVolume =  (float)Value;
				Settings.sfxVolume = (float)Value;
				break;
			case DataKey.timesPlayed:
				Settings.timesPlayed++;
				break;
			case DataKey.ratingCountdown:
				// Adds rather than assigns, so callers pass a change. A stored 3 with a Value of
				// -1 gives 2.
				Settings.ratingCountdown += (int)Value;
				break;
			case DataKey.hasRated:
				Settings.hasRated = (bool)Value;
				break;
			case DataKey.hasLiked:
				Settings.hasLiked = (bool)Value;
				break;
			case DataKey.goldCollected:
				// Gold goes through the player manager, not Settings, so of the two saves below
				// only SavePlayerData captures this change.
				Game.PlayerM.IncreaseCurrency(E.Currency.Gold, (int)Value);
				break;
			case DataKey.goldCollectedTotal:
                // Casts the enum member to int to index the current player's statsOverall, then
                // adds Value to that running total.
                Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.TotalGold] += (int)Value;
				break;
            case DataKey.purchaseRemovedAds:
                Settings.purchaseRemovedAds = (bool)Value;
                break;
            case DataKey.purchaseDoubleXP:
                Settings.purchaseDoubleXP = (bool)Value;
                break;
            case DataKey.purchaseEpicCoinDoubler:
                Settings.purchaseEpicCoinDoubler = (bool)Value;
                break;
		}

		// Both saves run for every key, players first and then settings, even when only one of the
		// two objects changed.
		SavePlayerData();
		SaveSettings();
	}

    /// <summary>
    /// Returns the BinaryFormatter image of SaveData.Players. SavePlayerData_Legacy writes these
    /// same bytes to disk and Base64-encodes them for PlayerPrefs.
    /// </summary>
    public static byte[] SaveToBytes()
	{
        return SaveToBytes_Legacy();
	}
    #region Other Funcs

	/// <summary>
	/// Does nothing unless GameDetails.isDebug is set. Otherwise it deletes the player file and
	/// every PlayerPrefs entry, then reruns Init. Finding no settings key, Init writes default
	/// settings; finding neither a player file nor a PlayerPrefs copy, it builds three empty slots.
	/// </summary>
	public static void ClearAllKeys()
	{
        if (GameDetails.isDebug)
        {
            string FilePath = GetPlayerSavePath();
            if (File.Exists(FilePath))
                File.Delete(FilePath);

            PlayerPrefs.DeleteAll();
            SaveDataManager.Init();
        }
	}

	/// <summary>
	/// The fresh slot is saved before InitAll runs on it, so the stored copy holds the object as
	/// constructed, and only the in-memory slot is initialised afterwards. An Index outside Players
	/// throws IndexOutOfRangeException.
	/// </summary>
	public static void ErasePlayerData(int Index)
	{
		SaveData.Players[Index] = new PlayerDef();
		SavePlayerData();
		SaveData.Players[Index].InitAll();
	}

    #endregion
    #region Settings
    /// <summary>
    /// Serializes the current Settings once and stores the same bytes twice: as Base64 text under
    /// the settingsDefinition key and as raw bytes in the settings file. LoadSettings tries the
    /// file first and the PlayerPrefs copy second.
    /// </summary>
    public static void SaveSettings()
    {
        byte[] bytes;
        string encodedBytes;
        using (MemoryStream stream = new MemoryStream())
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(stream, Settings);

            bytes = stream.ToArray();

            encodedBytes = Convert.ToBase64String(bytes);
        }

        // The PlayerPrefs copy is updated before the file is opened, so if opening the file
        // throws, PlayerPrefs already holds the new settings when the exception reaches the
        // caller.
        PlayerPrefs.SetString(DataKey.settingsDefinition.ToString(), encodedBytes);

        // Set to disk
        string path = GetSettingsSavePath();
        using (FileStream file = File.Open(path, FileMode.OpenOrCreate))
        {
            file.Write(bytes, 0, bytes.Length);
        }
    }

    /// <summary>
    /// Never returns null: it tries the file, then PlayerPrefs, then a new SettingsDef. A missing
    /// file or an exception while reading it sets DidError. A file that deserializes to some other
    /// type gives null through `as` without setting DidError, so PlayerPrefs is skipped and
    /// defaults are returned. Exceptions from decoding the PlayerPrefs copy are not caught here and
    /// reach the caller.
    /// </summary>
    public static SettingsDef LoadSettings()
    {
        SettingsDef LoadedContent = null;
        bool DidError = false;

        // try the file system
        string path = GetSettingsSavePath();

        try
        {
            if (!File.Exists(path))
            {
                DidError = true;
                Debug.Log("[SaveDataManager] File doesn't exist: " + path + ". Loading from PlayerPrefs instead");
            }
            else
            {
                using (FileStream file = File.OpenRead(path))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    LoadedContent = bf.Deserialize(file) as SettingsDef;
                }
            }
        }
        catch (Exception LoadException)
        {
            DidError = true;
            Debug.LogError("[SaveDataManager] Error loading settings from disk at path: " + path + ". Message: " + LoadException.Message);
        }

        // If for any reason the read from file failed, try PlayerPrefs.
        if (DidError)
        {
            string encodedBytes = PlayerPrefs.GetString(DataKey.settingsDefinition.ToString());
            if (!string.IsNullOrEmpty(encodedBytes))
            {
                byte[] loadedBytes = Convert.FromBase64String(encodedBytes);

                using (MemoryStream stream = new MemoryStream(loadedBytes))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    LoadedContent = bf.Deserialize(stream) as SettingsDef;
                }
            }
        }

        if (LoadedContent == null)
        {
            Debug.Log("[SaveDataManager] No settings loaded. Creating new settings");
            LoadedContent = new SettingsDef();
        }

        return LoadedContent;
    }
    #endregion

    /// <summary>
    /// iOS and Android use Application.persistentDataPath; every other platform, the editor
    /// included, uses Application.dataPath. Both save files live in the returned directory.
    /// </summary>
    private static string GetSaveDirPath()
    {
        string DirPath;
        switch (Application.platform)
        {
            // mobile platforms do not allow writing to the game directory, so use the persistent path
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                DirPath = Application.persistentDataPath;
                break;

            default:
                DirPath = Application.dataPath;
                break;
        }

        return DirPath;
    }

    /// <summary>
    /// The player file is dqd.dat in the save directory. SavePlayerData_Legacy and
    /// SavePlayerData_V2 write it, and ClearAllKeys deletes it.
    /// </summary>
    public static string GetPlayerSavePath()
    {
        string Path = GetSaveDirPath();
        Path = System.IO.Path.Combine(Path, "dqd.dat");
        return Path;
    }

    /// <summary>
    /// The settings file is dqs.dat in the same directory as the player file. ClearAllKeys does not
    /// delete it.
    /// </summary>
    public static string GetSettingsSavePath()
    {
        string path = GetSaveDirPath();
        path = System.IO.Path.Combine(path, "dqs.dat");
        return path;
    }
	
	/// <summary>
	/// The assert states the valid range 0 to Players.Length - 1. The array is then indexed
	/// directly, so an index outside that range throws either way.
	/// </summary>
	public static PlayerDef GetPlayerData(int Index)
	{
		Assert.IsTrue(Index >= 0 && Index < SaveData.Players.Length);
		return SaveData.Players[Index];
	}

    /// <summary>
    /// True only on iOS and Android, which are the two platforms SavePlayerData_Legacy has a cloud
    /// branch for.
    /// </summary>
    public static bool IsCloudSupported()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
    }

	/// <summary>
	/// Pushes to the cloud only where IsCloudSupported allows it. On other platforms this is a
	/// plain local save.
	/// </summary>
	public static void SavePlayerDataToCloud()
	{
        SavePlayerData(SaveToCloud: IsCloudSupported());
	}

	/// <summary>
	/// Every public player save goes through the _Legacy path. The default argument means no cloud
	/// push.
	/// </summary>
	public static void SavePlayerData(bool SaveToCloud = false)
	{
        SavePlayerData_Legacy(SaveToCloud);
    }
	
    /// <summary>
    /// Replaces SaveData only when parsing returns data, and then writes it to both local stores. A
    /// null or empty string does not count as alternate data, so the loader rereads the local file
    /// or PlayerPrefs copy and SaveData is replaced with that.
    /// </summary>
    public static void LoadDataFromCloud(string CloudDataString)
    {
        GameSaveData NewData = LoadPlayerData(CloudDataString);
        if (NewData != null)
        {
            SaveData = NewData;
            SavePlayerData();
        }
    }

    /// <summary>
    /// Wraps the loaded array in a new GameSaveData. It returns null only when AlternateData was
    /// non-empty and could not be read.
    /// </summary>
    public static GameSaveData LoadPlayerData(string AlternateData = null)
	{
        PlayerDef[] LoadedPlayers = LoadPlayerData_Legacy(AlternateData);
        return LoadedPlayers == null ? null : new GameSaveData() { Players = LoadedPlayers };
    }

    #region Legacy Functions Part 0 (save & load from file system)
    /// <summary>
    /// Serializes the bare PlayerDef[] rather than the GameSaveData wrapper, matching the type
    /// LoadPlayerData_Legacy casts back to. SaveData must already be set, so Init has to have run.
    /// </summary>
    private static byte[] SaveToBytes_Legacy()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(stream, SaveData.Players);
            return stream.ToArray();
        }
    }
	/// <summary>
	/// A non-empty AlternateData never falls back to local storage: if it fails to parse, the
	/// method returns null so a caller's data is left untouched. The local path always yields an
	/// array. A missing file or a read exception leads to PlayerPrefs. A file whose content is not
	/// a PlayerDef[] gives null through `as` without trying PlayerPrefs, and ends in three new
	/// slots.
	/// </summary>
	private static PlayerDef[] LoadPlayerData_Legacy(string AlternateData = null)
	{
		// If we don't have an alternate data, load from the file system, otherwise deserialize the string
		PlayerDef[] LoadedContent = null;
        if (!string.IsNullOrEmpty(AlternateData))
        {
			LoadedContent = DeserializeDataString_Legacy(AlternateData);
		}
		else
		{
			bool DidError = false;
			string path = GetPlayerSavePath();


			try
			{
				if (!File.Exists(path))
				{
					DidError = true;
					Debug.Log("[SaveDataManager] File doesn't exist: " + path + ". Loading from PlayerPrefs instead");
				}
				else
				{
					using (FileStream file = File.OpenRead(path))
					{
						BinaryFormatter bf = new BinaryFormatter();
						LoadedContent = bf.Deserialize(file) as PlayerDef[];
					}
				}
			}
			catch (Exception LoadException)
			{
				DidError = true;
				Debug.LogError("[SaveDataManager] Error loading player from disk at path: " + path + ". Message: " + LoadException.Message);
			}
			
			// If for any reason the read from file failed, try PlayerPrefs.
			if (DidError)
			{
				string encodedBytes = PlayerPrefs.GetString(DataKey.playerDef.ToString());
				if (!string.IsNullOrEmpty(encodedBytes))
				{
					LoadedContent = DeserializeDataString_Legacy(encodedBytes);
				}
			}


		}

        if (LoadedContent == null)
        {
            if (!string.IsNullOrEmpty(AlternateData))
            {
                Debug.LogError("[SaveDataManager] Couldn't grab player data from alternate data");
                return null;
            }
            // Creates three empty entries, which the loop below fills with new PlayerDef objects.
            LoadedContent = new PlayerDef[3];
            Debug.LogError("[SaveDataManager] Couldn't grab player data from Prefs nor Disk");
        }

		// Fills any null entry among slots 0 to 2, so callers can index those slots without null
		// checks.
		for (int i = 0; i < 3; ++i)
		{
            if (LoadedContent[i] == null)
            {
                LoadedContent[i] = new PlayerDef();
                Debug.LogError("[SaveDataManager] A player instance was null. Creating new slot at: " + i);
            }
		}

		return LoadedContent;
	}

    /// <summary>
    /// Decodes Base64, then runs BinaryFormatter on the result. Any exception, malformed Base64
    /// included, is logged and yields null, and a payload of another type also yields null through
    /// `as`.
    /// </summary>
    private static PlayerDef[] DeserializeDataString_Legacy(string DataString)
    {
        PlayerDef[] LoadedContent;
        try
        {
            byte[] loadedBytes = Convert.FromBase64String(DataString);

            using (MemoryStream stream = new MemoryStream(loadedBytes))
            {
                BinaryFormatter bf = new BinaryFormatter();
                LoadedContent = bf.Deserialize(stream) as PlayerDef[];
            }
        }
        catch (Exception LoadException)
        {
            Debug.LogError("[SaveDataManager] Failed to deserialize player data string. Message: " + LoadException.Message);
            LoadedContent = null;
        }

        return LoadedContent;
    }

	/// <summary>
	/// Steps in order: serialize, store the Base64 copy in PlayerPrefs, write raw bytes to the
	/// file, optionally push to the cloud, then refresh bonus status. An exception from the file
	/// step stops the cloud push and the bonus refresh, but PlayerPrefs is already updated.
	/// </summary>
	private static void SavePlayerData_Legacy(bool SaveToCloud = false)
	{
		byte[] bytes = SaveToBytes();

		string encodedBytes = Convert.ToBase64String(bytes);

		PlayerPrefs.SetString(DataKey.playerDef.ToString(), encodedBytes);

		// Set to disk
		string path = GetPlayerSavePath();
		using (FileStream file = File.Open(path, FileMode.OpenOrCreate))
		{
			file.Write(bytes, 0, bytes.Length);
		}
		
		// Set to cloud
		if (SaveToCloud)
		{
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    // The iOS branch stores the Base64 string itself under "PlayerData", while the
                    // Android branch passes only that key name to TinyGPS.SaveToCloud.
                    ISN_Singleton<iCloudManager>.Instance.setString("PlayerData", encodedBytes);
                    break;

                case RuntimePlatform.Android:
                    TinyGPS.SaveToCloud("PlayerData");
                    break;
            }
		}

		// Bonus status is recached after every player save, including the startup save in Init and
		// the saves made by SetKey.
		Game.BonusM.CacheBonusStatus();
	}
    #endregion

    #region Serializer V2

    /// <summary>
    /// Layout: the header length, the header bytes, then TinySerializer's output for the whole
    /// SaveData object rather than just its Players array. DeserializeFromStream_V2 reads the
    /// length as a 4-byte Int32, so with the six-character header the data starts after 10 bytes.
    /// </summary>
    private static byte[] SaveToBytes_V2()
    {
        byte[] Result;
        using (MemoryStream stream = new MemoryStream())
        {
            using (TinySerializer.NewWriteStream(stream))
            {
                TinySerializer.Writer.Write(HeaderBytes.Length);
                TinySerializer.Writer.Write(HeaderBytes);
                TinySerializer.Serialize(SaveData);
            }
            Result = stream.ToArray();
        }

        return Result;
    }
    
    /// <summary>
    /// Same steps and order as SavePlayerData_Legacy, but with the header-prefixed V2 bytes. The
    /// file, PlayerPrefs and the iOS cloud value therefore all hold that format.
    /// </summary>
    private static void SavePlayerData_V2(bool saveToCloud = false)
    {
        byte[] data = SaveToBytes_V2();

        string encodedBytes = Convert.ToBase64String(data);

        PlayerPrefs.SetString(DataKey.playerDef.ToString(), encodedBytes);

        // Set to disk
        string path = GetPlayerSavePath();
        using (FileStream file = File.Open(path, FileMode.OpenOrCreate))
        {
            file.Write(data, 0, data.Length);
        }

        // Save to cloud
        if (saveToCloud)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    ISN_Singleton<iCloudManager>.Instance.setString("PlayerData", encodedBytes);
                    break;

                case RuntimePlatform.Android:
                    TinyGPS.SaveToCloud("PlayerData");
                    break;
            }
        }

        Game.BonusM.CacheBonusStatus();
    }

    /// <summary>
    /// IsValidHeader is only assigned once a header is actually read, so the caller's starting
    /// value survives when nothing is read. A file with a bad header sets no DidError, so
    /// PlayerPrefs is not tried. With an invalid header the method returns LoadedContent unchanged,
    /// which is null when deserialization was never reached.
    /// </summary>
    private static GameSaveData LoadPlayerData_V2(ref bool IsValidHeader, string AlternateData = null)
    {
        GameSaveData LoadedContent = null;
        string ErrorMessage = null;

        // If we don't have an alternate data, load from the file system, otherwise deserialize the string
        if (!String.IsNullOrEmpty(AlternateData))
        {
            try
            {
                LoadedContent = DeserializeDataString_V2(AlternateData, ref IsValidHeader, ref ErrorMessage);
            }
            catch (Exception LoadException)
            {
                Debug.LogError("[SaveDataManager] Failed to load data from alternate string. Exception Message: " + LoadException.Message + " Serializer Error Message: " + ErrorMessage);
            }
        }
        else
        {
            bool DidError = false;
            string path = GetPlayerSavePath();


            try
            {
                if (!File.Exists(path))
                {
                    DidError = true;
                    Debug.Log("[SaveDataManager] File doesn't exist: " + path + ". Loading from PlayerPrefs instead");
                }
                else
                {
                    using (FileStream file = File.OpenRead(path))
                    {
                        LoadedContent = DeserializeFromStream_V2(file, ref IsValidHeader, ref ErrorMessage);
                    }
                }
            }
            catch (Exception LoadException)
            {
                DidError = true;
                Debug.LogError("[SaveDataManager] Error loading load from disk at path: " + path + ". Message: " + LoadException.Message);
            }

            // If for any reason the read from file failed, try PlayerPrefs.
            if (DidError)
            {
                string encodedBytes = PlayerPrefs.GetString(DataKey.playerDef.ToString());
                if (!String.IsNullOrEmpty(encodedBytes))
                {
                    LoadedContent = DeserializeDataString_V2(encodedBytes, ref IsValidHeader, ref ErrorMessage);
                }
            }


        }

        // With an invalid header, no defaults are created and no slots are filled; the caller gets
        // whatever was loaded, normally null.
        if (!IsValidHeader)
        {
            Debug.LogError("[SaveDataManager] Invalid header while trying to load data with new serializer. " + ErrorMessage);
        }
        else
        {
            // if we have an invalid data block, we must have a missing header explicitly
            // all other null data blocks have valid headers
            if (LoadedContent == null || !String.IsNullOrEmpty(ErrorMessage))
            {
                // A valid header combined with a serializer error discards any partial object
                // Deserialize left and starts from a new GameSaveData.
                LoadedContent = new GameSaveData();
                Debug.Log("[SaveDataManager] Couldn't grab player data from Prefs nor Disk: " + ErrorMessage);
            }
            
            // Fills null entries among slots 0 to 2, so a result with a valid header has three
            // usable players.
            for (int i = 0; i < 3; ++i)
            {
                if (LoadedContent.Players[i] == null)
                {
                    LoadedContent.Players[i] = new PlayerDef();
                    Debug.Log("[SaveDataManager] A player instance was null. Creating new slot at: " + i);
                }
            }
        }

        return LoadedContent;
    }
    
    /// <summary>
    /// Base64 errors are not caught here. On the alternate-data path the caller's try catches them,
    /// but on the PlayerPrefs path they reach the caller of LoadPlayerData_V2.
    /// </summary>
    private static GameSaveData DeserializeDataString_V2(string DataString, ref bool IsValidHeader, ref string ErrorMessage)
    {
        GameSaveData LoadedContent = null;
        var loadedBytes = Convert.FromBase64String(DataString);
        
        using (MemoryStream stream = new MemoryStream(loadedBytes))
        {
            using (TinySerializer.NewReadStream(stream))
            {
                LoadedContent = DeserializeFromStream_V2(stream, ref IsValidHeader, ref ErrorMessage);
            }
        }
        
        return LoadedContent;
    }

    /// <summary>
    /// The BinaryReader closes Input when its using block ends, so the stream cannot be reused
    /// afterwards. The data block size is derived from the stream's total Length, so Input must be
    /// positioned at its start. Any first Int32 other than HeaderBytes.Length fails at once without
    /// reading further.
    /// </summary>
    private static GameSaveData DeserializeFromStream_V2(Stream Input, ref bool IsValidHeader, ref string ErrorMessage)
    {
        GameSaveData Result = null;

        using (BinaryReader Reader = new BinaryReader(Input))
        {
            // check the header
            Int32 HeaderLen = Reader.ReadInt32();
            if (HeaderLen != HeaderBytes.Length)
            {
                IsValidHeader = false;
                ErrorMessage = String.Format("Header length mismatch. Exepected `{0}` got `{1}`", HeaderBytes.Length, HeaderLen);
            }
            else
            {
                var HeaderData = Reader.ReadBytes(HeaderLen);
                // Compares the bytes read against HeaderBytes. A stream that ends early returns
                // fewer bytes than requested, which the comparison treats as a mismatch.
                IsValidHeader = Utils.AreEqual(HeaderData, HeaderBytes);
                if (!IsValidHeader)
                {
                    ErrorMessage = "Header bytes mismatch";
                }
            }

            if (IsValidHeader)
            {
                // A 110-byte stream with the 6-byte header gives HeaderTotalLen 4 + 6 = 10 and
                // GameDataLen 100, which is everything after the header.
                int HeaderTotalLen = sizeof(Int32) + HeaderBytes.Length;
                int TotalLen = (int)Reader.BaseStream.Length;
                int GameDataLen = TotalLen - HeaderTotalLen;
                
                var GameData = Reader.ReadBytes(GameDataLen);
                using (MemoryStream GameDataStream = new MemoryStream(GameData))
                {
                    using (TinySerializer.NewReadStream(GameDataStream))
                    {
                        // Result is passed by ref for TinySerializer to fill. A failed result only
                        // records its message, and LoadPlayerData_V2 then replaces the object with
                        // a new GameSaveData.
                        TS_Result Res = TinySerializer.Deserialize(ref Result);
                        if (!Res.IsSuccessful)
                        {
                            ErrorMessage = Res.Message;
                        }
                    }
                }
            }
        }

        return Result;
    }

    #endregion
}
#endregion

// the structure that gets populated when the game launches
[System.Serializable]
public class GameServerSettings
{
    /// <summary>
    /// Defaults used before any server data arrives: no active promo or sale (index -1), misc and
    /// shop values from GameDetails, no sales or promos, and two platforms with android at index 0
    /// and iphoneplayer at index 1. CurrentPlatformIndex is left at 0, so CurrentPlatform resolves
    /// to the android entry until the index is set.
    /// </summary>
    public GameServerSettings()
    {
        ActivePromoIndex = -1;
        ActiveSaleIndex = -1;

        Misc = new GameMisc();
        Misc.AdGoldWatch = GameDetails.watchAdForGold;
        Misc.AdRate = GameDetails.adPlayerLevelThreshold;

        Platforms = new GamePlatform[2];

        Platforms[0] = new GamePlatform()
        {
            Name = "android",
        };

        Platforms[1] = new GamePlatform()
        {
            Name = "iphoneplayer",
        };

        Shop = new GameShop();
        Shop.Tab0 = GameDetails.shopTab0IDs;
        Shop.Tab1 = GameDetails.shopTab1IDs;
        Shop.Tab2 = GameDetails.shopTab2IDs;

        Sales = new GameSale[0];
        Promos = new GamePromo[0];

        Dungeon = new DailyDungeonSettings();
    }

    // The UTC timestamp of the last XML update
    [Hide]
    [SerializeField]
    public string TimeStamp;    
    
    // whether the settings were downloaded successfully
    [NonSerialized]
    [Hide]
    public bool IsDownloadSuccess;

    // whether a valid time has been established
    [NonSerialized]
    [Hide]
    public bool EstablishedValidTime;

    [NonSerialized]
    [Hide]
    public DateTime CurrentTimeUTC;

    [SerializeField]
    public string CommitMessage;
    
    // contains misc server controlled tweaks
    [SerializeField]
    public GameMisc Misc;

    [SerializeField]
    public GameShop Shop;

    // contains all possible sales
    [SerializeField]
    public GameSale[] Sales;

    // contains all possible promotions
    [SerializeField]
    public GamePromo[] Promos;

    // Platform Overrides
    [SerializeField]
    public GamePlatform[] Platforms;

    // the Daily Dungeon Settings
    [SerializeField]
    public DailyDungeonSettings Dungeon;

    // The index if the platform that this instance represents
    [NonSerialized]
    [Hide]
    public int CurrentPlatformIndex;

    // the active promo. An inactive dummy promo if none is active
    private static GamePromo DummyPromo = new GamePromo() { Active = false };
    /// <summary>
    /// An index of -1 returns the static inactive DummyPromo, so callers can read Active without a
    /// null check. Any other index reads Promos directly and must be within range. The dummy is
    /// shared by every instance.
    /// </summary>
    public GamePromo CurrentPromo
    {
        get
        {
            return ActivePromoIndex == -1 ? DummyPromo : Promos[ActivePromoIndex];
        }
    }

    // the index of the active promo
    [NonSerialized]
    [Hide]
    public int ActivePromoIndex;

    private static GameSale DummySale = new GameSale() { Active = false };
    /// <summary>
    /// Same rule as CurrentPromo: -1 returns the shared inactive DummySale, and any other index
    /// must be valid for Sales.
    /// </summary>
    public GameSale CurrentSale
    {
        get
        {
            return ActiveSaleIndex == -1 ? DummySale : Sales[ActiveSaleIndex];
        }
    }

    // the index of the active sale
    [NonSerialized]
    [Hide]
    public int ActiveSaleIndex;

    /// <summary>
    /// Indexes Platforms with no range check; the Notification and Ads properties both go through
    /// this lookup.
    /// </summary>
    public GamePlatform CurrentPlatform
    {
        get
        {
            return Platforms[CurrentPlatformIndex];
        }
    }

    public GameNotification Notification
    {
        get
        {
            return CurrentPlatform.Notification;
        }
    }

    public GameAds Ads
    {
        get
        {
            return CurrentPlatform.Ads;
        }
    }
}

[System.Serializable]
public class GamePlatform
{
    /// <summary>
    /// The ad lists are built as new List copies of AdsManager.FallbackAdNetworks, so later changes
    /// to one platform's lists leave the fallback and the other platforms alone. Notification
    /// starts with Id -1 and MinVersion "1.0.0".
    /// </summary>
    public GamePlatform()
    {
        Name = String.Empty;
        LatestVersion = "1.0.0";
        Ads = new GameAds();
        Ads.Inter = new List<E.AdNetworks>(AdsManager.FallbackAdNetworks);
        Ads.Video = new List<E.AdNetworks>(AdsManager.FallbackAdNetworks);
        Notification = new GameNotification();
        Notification.Id = -1;
        Notification.MinVersion = "1.0.0";
    }

    // name of the platform e.g. 'android' or 'iphoneplayer'
    [Note("Name of the platform in lowercase e.g. 'android' or 'iphoneplayer'")]
    [SerializeField]
    public string Name;

    // latest version of the game live
    [SerializeField]
    [Note("The latest version of the game that's currently live on this platform")]
    public string LatestVersion;

    [SerializeField]
    public GameNotification Notification;

    [SerializeField]
    public GameAds Ads;
}

[System.Serializable]
public class GameNotification
{
    public GameNotification()
    {

    }

    // numeric id of the notif
    [SerializeField]
    public int Id;

    // min version to receive this notification
    [SerializeField]
    public string MinVersion;

    // message being sent to the user
    [SerializeField]
    public string Message;

    // title being sent to the user
    [SerializeField]
    public string Title;

    // Notification Date
    [SerializeField]
    public string Date;
}

// class for containing miscellaneous game data
[System.Serializable]
public class GameMisc
{
    /// <summary>
    /// Fields start at their defaults. GameServerSettings assigns AdGoldWatch and AdRate from
    /// GameDetails, while ReportMetrics stays false unless server data sets it.
    /// </summary>
    public GameMisc()
    {

    }

    // whether this user is able to watch ads for gold
    [SerializeField]
    public bool AdGoldWatch;

    // the minimum level that the user needs to be before ads are shown in this gameMode
    [SerializeField]
    public int AdRate;

    // whether usage metrics should be tracked
    [SerializeField]
    public bool ReportMetrics;
}

// class for containing game sale data
[System.Serializable]
public class GameSale
{
    /// <summary>
    /// Active defaults to false and ItemIds to null. The shared DummySale in GameServerSettings
    /// relies on this, setting only Active.
    /// </summary>
    public GameSale()
    {

    }

    // whether this sale is currently in effect
    [SerializeField]
    public bool Active;

    // the amount in percent off for this sale
    [SerializeField]
    public float Amount;

    // the list of items involved in this sale
    [SerializeField]
    public int[] ItemIds;

    // the start time in UTC in which the sale will begin
    [SerializeField]
    public string StartTime;

    // the end time in UTC in which the sale will end
    [SerializeField]
    public string EndTime;

    // the time remaining until the sale ends
    [NonSerialized]
    [Hide]
    public TimeSpan TimeRemaining;
}

// class for containing a list of Ad Networks
[System.Serializable]
public class GameAds
{
    /// <summary>
    /// Both lists stay null until something assigns them, which the GamePlatform constructor does.
    /// </summary>
    public GameAds()
    {

    }

    // the list of interstitial ad networks in order
    [SerializeField]
    public List<E.AdNetworks> Inter;

    // the list of video ad networks in order
    [SerializeField]
    public List<E.AdNetworks> Video;
}

// class for containing the current shop
[System.Serializable]
public class GameShop
{
    /// <summary>
    /// The tab arrays stay null until the GameServerSettings constructor or later data assigns
    /// them.
    /// </summary>
    public GameShop()
    {
        // nothing yet
    }

    [SerializeField]
    public int[] Tab0;
    [SerializeField]
    public int[] Tab1;
    [SerializeField]
    public int[] Tab2;
}

[System.Serializable]
public class GamePromo
{
    /// <summary>
    /// Every field keeps its default except LootTableId, whose -1 initializer runs for each
    /// instance, the static DummyPromo included.
    /// </summary>
    public GamePromo()
    {

    }

    // name of the promo
    [SerializeField]
    public string Name;

    // description of the promotion ~72 chars
    [SerializeField]
    public string Desc;

    // icon id from the 'arts' section of the xml
    [SerializeField]
    public string Icon;

    // Active promotion
    [SerializeField]
    public bool Active;

    // id of stat that is being rewarded
    [SerializeField]
    public int Attribute;

    // id of gamemode affected by this
    [SerializeField]
    public int GameType;

    // value of the reward
    [SerializeField]
    public float Value;

    // whether the reward of this promotion rewards gold at the end of the game scaled to distance
    [SerializeField]
    public bool IsTotalDistanceGoldReward;

    // whether the reward of this promotion rewards end-of-run epic coins that were not earned
    [SerializeField]
    public bool IsBonusEpicReward;

    // the beginning of the promotion
    [SerializeField]
    public string StartTime;

    // the end of the promotion
    [SerializeField]
    public string EndTime;

    // the time remaining until the end of this promotion
    [NonSerialized]
    [Hide]
    public TimeSpan TimeRemaining;

    // the loot table that affects the reward of this promotion
    [SerializeField]
    public int LootTableId = -1;
}

// class for serializing the daily dungeon settings
[System.Serializable]
public class DailyDungeonSettings
{
    // distances required to beat to qualify for a reward on this day
    [SerializeField]
    public float[] Distances;

    // dungeons to be played on each day
    [SerializeField]
    public int[] Dungeons;

    // items granted for meeting the daily dungeon requirements
    [SerializeField]
    public int[] Items;

    // the begin time in UTC for the daily dungeon
    [SerializeField]
    public string StartTime;

    // the end time in UTC for the daily dungeon
    [SerializeField]
    public string EndTime;

    // whether the daily dungeon is active currently
    [NonSerialized]
    [Hide]
    public bool Active;

    // whether the settings are valid
    [NonSerialized]
    [Hide]
    public bool Valid;

    // the day of the week index that corresponds to the active settings
    [NonSerialized]
    [Hide]
    public int ActiveDayIndex;

    // the distance required for the daily dungeon
    [NonSerialized]
    [Hide]
    public float ActiveDistance;

    // the item to grant for finishing the daily dungeon
    [NonSerialized]
    [Hide]
    public int ActiveItemId;

    // the dungeon that is the daily dungeon
    [NonSerialized]
    [Hide]
    public int ActiveDungeonId;

    // the time remaining until the dungeon ends
    [NonSerialized]
    [Hide]
    public TimeSpan TimeRemaining;
}
