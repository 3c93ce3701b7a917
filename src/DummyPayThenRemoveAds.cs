/*
 * Shows, each frame, how far the player has got toward removing ads by buying gold. The data comes
 * from the FENRARIXAdsController singleton. For banner and interstitial removal it shows either a
 * success icon or the gold prompt, and it picks one gold bar sprite. Awake fills the two threshold
 * labels once. Update rebuilds the sprite index from zero each frame, and the two check methods
 * add to it before it is applied.
 */
using UnityEngine;

public class DummyPayThenRemoveAds : MonoBehaviour
{
    [SerializeField]
    private GameObject m_iconBannerRemoveSuccessGameObject;
    [SerializeField]
    private GameObject m_goldBannerRemoveGameObject;
    [SerializeField]
    private GameObject m_iconInterstitialRemoveSuccessGameObject;
    [SerializeField]
    private GameObject m_goldInterstitialRemoveGameObject;
    [SerializeField]
    private GameObject m_userGoldCollectedGameObject;
    [SerializeField]
    private tk2dTextMesh m_goldBannerRemoveTxt;
    [SerializeField]
    private tk2dTextMesh m_goldInterstitialRemoveTxt;
    [SerializeField]
    private tk2dTextMesh m_userGoldCollectedTxt;

    [SerializeField]
    private SpriteRenderer m_goldBarCollected;
    [SerializeField]
    private Sprite[] m_allGoldBar;
    private int m_goldBarSelectedIndex;

    public void Awake()
    {
        // Thresholds are read only here, so if setAdsControllerData changes them after Awake,
        // these labels keep the old numbers.
        m_goldBannerRemoveTxt.text = FENRARIXAdsController.GetInstance().goldReachRemoveBanner.ToString();
        m_goldInterstitialRemoveTxt.text = FENRARIXAdsController.GetInstance().goldReachRemoveInterstitial.ToString();
    }

    public void Update()
    {
        // The index is summed fresh each frame. The banner part adds 3 if removed, otherwise 2 if
        // any gold was bought. The interstitial part adds 2 if removed, otherwise 1 if bought gold
        // exceeds the banner threshold. The highest sum is 5, so m_allGoldBar needs at least six
        // sprites. Example: 50 gold bought, banner threshold 30, nothing removed gives 2 + 1 = 3.
        m_goldBarSelectedIndex = 0;
        checkRemoveBannerSuccess();
        checkRemoveInterstitial();
        m_goldBarCollected.sprite = m_allGoldBar[m_goldBarSelectedIndex];
    }

    private void checkRemoveBannerSuccess()
    {
        if(FENRARIXAdsController.GetInstance().checkUserCanRemoveBanner())
        {
            m_goldBarSelectedIndex += 3; 
            m_iconBannerRemoveSuccessGameObject.SetActive(true);
            m_goldBannerRemoveGameObject.SetActive(false);
        }
        else
        {
            if (FENRARIXAdsController.GetInstance().totalUserBuyGold > 0)
                m_goldBarSelectedIndex += 2;
            
            m_iconBannerRemoveSuccessGameObject.SetActive(false);
            m_goldBannerRemoveGameObject.SetActive(true);
        }
    }

    private void checkRemoveInterstitial()
    {
        if(FENRARIXAdsController.GetInstance().checkUserCanRemoveInterstitial())
        {
            m_goldBarSelectedIndex += 2;
            m_userGoldCollectedGameObject.SetActive(false);
            m_iconInterstitialRemoveSuccessGameObject.SetActive(true);
            m_goldInterstitialRemoveGameObject.SetActive(false);
        }
        else
        {
            // This step compares bought gold with the banner threshold, not the interstitial
            // threshold.
            if (FENRARIXAdsController.GetInstance().totalUserBuyGold > FENRARIXAdsController.GetInstance().goldReachRemoveBanner)
                m_goldBarSelectedIndex += 1;

            m_iconInterstitialRemoveSuccessGameObject.SetActive(false);
            m_userGoldCollectedGameObject.SetActive(true);
            m_goldInterstitialRemoveGameObject.SetActive(true);

            // The bought-gold count is refreshed only while interstitial removal is not granted;
            // once it is granted, the count object is hidden instead.
            m_userGoldCollectedTxt.text = FENRARIXAdsController.GetInstance().totalUserBuyGold.ToString(); //show gold buy
        }
    }
}
