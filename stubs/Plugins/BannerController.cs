// Stands in for the ads plug-in's banner (BannerController): prints whether the banner would be
// shown or hidden. No ad network is reached.
using UnityEngine;

public class BannerController
{
    private static BannerController s_instance;

    public static BannerController GetInstance()
    {
        if (s_instance == null)
            s_instance = new BannerController();
        return s_instance;
    }

    public bool Visible
    {
        set { Debug.Log(value ? "[Ads] banner shown" : "[Ads] banner hidden"); }
    }
}
