/*
 * A lazily created singleton that keeps the player's bought gold, the gold thresholds for removing
 * banner and interstitial ads, and whether each removal is granted. setAdsControllerData loads
 * every field with no side effect. The int setters treat 1 as granted and queue a congratulation
 * popup only when a flag goes from false to true. The granted flags then decide banner visibility
 * in TableScene and whether an interstitial plays before a delayed scene change.
 */
using UnityEngine;

public class FENRARIXAdsController
{
    private static FENRARIXAdsController instance;

    private int m_totalUserBuyGold;
    private int m_goldRemoveBanner;
    private int m_goldRemoveInterstitial;
    private bool m_isUserRemoveBanner;
    private bool m_isUserRemoveInterstitial;

    public FENRARIXAdsController()
    {

    }

    public static FENRARIXAdsController GetInstance()
    {
        if(instance == null)
        {
            instance = new FENRARIXAdsController();
            instance.m_totalUserBuyGold = 0;
            instance.m_goldRemoveBanner = 0;
            instance.m_goldRemoveInterstitial = 0;
        }
        return instance;
    }

    /// <summary>
    /// Sets both granted flags directly, so no popup appears even if a flag becomes true here; only
    /// the isUserRemove setters raise popups.
    /// </summary>
    public void setAdsControllerData(int buyGold, int removeBanner, int removeInterstitial,bool isUserRemoveBanner,bool isUserRemoveInterstitial)
    {
        m_totalUserBuyGold = buyGold;
        m_goldRemoveBanner = removeBanner;
        m_goldRemoveInterstitial = removeInterstitial;
        m_isUserRemoveBanner = isUserRemoveBanner;
        m_isUserRemoveInterstitial = isUserRemoveInterstitial;
    }

    public int isUserRemoveBanner
    {
        set
        {
            // Only exactly 1 counts as granted; 0, 2 or any other value clears the flag.
            bool isRemoved = value == 1;
            // The popup is queued only on the false-to-true change, so setting 1 twice shows one
            // popup.
            if(!m_isUserRemoveBanner && isRemoved)
            {
                FENRARIXPopUpController.GetInstance().add(DummyRemoveAdsPopup.CreateRemoveBannerPopup().getFENRARIXPopUp());
            }
            m_isUserRemoveBanner = isRemoved;
        }
    }

    public int isUserRemoveInterstitial
    {
        set
        {
            bool isRemoved = value == 1;
            if(!m_isUserRemoveInterstitial && isRemoved)
            {
                FENRARIXPopUpController.GetInstance().add(DummyRemoveAdsPopup.CreateRemoveInterstitialPopup().getFENRARIXPopUp());
            }
            m_isUserRemoveInterstitial = isRemoved;
        }
    }

    public int goldReachRemoveBanner
    {
        get
        {
            return m_goldRemoveBanner;
        }
    }

    public int goldReachRemoveInterstitial
    {
        get
        {
            return m_goldRemoveInterstitial;
        }
    }

    public int totalUserBuyGold
    {
        set
        {
            m_totalUserBuyGold = value;
        }
        get
        {
            return m_totalUserBuyGold;
        }
    }

    public bool checkUserCanRemoveBanner()
    {
        return m_isUserRemoveBanner;
    }

    public bool checkUserCanRemoveInterstitial()
    {
        return m_isUserRemoveInterstitial;
    }

    public void showOrHideBanner(bool isShow,GameObject backgroundAds = null)
    {
        if (FENRARIXSceneController.Instance.GameScene == "TableScene")
        {
            // Hide requests always reach the banner. Show requests reach it only while banner
            // removal is not granted, so once removal is granted, showOrHideBanner(true) leaves
            // Visible as it was.
            if (!checkUserCanRemoveBanner() || !isShow)
            {
                BannerController.GetInstance().Visible = isShow;
            }

            // The background is only ever deactivated here, once removal is granted; this method
            // never reactivates it.
            if (backgroundAds != null && checkUserCanRemoveBanner())
            {
                backgroundAds.SetActive(!checkUserCanRemoveBanner());
            }
        }
    }

    public void showInterstitialAndChangeGameScene(string sceneName)
    {
        // With interstitial removal granted the scene changes with zero delay; otherwise the
        // interstitial is shown and the change waits 3 seconds. Either way the coroutine runs on
        // the scene controller instance.
        float delayTime = 0.0f;
        if(!checkUserCanRemoveInterstitial())
        {
            InterstitialController.GetInstance().Show();
            delayTime = 3.0f;
        }
        FENRARIXSceneController.Instance.StartCoroutine(FENRARIXSceneController.Instance.ChangeGameSceneWithDelay(sceneName, delayTime));
    }
}
