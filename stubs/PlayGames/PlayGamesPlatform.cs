// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi): PlayGamesPlatform
// and its client configuration. Activate makes it Social.Active. Nobody ever signs in to it: Authenticate,
// ReportScore and ReportProgress call back false and no achievement loads; its saved-game client is not
// available (see SavedGame.cs).
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames.BasicApi
{
    // Saved games are not available whatever the configuration asks for.
    public class PlayGamesClientConfiguration
    {
        PlayGamesClientConfiguration()
        {
        }

        public class Builder
        {
            public Builder EnableSavedGames()
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class PlayGamesUser : ILocalUser
        {
            public bool authenticated
            {
                get { return false; }
            }

            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("[Play Games] Sign-in not available");
                if (callback != null)
                {
                    callback(false);
                }
            }
        }

        static PlayGamesPlatform instance;

        readonly ILocalUser user = new PlayGamesUser();
        readonly ISavedGameClient savedGameClient = new UnavailableSavedGameClient();

        PlayGamesPlatform()
        {
        }

        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
            instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            if (instance == null)
            {
                instance = new PlayGamesPlatform();
            }
            Social.Active = instance;
            return instance;
        }

        public ISavedGameClient SavedGame
        {
            get { return savedGameClient; }
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            if (callback != null)
            {
                callback(new IAchievement[0]);
            }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (callback != null)
            {
                callback(false);
            }
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (callback != null)
            {
                callback(false);
            }
        }

        public void ShowLeaderboardUI()
        {
        }
    }
}
