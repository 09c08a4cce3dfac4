/*
 * Bridges the game to a native Android ad class through static Java calls and turns the string
 * messages that come back into typed events. On Start the component binds the Java class, copies
 * every placement ID from SDKManager's SDKData asset into its static fields, and passes them all
 * to the native InitGDT in one call. Load and show methods then forward to native static methods
 * by name. GDT2Unity receives "type#state" strings, maps them to EGadType and EGadState, raises
 * gadEvent and invokes any pending callback. The bound Java class is shared state: if binding
 * fails, every later call through it throws, and its catch only logs.
 */
using System;
using UnityEngine;
using AOT;

public class GadSDK : Singleton<GadSDK>
{
    /// <summary>
    /// 第一步，注册应用ID
    /// </summary>
    public static string APPID = string.Empty;

    /// <summary>
    /// 第二步。配置Banner广告位置
    /// </summary>
    public static string BannerPosID = string.Empty;

    /// <summary>
    /// 第二步。配置插页广告位置
    /// </summary>
    public static string InterstitialPosID = string.Empty;

    /// <summary>
    /// 第三步，配置优量汇Banner广告位置
    /// </summary>
    public static string BannerPosIDV2 = string.Empty;

    /// <summary>
    /// 第三步，配置优量汇插屏广告位置
    /// </summary>
    public static string InterstitialPosIDV2 = string.Empty;

    /// <summary>
    /// 第四步，配置视频广告位置
    /// </summary>
    public static string RewardVideoPosID = string.Empty;

    /// <summary>
    /// 第四步，配置开屏广告位置
    /// </summary>
    public static string SplashAdPosID = string.Empty;

    /// <summary>
    /// 第四步，配置原生信息流广告位置
    /// </summary>
    public static string NativeExpressAdId = string.Empty;  

    /// <summary>
    /// Raised for every recognised message from native code with the ad type and mapped state;
    /// banner messages reach the game only through this event.
    /// </summary>
    public GadEvent gadEvent = new GadEvent();

    /// <summary>
    /// Bound once in InitJavaClass and left null if binding throws, in which case each call through
    /// it throws inside its own try block and is only logged.
    /// </summary>
    private AndroidJavaClass gdtJavaClass;

    /// <summary>
    /// The Java class must be bound before InitGDT runs, because InitGDT calls straight into it.
    /// </summary>
    private void Start()
    {
        name = "GadSDK";
        InitJavaClass();

         InitGDT();

    }

    void Awake()
    {
        // Keeps the component, its pending callbacks and gadEvent listeners alive across scene
        // loads.
        DontDestroyOnLoad(gameObject);
    }

