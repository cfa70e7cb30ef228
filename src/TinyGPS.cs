/*
 * Saves and loads a single named game file through Google Play Games saved games on Android.
 * SaveToCloud and LoadFromCloud differ only in the mode they store in the shared State field
 * before calling OpenSavedGame. The open callback reads that mode to decide whether to commit new
 * bytes from SaveDataManager or to read the stored bytes back. Results leave through the static
 * actions: loaded data arrives as a Base64 string, while load failures and exceptions raised
 * during the open go to the fail actions. Initialize must run first so that the active social
 * platform is the Play Games one.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public static class TinyGPS
{
    private enum SaveLoadState
    {
        Saving,
        Loading
    }

    private static SaveLoadState State;
    /// <summary>
    /// This is null when Initialize has not activated Play Games, because the as cast fails. The
    /// exception that follows in OpenSavedGame is caught and reported through OnSaveFileOpenFail.
    /// </summary>
    private static GooglePlayGames.PlayGamesPlatform GooglePlatform
    {
        get
        {
            return UnityEngine.Social.Active as PlayGamesPlatform;
        }
    }

    /// <summary>
    /// Empty delegates let these actions be invoked with no subscribers and no null check.
    /// </summary>
    public static Action<string> OnLoadDataSuccess = delegate { };
    public static Action<SavedGameRequestStatus> OnLoadDataFail = delegate { };
    public static Action OnSaveFileOpenFail = delegate { };

    public static void Initialize()
    {
        Assert.IsTrue(Application.platform == RuntimePlatform.Android);

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
    }

    public static void SaveToCloud(string FileName)
    {
        if (UnityServices.IsAuthenticated())
        {
            Debug.Log("[GOOGLE] Saving to cloud");
            State = SaveLoadState.Saving;
            OpenSavedGame(FileName);
        }
        else
        {
            Debug.Log("[GOOGLE] Can't save to cloud. Player is not authenticated.");
        }
    }

    public static void LoadFromCloud(string FileName)
    {
        if (UnityServices.IsAuthenticated())
        {
            Debug.Log("[GOOGLE] Loading from cloud");
            State = SaveLoadState.Loading;
            OpenSavedGame(FileName);
        }
        else
        {
            Debug.Log("[GOOGLE] Can't load from cloud. Player is not authenticated.");
        }
    }

    private static void OpenSavedGame(string FileName)
    {
        try
        {
            ISavedGameClient SavedGame = GooglePlatform.SavedGame;
            // The mode is captured when the request is made and written back in the callback. An
            // open started as a save is therefore still handled as a save, even if a later call
            // changed State before this one returned.
            SaveLoadState RequestState = State;
            // Only network data is read, and when copies conflict the one with the longest
            // playtime is kept.
            SavedGame.OpenWithAutomaticConflictResolution(FileName, DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseLongestPlaytime, (OpenStatus, OpenedGame) =>
            {
                State = RequestState;
                OnSavedGameOpened(OpenStatus, OpenedGame);
            });
        }
        catch (System.Exception e)
        {
            OnSaveFileOpenFail();
            Debug.LogError("[GOOGLE] Error opening file: '" + FileName + "'. Message: " + e.Message + ". Callstack: " + e.StackTrace);
        }
    }

    private static void OnSavedGameOpened(SavedGameRequestStatus Status, ISavedGameMetadata savedGame)
    {
        if (Status != SavedGameRequestStatus.Success)
        {
            Debug.LogError("[GOOGLE] Error opening game file. Status: " + Status);
            // A failed open is reported to listeners only for loads; a failed save open is just
            // logged.
            if (State == SaveLoadState.Loading)
            {
                OnLoadDataFail(Status);
            }
            return;
        }

        switch (State)
        {
            case SaveLoadState.Saving:
                Debug.Log("[GOOGLE] Saving to " + savedGame);
                byte[] DataBytes = SaveDataManager.SaveToBytes();
                // The playtime stored in the metadata is the time since Game.LoginTime, which is
                // the figure the longest-playtime rule compares when copies conflict.
                TimeSpan TotalPlaytime = System.DateTime.Now.Subtract(Game.LoginTime);
                SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
                builder = builder.WithUpdatedPlayedTime(TotalPlaytime).WithUpdatedDescription("Saved Game at " + System.DateTime.Now);
                SavedGameMetadataUpdate updatedMetadata = builder.Build();
                GooglePlatform.SavedGame.CommitUpdate(savedGame, updatedMetadata, DataBytes, OnSavedGameWritten);
                break;

            case SaveLoadState.Loading:
                Debug.Log("[GOOGLE] Reading binary data from save file...");
                GooglePlatform.SavedGame.ReadBinaryData(savedGame, OnSavedGameLoaded);
                break;
        }
    }

    private static void OnSavedGameWritten(SavedGameRequestStatus Status, ISavedGameMetadata savedGame)
    {
        if (Status == SavedGameRequestStatus.Success)
        {
            Debug.Log("[GOOGLE] Success writing save file");
        }
        else
        {

            Debug.Log("[GOOGLE] Failed writing save file");
        }

    }

    private static void OnSavedGameLoaded(SavedGameRequestStatus Status, byte[] DataBytes)
    {
        if (Status == SavedGameRequestStatus.Success)
        {
            Debug.Log("[GOOGLE] Success loading game from cloud");
            // The bytes are Base64 encoded so that listeners receive them as a string.
            string base64Data = System.Convert.ToBase64String(DataBytes);
            OnLoadDataSuccess(base64Data);
        }
        else
        {
            Debug.LogError("[GOOGLE] Error reading game. Status: " + Status);
            OnLoadDataFail(Status);
        }
    }
}
