// Stand-in for the ad mediation manager: prints the banners and interstitials that it would show,
// and hands a rewarded video's reward back to the dress shop as a finished ad would.
using UnityEngine;

public class ISMediationManager : MonoBehaviour
{
    public void ShowBanner()
    {
        print("Banner shown");
    }

    public void HideBanner()
    {
        print("Banner hidden");
    }

    public void ShowInterstitial()
    {
        print("Interstitial shown");
    }

    public bool isRewardedVideoAvailable()
    {
        return true;
    }

    public void ShowRewardedVideo()
    {
        print("Rewarded video shown");
        FindObjectOfType<levelhandlerScript>().LockedImageRemoveAfterReward();
    }
}