    private void InitJavaClass()
    {
        try
        {
            // When the class can't be found, the constructor throws and the catch below logs the
            // message, leaving the field unset.
            gdtJavaClass = new AndroidJavaClass("com.gdt.ads.GDTAds");
            if (gdtJavaClass == null)
            {
                Debug.Log("gdtJavaClass is null");
                return;
            }
            Debug.Log("gdtJavaClass is not null");
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    public void InitID()
    {
    }

    /// <summary>
    /// 初始化广点通SDK
    /// </summary>
    public void InitGDT()
    {
        // All IDs come from the SDKData asset that SDKManager loads on first access; these reads
        // sit outside the try, so a missing asset throws here instead of being logged.
        APPID = Singleton<SDKManager>.Instance.SdkData.gadAPPID;
        BannerPosID = Singleton<SDKManager>.Instance.SdkData.gadBannerPosID;
        InterstitialPosID = Singleton<SDKManager>.Instance.SdkData.gadInterteristalPosID;
        RewardVideoPosID = Singleton<SDKManager>.Instance.SdkData.gadRewardVideoPosID;
        BannerPosIDV2 = Singleton<SDKManager>.Instance.SdkData.gadBannerPosIDV2;
        InterstitialPosIDV2 = Singleton<SDKManager>.Instance.SdkData.gadInterteristalPosIDV2;
        SplashAdPosID = Singleton<SDKManager>.Instance.SdkData.gadSplashPosID;
        NativeExpressAdId = Singleton<SDKManager>.Instance.SdkData.gadNativeExpressPosId;

        try
        {
            // The native method receives the arguments by position in this order: banner, banner
            // V2, interstitial, interstitial V2, reward video, splash, native express. This
            // differs from the field order, and reordering it swaps placements.
            gdtJavaClass.CallStatic("InitGDT",APPID, BannerPosID, BannerPosIDV2, InterstitialPosID, InterstitialPosIDV2, RewardVideoPosID, SplashAdPosID, NativeExpressAdId);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        // Logged even when the native call above failed, so this line alone does not show that
        // initialisation succeeded.
        Debug.Log("InitGDT" + APPID);
    }

    public void LoadInterstitialADV2()
    {
        try
        {
            gdtJavaClass.CallStatic("LoadInterstitialAdV2");
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// 展示插页广告
    /// 要先请求广告,通过返回的结果进行，可不保准可展示
    /// </summary>

    public void ShowInterstitialADV2()
    {
        try
        {
            gdtJavaClass.CallStatic("ShowInterstitialAdV2");
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// Cleared after its first invocation in GDT2Unity, so it fires for at most one interstitial
    /// message.
    /// </summary>
    Action<EGadState> InterstitialADCallBack;

    Action<EGadState> RewardVideoADCallBack;
    /// <summary>
    /// 加载视频广告
    /// </summary>
    public void LoadRewardVideoAD(Action<EGadState> callBack = null)
    {
        // Replaces any earlier callback. Unlike the interstitial callback it is not cleared after
        // use, so it receives every later reward-video message (load, show, reward, close) until
        // the next LoadRewardVideoAD call; passing null stops these callbacks.
        RewardVideoADCallBack = callBack;
        Debug.Log("LoadRewardVideoAd");
        try
        {
            gdtJavaClass.CallStatic("LoadRewardVideoAd");

        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// 每调用一次都会刷新一次信息流广告
    /// </summary>
    public void ShowNativeExpressAd()
    {
        // A new Java class handle is made on each call, and unlike the calls through gdtJavaClass,
        // any exception here reaches the caller.
        AndroidJavaClass jc = new AndroidJavaClass("com.gdt.ads.NativeExpressActivity");
        jc.CallStatic("RefreshNatvieExpressAd");
    }

    /// <summary>
    /// 隐藏信息流广告
    /// </summary>
    public void HideNativeExpressAd()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.gdt.ads.NativeExpressActivity");
        jc.CallStatic("HideNativeExpressAd");
    }

    /// <summary>
    /// 刷新并展示Banner广告
    /// </summary>
    public void ShowBanner2()
    {
        // Same pattern as the native-express calls: a fresh handle per call and no catch.
        AndroidJavaClass jc = new AndroidJavaClass("com.gdt.ads.UnifiedBanner");
        jc.CallStatic("RefreshBanner");
    }

    /// <summary>
    /// 隐藏Banner广告
    /// </summary>
    public void HideBanner2()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.gdt.ads.UnifiedBanner");
        jc.CallStatic("HideBanner");
    }

    public void GDT2Unity(string param)
    {
        Debug.Log(" --------- GDT2Unity  param: " + param);
        // Messages have the form "adType#adState": "RewardVideoADListener#onVideoReward" splits
        // into two parts that become EGadType.RewardVideo and EGadState.VideoReward, and parts
        // after the second are ignored. Split runs outside the try, so a null param throws to the
        // caller.
        string[] arr = param.Split('#');
        try
        {

            // A message without '#' yields one part and is dropped without raising anything.
            if (arr != null && arr.Length > 1)
            {
                string adType = arr[0];
                string adState = arr[1];
                Debug.Log(" --------- 收到Android发送过来的消息，adType： " + adType + "  adState:  " + adState);

                // Unknown state strings fall through to default and are reported as NoAD, exactly
                // like a real onNoAD.
                EGadState gadState = EGadState.NoAD;
                switch (adState)
                {
                    case "onNoAD":
                        gadState = EGadState.NoAD;
                        break;
                    case "onADReceive":
                        gadState = EGadState.ADReceiv;
                        break;
                    case "onADOpened":
                        gadState = EGadState.ADOpenOverlay;
                        break;
                    case "onADLeftApplication":
                        gadState = EGadState.ADLeftApplication;
                        break;
                    case "onADExposure":
                        gadState = EGadState.ADExposure;
                        break;
                    case "onADClosed":
                        gadState = EGadState.ADClosed;
                        break;
                    case "onADClicked":
                        gadState = EGadState.ADClicked;
                        break;
                    case "onVideoComplete":
                        gadState = EGadState.VideoComplete;
                        break;
                    case "onVideoCached":
                        gadState = EGadState.VideoCached;
                        break;
                    case "onVideoReward":
                        gadState = EGadState.VideoReward;
                        break;
                    case "onVideoError":
                        gadState = EGadState.VideoError;
                        break;
                    case "onVideoADShow":
                        gadState = EGadState.VideoADShow;
                        break;
                    case "onVideoADLoad":
                        gadState = EGadState.VideoADLoad;
                        break;
                    case "onVideoADExpose":
                        gadState = EGadState.VideoADExpose;
                        break;
                    case "onVideoADClose":
                        gadState = EGadState.VideoADClose;
                        break;
                    case "onVideoADClick":
                        gadState = EGadState.VideoADClick;
                        break;
                    default:
                        break;
                }

                // Only the three listener names below raise events; any other type is logged above
                // and otherwise ignored.
                switch (adType)
                {
                    case "BannerADListener":
                        gadEvent.Invoke(EGadType.Banner, gadState);
                        break;
                    case "InterstitialADListener":
                        gadEvent.Invoke(EGadType.Interstitial, gadState);
                        if (InterstitialADCallBack != null)
                        {
                            InterstitialADCallBack(gadState);
                            InterstitialADCallBack = null;
                        }
                        break;
                    case "RewardVideoADListener":
                        // The event fires before the callback, so event listeners see each state
                        // first.
                        gadEvent.Invoke(EGadType.RewardVideo, gadState);
                        if (RewardVideoADCallBack != null)
                        {
                            RewardVideoADCallBack(gadState);
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

}
