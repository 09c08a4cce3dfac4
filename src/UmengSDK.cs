/*
 * Starts Umeng analytics in Start with SDKManager's key.
 */
using UnityEngine;
using Umeng;
/// <summary>
/// 友盟统计
/// </summary>
public class UmengSDK : Singleton<UmengSDK>
{
    void Start()
    {
        GA.Start(Singleton<SDKManager>.Instance.SdkData.umAndroidKey);
    }
}
