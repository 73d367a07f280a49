/*
 * Static entry points for one ad network's splash, banner, interstitial and reward ads, as called
 * by AdManager. Here the load and hide methods have empty bodies and each Show method returns
 * false. As a result, AdManager falls back to Unity Ads for interstitial and reward ads.
 */
using UnityEngine;

public class ByteDanceManager
{
    private static bool CN;

    public static void Init(string appId)
    {
        // CN is true only for Simplified Chinese, not for the generic Chinese or Traditional
        // Chinese settings.
        CN = Application.systemLanguage == SystemLanguage.ChineseSimplified;
    }

    public static void LoadSplash(string codeId)
    {
    }

    public static void LoadBanner(string codeId,int width,int height, int horizontal,int vertical)
    {
    }

    public static void LoadInterVideo(string codeId, int orientation)
    {
    }

    public static void LoadRewardVideo(string codeId, int orientation)
    {
    }
    

    public static bool ShowBanner(string codeId)
    {
        return false;
    }

    public static void HideBanner(string codeId)
    {
    }

    public static bool ShowReward(string codeId)
    {
        return false;

    }

    public static bool ShowInter(string codeId)
    {
        return false;
    }

    public static void HideSplash(string codeId)
    {
    }
}
