/*
 * Shows AdMob interstitials: Start initializes the SDK with the test app ID when admobTest is set,
 * otherwise with SDKManager's ID. Each LoadInterstitial replaces the previous ad, and
 * ShowInterstitial does nothing until that ad has loaded.
 */
using UnityEngine;
using GoogleMobileAds.Api;
/// <summary>
/// Admob广告，admobTest时用Admob的测试ID
/// </summary>
public class AdmobSDK : Singleton<AdmobSDK>
{
    public bool admobTest;
    private const string TestAppID = "ca-app-pub-3940256099942544~3347511713";
    private const string TestInterstitialID = "ca-app-pub-3940256099942544/1033173712";
    private InterstitialAd interstitial;

    void Start()
    {
        MobileAds.Initialize(admobTest ? TestAppID : Singleton<SDKManager>.Instance.SdkData.admobAndroidAppID);
    }

    public void LoadInterstitial()
    {
        interstitial = new InterstitialAd(admobTest ? TestInterstitialID : Singleton<SDKManager>.Instance.SdkData.admobAndroidInterstitialID);
        interstitial.LoadAd();
    }

    public void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
