// Stand-in for the Unity engine's social API (UnityEngine.Social, UnityEngine.SocialPlatforms and
// UnityEngine.SocialPlatforms.GameCenter): sign-in, achievements and leaderboards. Nobody is ever signed
// in: Authenticate, ReportScore and ReportProgress call back false, no achievement loads, and the
// leaderboard UI shows nothing. Social.Active is the platform that calls go to (a plug-in may set it).
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void LoadAchievements(Action<IAchievement[]> callback);

        void ReportScore(long score, string board, Action<bool> callback);

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void ShowLeaderboardUI();
    }

    // Stands in for the engine's default (local) social platform, used when no other is active (and the
    // base of the Play Games one); it never signs in: there is no account to sign in with.
    public class NoAccountPlatform : ISocialPlatform
    {
        class NoAccountUser : ILocalUser
        {
            public bool authenticated
            {
                get { return false; }
            }

            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("[Social] No account to sign in with");
                if (callback != null)
                {
                    callback(false);
                }
            }
        }

        readonly ILocalUser user = new NoAccountUser();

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

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public static class GameCenterPlatform
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value)
        {
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        static ISocialPlatform active = new NoAccountPlatform();

        public static ISocialPlatform Active
        {
            get { return active; }
            set { active = value; }
        }

        public static ILocalUser localUser
        {
            get { return active.localUser; }
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            active.LoadAchievements(callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            active.ReportProgress(achievementID, progress, callback);
        }

        public static void ShowLeaderboardUI()
        {
            active.ShowLeaderboardUI();
        }
    }
}
