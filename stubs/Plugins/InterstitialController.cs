// Stands in for the ads plug-in's full-screen ad (InterstitialController): prints that an
// interstitial would be shown. No ad network is reached.
using UnityEngine;

public class InterstitialController
{
    private static InterstitialController s_instance;

    public static InterstitialController GetInstance()
    {
        if (s_instance == null)
            s_instance = new InterstitialController();
        return s_instance;
    }

    public void Show()
    {
        Debug.Log("[Ads] interstitial shown");
    }
}
