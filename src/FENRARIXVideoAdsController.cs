/*
 * Connects the game to a video-ads plug-in. When the user has video ads available, InitVideoAds
 * passes the user key and server id and hooks the plug-in's two events. CheckVideoAdsCondition
 * asks for the display condition, and the answer returns through RetrieveVideoCondition, which
 * opens either a remaining-videos popup or a no-ads popup. A finished video is reported back to
 * GameState.
 */
using System.Collections;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

using fenrarix.dummy;

public class FENRARIXVideoAdsController {
    public static int SERVER_ID = 1;

    /// <summary>
    /// InitVideoAds is where this class hooks the condition event, so it should run before
    /// CheckVideoAdsCondition.
    /// </summary>
    public static void InitVideoAds(DummyUser user)
    {
        if (user.isVideoAdsAvailable)
        {
            string userStringId = GameState.GetInstance().getUserStringKey();
            
            pritaza.IVideoAdsController.Instance.SetGameUserAndServerId(userStringId, SERVER_ID);          
            // The plug-in answers through its events; hooked once, whatever the logins.
            pritaza.IVideoAdsController.Instance.VideoDisplayConditionRetrieved -= RetrieveVideoCondition;
            pritaza.IVideoAdsController.Instance.VideoDisplayConditionRetrieved += RetrieveVideoCondition;
            pritaza.IVideoAdsController.Instance.VideoAdsFinished -= VideoAdsFinished;
            pritaza.IVideoAdsController.Instance.VideoAdsFinished += VideoAdsFinished;
        }
    }

    static void VideoAdsFinished()
    {
        GameState.GetInstance().requestPlayVideoAdsFinish();
    }

    public static void CheckVideoAdsCondition()
    {
        pritaza.IVideoAdsController.Instance.RetrieveVideoDisplayCondition();
    }

    public static void RetrieveVideoCondition(int current, int max)
    {
        Debug.Log("RetrieveVideoConditionFinished current : " + current + " max : " + max);
        
        // With current 2 and max 5, the popup offers 3 more videos; current equal to or above max
        // opens the no-ads popup.
        if (current < max)
        {
            int videoRemain = max - current;

            DummyVideoAdsPopup videoAdsPopup = new DummyVideoAdsPopup(videoRemain);
            FENRARIXPopUpController.GetInstance().add(videoAdsPopup.getFENRARIXPopUp());            
        }
        else 
        {
            DummyNoVideoAds videoAdsPopup = new DummyNoVideoAds();
            FENRARIXPopUpController.GetInstance().add(videoAdsPopup.getFENRARIXPopUp());            
        }
      
    }    
}
