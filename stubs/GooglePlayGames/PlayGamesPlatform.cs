// Stands in for the Google Play Games plug-in (GooglePlayGames.PlayGamesPlatform), as far as the
// game calls it. No Google service is reached and nobody is ever signed in: there is no user
// image, and the leaderboard is not shown (it prints that).
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform s_instance;

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new PlayGamesPlatform();
                return s_instance;
            }
        }

        public static PlayGamesPlatform Activate()
        {
            Debug.Log("[PlayGames] activated; not signed in");
            return Instance;
        }

        /// <summary>The signed-in user's picture; null, since nobody signs in.</summary>
        public string GetUserImageUrl()
        {
            return null;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("[PlayGames] leaderboard " + leaderboardId + " not shown: not signed in");
        }
    }
}
