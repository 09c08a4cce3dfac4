/*
 * Holds the ad and analytics configuration as an asset and creates one child object per enabled
 * provider at startup. SDKManager's Start reads its inspector flags and adds each provider
 * component on a new child, which then initialises itself. GadSDK, for one, reads its IDs back
 * through SdkData, so the asset must be loadable by then.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Listeners receive the ad type and state together; the subclass gives the two-argument event a
/// concrete type.
/// </summary>
public class GadEvent : UnityEvent<EGadType, EGadState>
{
}

[System.Serializable]
public class SDKData : ScriptableObject
{
    public string admobAndroidAppID;
    public string admobAndroidBannerID;
    public string admobAndroidInterstitialID;
    public string admobAndroidRewardVideoID;
    public string admobIOSAppID;
    public string admobIOSBannerID;
    public string admobIOSInterstitialID;
    public string admobIOSRewardVideoID;
    public int mtpGameId;
    public string mtpAppKey;
    public string umAndroidKey;
    public string umIOSKey;
    public string buglyAndroidId;
    public string buglyIOSId;
    public string mtaAndroidAppKey = "YOUR_MTA_ANDROID_APP_KEY";
    public string mtaIOSAppKey = "YOUR_MTA_IOS_APP_KEY";
    public string unityAdsAndroidGameId = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
    public string unityAdsIOSGameId = "YOUR_UNITY_ADS_IOS_GAME_ID";
    public string gadAPPID = "YOUR_GAD_APP_ID";
    public string gadBannerPosID = "YOUR_GAD_BANNER_POS_ID";
    public string gadInterteristalPosID = "YOUR_GAD_INTERSTITIAL_POS_ID";
    public string gadBannerPosIDV2 = string.Empty;
    public string gadInterteristalPosIDV2 = string.Empty;
    public string gadRewardVideoPosID = string.Empty;
    public string gadSplashPosID = string.Empty;
    public string gadNativeExpressPosId = string.Empty;
}

public class SDKManager : Singleton<SDKManager>
{
    public bool Admob;
    public bool AdmobTest;

    public bool Umeng = true;

    public bool UnityAds;//默认为关
    SDKData sdkData;
    public SDKData SdkData
    {
        get
        {
            if (null == sdkData)
            {
                // Loaded from a Resources asset named SDKData; if none exists, Resources.Load
                // returns null, the field stays null and the load repeats on every access.
                sdkData = Resources.Load<SDKData>("SDKData");
            }
            return sdkData;
        }
    }

    public bool Gad;
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        InitSdk();
    }

    void InitSdk()
    {
        if (Admob)
        {
            GameObject obj = new GameObject();
            obj.name = "AdmobSDK";
            AdmobSDK sdk = obj.AddComponent<AdmobSDK>();
            // Set right after AddComponent, which has already run the component's Awake but not
            // yet its Start.
            sdk.admobTest = AdmobTest;
            // Children of this object share its DontDestroyOnLoad, so the providers also persist
            // across scenes.
            SetParent(obj);
        }
        if (UnityAds)
        {
            GameObject obj = new GameObject();
            obj.name = "UnityAdsSDK";
            obj.AddComponent<UnityAdsSDK>();
            SetParent(obj);
        }

        if (Gad)
        {
            GameObject obj = new GameObject();
            obj.name = "GadSDK";
            obj.AddComponent<GadSDK>();
            SetParent(obj);
        }

        if (Umeng)
        {
            GameObject obj = new GameObject();
            obj.name = "UMengSDK";
            obj.AddComponent<UmengSDK>();
            SetParent(obj);
        }

    }

    void SetParent(GameObject obj)
    {
        obj.transform.SetParent(this.transform);
    }



}
