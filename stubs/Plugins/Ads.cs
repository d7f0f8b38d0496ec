// Ad service stand-in for the ad layer's scripts: a rewarded video is always ready and counts as
// watched; the interstitial is only printed.
using UnityEngine;

/// <summary>The script on the "Ads" prefab that HomeScript makes and keeps.</summary>
public class Ads_Script : MonoBehaviour
{
    public static Ads_Script current;

    void Awake()
    {
        current = this;
    }

    public bool canShowRewardedVideoAd()
    {
        return true;
    }

    public bool ShowRewardedVideoAd()
    {
        Debug.Log("Ads: rewarded video shown");
        GoogleMobileAdsDemoScript.Finish(true);
        return true;
    }

    public void ShowFullScreenAd()
    {
        Debug.Log("Ads: interstitial shown");
    }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public delegate void VideoWatched(bool watched);
    public static event VideoWatched VideoDone;

    internal static void Finish(bool watched)
    {
        if (VideoDone != null)
            VideoDone(watched);
    }
}
