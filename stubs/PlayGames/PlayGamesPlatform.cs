// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi): PlayGamesPlatform
// and its client configuration. Activate makes it Social.Active. Nobody ever signs in to it: like
// NoAccountPlatform (ServicesSocial.cs), which stands in for the engine's default (local) social platform
// and never signs in, Authenticate, ReportScore and ReportProgress call back false and no achievement
// loads; its saved-game client is not available (see SavedGame.cs).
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
    // Signs nobody in and reports nothing, like the stand-in for the engine's default (local) social
    // platform that it extends.
    public class PlayGamesPlatform : NoAccountPlatform
    {
        static PlayGamesPlatform instance;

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
    }
}
