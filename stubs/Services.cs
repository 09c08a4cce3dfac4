// Stand-ins for the ad and analytics services behind AdmobSDK, UnityAdsSDK and UmengSDK, and for Unity's AOT
// attributes: the services take the ids, have no ads and record nothing.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string AppId { get; private set; }
        public static void Initialize(string appId) { AppId = appId; }
    }

    public class InterstitialAd
    {
        public readonly string AdUnitId;
        public InterstitialAd(string adUnitId) { AdUnitId = adUnitId; }
        public void LoadAd() { }
        public bool IsLoaded() { return false; }
        public void Show() { }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static string GameId { get; private set; }
        public static void Initialize(string gameId) { GameId = gameId; }
    }
}

namespace Umeng
{
    public static class GA
    {
        public static string AppKey { get; private set; }
        public static void Start(string appKey) { AppKey = appKey; }
    }
}

namespace AOT
{
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : System.Attribute
    {
        public MonoPInvokeCallbackAttribute(System.Type type) { }
    }
}
