// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaClass, com.unity3d.player.UnityPlayer) and for the
// Java classes the scripts call: a Java class is bound to the C# class of the same full name here, and a missing
// one throws, as on a device.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
            if (type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Call(methodName, args); }

        object Call(string methodName, object[] args)
        {
            MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null) throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            return method.Invoke(null, args);
        }
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        /// <summary>Delivers the message to the method of the GameObject of that name.</summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            UnityEngine.GameObject target = UnityEngine.GameObject.Find(objectName);
            if (target == null) UnityEngine.Debug.Log("UnitySendMessage: no GameObject " + objectName);
            else target.SendMessage(methodName, message);
        }
    }
}

namespace com.selvilin.cowherd
{
    /// <summary>The app's own Java class: the channel is the one that APP_CHANNEL names, empty when unset.</summary>
    public static class App
    {
        public static string GetChannel() { return Environment.GetEnvironmentVariable("APP_CHANNEL") ?? string.Empty; }
    }
}

namespace com.gdt.ads
{
    /// <summary>The GDT ad service with no ads: each load answers onNoAD to the object named GadSDK.</summary>
    public static class GDTAds
    {
        public static string[] ids = new string[0];

        public static void InitGDT(string appId, string banner, string bannerV2, string interstitial, string interstitialV2, string rewardVideo, string splash, string nativeExpress)
        {
            ids = new[] { appId, banner, bannerV2, interstitial, interstitialV2, rewardVideo, splash, nativeExpress };
        }

        public static void LoadInterstitialAdV2() { NoAd("InterstitialADListener"); }
        public static void ShowInterstitialAdV2() { }
        public static void LoadRewardVideoAd() { NoAd("RewardVideoADListener"); }

        static void NoAd(string listener) { com.unity3d.player.UnityPlayer.UnitySendMessage("GadSDK", "GDT2Unity", listener + "#onNoAD"); }
    }

    public static class NativeExpressActivity
    {
        public static void RefreshNatvieExpressAd() { }
        public static void HideNativeExpressAd() { }
    }

    public static class UnifiedBanner
    {
        public static void RefreshBanner() { }
        public static void HideBanner() { }
    }
}
