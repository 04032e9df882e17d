// Stand-in for Prime31's Play Game Services plug-in (PlayGameServices, GPGManager): a sign-in
// service where authenticate signs the player in, an achievement is newly unlocked only once, scores
// need a signed-in player, and the leaderboard and achievement screens are recorded as shown. Not the
// plug-in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public static class PlayGameServices
    {
        private static GPGManager service
        {
            get { return AbstractManager.instance<GPGManager>(); }
        }

        // Toasts are drawn by the device; there is nothing to draw here.
        public static void setWelcomeBackToastSettings(GPGToastPlacement placement, int offset)
        {
        }

        public static void setAchievementToastSettings(GPGToastPlacement placement, int offset)
        {
        }

        /// <summary>
        /// Sign-in succeeds at once with the local account name and no dialog, whereas the plug-in
        /// runs the Google sign-in flow and reports through a native callback.
        /// </summary>
        public static void authenticate()
        {
            service.m_signedIn = true;
            service.authenticationSucceeded(Environment.UserName);
        }

        public static bool isSignedIn()
        {
            return service.m_signedIn;
        }

        public static void showLeaderboard(string leaderboardId)
        {
            if (service.m_signedIn)
                service.shown.Add("leaderboard " + leaderboardId);
        }

        public static void showAchievements()
        {
            if (service.m_signedIn)
                service.shown.Add("achievements");
        }

        public static void submitScore(string leaderboardId, long score)
        {
            GPGManager s = service;
            if (!s.m_signedIn || string.IsNullOrEmpty(leaderboardId))
            {
                s.submitScoreFailed(leaderboardId, s.m_signedIn ? "Unknown leaderboard" : "Not signed in");
                return;
            }
            Dictionary<string, object> report = new Dictionary<string, object>();
            report["leaderboardId"] = leaderboardId;
            report["score"] = score;
            s.submitScoreSucceeded(leaderboardId, report);
        }

        /// <summary>
        /// fullyUnlockIncrementalAchievements is ignored, and an id is checked only for being
        /// non-empty, not against any game configuration.
        /// </summary>
        public static void unlockAchievement(string achId, bool fullyUnlockIncrementalAchievements)
        {
            GPGManager s = service;
            if (!s.m_signedIn || string.IsNullOrEmpty(achId))
                s.unlockAchievementFailed(achId, s.m_signedIn ? "Unknown achievement" : "Not signed in");
            else
                s.unlockAchievementSucceeded(achId, s.m_unlocked.Add(achId));
        }
    }

    public class GPGManager : AbstractManager
    {
        public static event Action<string> authenticationSucceededEvent;
        public static event Action<string> authenticationFailedEvent;
        public static event Action licenseCheckFailedEvent;
        public static event Action<string, string> unlockAchievementFailedEvent;
        public static event Action<string, bool> unlockAchievementSucceededEvent;
        public static event Action<string, string> submitScoreFailedEvent;
        public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;

        // The service's side for this player.
        internal bool m_signedIn;
        internal readonly HashSet<string> m_unlocked = new HashSet<string>();
        public readonly List<string> shown = new List<string>();

        public void authenticationSucceeded(string playerId)
        {
            if (authenticationSucceededEvent != null)
                authenticationSucceededEvent(playerId);
        }

        public void authenticationFailed(string error)
        {
            m_signedIn = false;
            if (authenticationFailedEvent != null)
                authenticationFailedEvent(error);
        }

        internal void unlockAchievementFailed(string achievementId, string error)
        {
            if (unlockAchievementFailedEvent != null)
                unlockAchievementFailedEvent(achievementId, error);
        }

        internal void unlockAchievementSucceeded(string achievementId, bool newlyUnlocked)
        {
            if (unlockAchievementSucceededEvent != null)
                unlockAchievementSucceededEvent(achievementId, newlyUnlocked);
        }

        internal void submitScoreFailed(string leaderboardId, string error)
        {
            if (submitScoreFailedEvent != null)
                submitScoreFailedEvent(leaderboardId, error);
        }

        internal void submitScoreSucceeded(string leaderboardId, Dictionary<string, object> scoreReport)
        {
            if (submitScoreSucceededEvent != null)
                submitScoreSucceededEvent(leaderboardId, scoreReport);
        }
    }
}
