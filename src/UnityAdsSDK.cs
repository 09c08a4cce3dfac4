/*
 * Initializes Unity Ads in Start with SDKManager's game ID.
 */
using UnityEngine;
using UnityEngine.Advertisements;
/// <summary>
/// Unity Ads
/// </summary>
public class UnityAdsSDK : Singleton<UnityAdsSDK>
{
    void Start()
    {
        Advertisement.Initialize(Singleton<SDKManager>.Instance.SdkData.unityAdsAndroidGameId);
    }
}
