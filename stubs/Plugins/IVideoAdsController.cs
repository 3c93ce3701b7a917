// Stands in for the in-house video-ads plug-in (pritaza.IVideoAdsController): the rewarded video
// the lobby offers. No ad network is reached. An ad is never ready unless a test's own call turns
// on adReadyForTest. The plug-in answers the game through events, since the stand-ins can't name
// the game's code: the game side hooks VideoDisplayConditionRetrieved (views used, views allowed)
// and VideoAdsFinished (a video played to its end).
using System;
using UnityEngine;

namespace pritaza
{
    public class IVideoAdsController
    {
        /// <summary>A test's switch: while true an ad is ready; false, the default, none ever is.</summary>
        public static bool adReadyForTest = false;

        /// <summary>A test's setting: how many videos a user may watch (none by default).</summary>
        public static int maxViewsForTest = 0;

        private static IVideoAdsController s_instance;

        private int m_viewsUsed;

        public static IVideoAdsController Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new IVideoAdsController();
                return s_instance;
            }
        }

        /// <summary>Raised by RetrieveVideoDisplayCondition with (views used, views allowed).</summary>
        public event Action<int, int> VideoDisplayConditionRetrieved;

        /// <summary>Raised when a video shown by ShowVideoAds has played to its end.</summary>
        public event Action VideoAdsFinished;

        public void SetGameUserAndServerId(string userId, int serverId)
        {
            Debug.Log("[VideoAds] user " + userId + ", server id " + serverId);
        }

        public bool IsReady()
        {
            return adReadyForTest;
        }

        /// <summary>
        /// Answers with the videos this run has shown and maxViewsForTest, through
        /// VideoDisplayConditionRetrieved; with nothing hooked there, the answer goes nowhere.
        /// </summary>
        public void RetrieveVideoDisplayCondition()
        {
            Debug.Log("[VideoAds] display condition: " + m_viewsUsed + " of " + maxViewsForTest);
            Action<int, int> retrieved = VideoDisplayConditionRetrieved;
            if (retrieved != null)
                retrieved(m_viewsUsed, maxViewsForTest);
        }

        /// <summary>
        /// With an ad ready, prints that the video played, counts it and raises VideoAdsFinished;
        /// with none ready, prints that and does nothing.
        /// </summary>
        public void ShowVideoAds()
        {
            if (!IsReady())
            {
                Debug.Log("[VideoAds] no video ready");
                return;
            }
            m_viewsUsed++;
            Debug.Log("[VideoAds] video played to its end");
            Action finished = VideoAdsFinished;
            if (finished != null)
                finished();
        }
    }
}
