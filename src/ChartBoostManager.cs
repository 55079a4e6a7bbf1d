/*
 * Static helpers wrap a single Google Mobile Ads interstitial. requestAdmob creates and loads one,
 * and showAdmob shows it only once it reports loaded. addCount keeps a running count in
 * PlayerPrefs across sessions to decide when an interstitial should appear. After showing, a fresh
 * one is requested so the next is ready. requestAdmob must run before showAdmob, because the
 * interstitial field starts unassigned.
 */
using UnityEngine;

public class ChartBoostManager
{

    static GoogleMobileAds.Api.InterstitialAd interstitial;
    private static bool isFirstTime = false;
    private static int count;
    private static bool justOpened = true;
    public static void cacheNewInter()
    {
        requestAdmob();
    }
    public static void showAdmob(string arg1)
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }

    }
    public static void requestAdmob()
    {
        string adID = "unexpected_platform";
        interstitial = new GoogleMobileAds.Api.InterstitialAd(adID);
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        interstitial.LoadAd(request);

    }

    public static void showInter()
    {
        showAdmob("show");
    }

    /// <summary>
    /// The stored count is read only on the first call of a run, then incremented and saved on each
    /// call. Counts 1-2 never show an ad, 3-4 show one half the time, and 5 or more always do. The
    /// count resets only when an ad is actually shown, so it keeps rising while ads are disabled.
    /// </summary>
    public static void addCount()
    {
        if(justOpened)
        {
            justOpened = false;
            count = PlayerPrefs.GetInt("adCount");
        }
        count++;
        PlayerPrefs.SetInt("adCount", count);
        bool inter = false;
        if (count > 2)
        {
            if (count > 4)
            {
                inter = true;
            }
            else
            {
                float num = Random.Range(0f, 1f);
                if (num > .5f)
                {
                    inter = true;
                }
            }
        }

        if (inter && !Globals.adsDisabled)
        {
            count = 0;
            PlayerPrefs.SetInt("adCount", count);
            ChartBoostManager.showInter();
            ChartBoostManager.cacheNewInter();
        }

    }

}
