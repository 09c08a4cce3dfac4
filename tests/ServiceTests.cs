/*
 * Tests the game's audio and ad services by driving it through Launch, Click, Win and Host.Wait,
 * then checking observable state and console output. The sound test fills every effect channel and
 * checks that mute settings survive a relaunch. The GDT tests record each gadEvent raised by level
 * play and by string messages passed to GDT2Unity. The last test rebuilds the Logo scene with
 * Admob test mode and Unity Ads on and Gad off, then checks which providers started.
 */
using System.Collections.Generic;
using System.Reflection;
using com.gdt.ads;
using UnityEngine;
using Xunit;

/// <summary>Sound, the ad providers and the GDT messages.</summary>
public class ServiceTests : GameTest
{
    [Fact]
    public void Sound_PlaysMenuMusicAndEffectsOnFreeChannelsAndKeepsMute()
    {
        Launch();
        SoundManager sound = SoundManager.Instance;
        Assert.Equal("bgm", sound.musicChannel.clip.name);
        Assert.True(sound.musicChannel.loop && sound.musicChannel.isPlaying);
        // Plays as many effects as there are channels, so none is left free and the next PlayAudio
        // only logs "null == audio source".
        for (int i = 0; i < sound.audioChannelCount; i++) sound.PlayAudio(UConst.Sound_Fire, false, 0.5f);
        Assert.Null(sound.FindAudioChannel());
        sound.PlayAudio(UConst.Sound_Water, false);
        Assert.Contains("null == audio source", console.ToString());
        // After 0.6 seconds the test expects at least one channel to be free again.
        Host.Wait(0.6f);
        Assert.NotNull(sound.FindAudioChannel());
        sound.StopSound();
        sound.StopMusic();
        // Relaunching after StopSound and StopMusic shows that both switches stay off and that
        // every channel stays muted.
        Launch();
        Assert.False(SoundManager.Instance.SoundOpen);
        Assert.False(SoundManager.Instance.MusicOpen);
        Assert.All(SoundManager.Instance.audioChannels, channel => Assert.True(channel.mute));
    }

    [Fact]
    public void Gad_InitialisesFromSDKDataAndAnswersTheInterstitialOfEachLevel()
    {
        Launch();
        Assert.Equal("YOUR_GAD_APP_ID", GadSDK.APPID);
        Assert.Equal(new[] { "YOUR_GAD_APP_ID", "YOUR_GAD_BANNER_POS_ID", "YOUR_GAD_BANNER_POS_ID_V2", "YOUR_GAD_INTERSTITIAL_POS_ID",
            "YOUR_GAD_INTERSTITIAL_POS_ID_V2", "YOUR_GAD_REWARD_VIDEO_POS_ID", "YOUR_GAD_SPLASH_POS_ID", "YOUR_GAD_NATIVE_EXPRESS_POS_ID" }, GDTAds.ids);
        List<(EGadType, EGadState)> events = new List<(EGadType, EGadState)>();
        GadSDK.Instance.gadEvent.AddListener((type, state) => events.Add((type, state)));
        Click("LevelItem(Clone)");
        // Entering a level raises exactly one Interstitial NoAD event.
        Assert.Equal(new[] { (EGadType.Interstitial, EGadState.NoAD) }, events);
        Win();
        Click("Next");
        // Winning and pressing Next adds exactly one more event.
        Assert.Equal(2, events.Count);
        Assert.DoesNotContain("Exception", console.ToString());
    }

    [Fact]
    public void GDT2Unity_MapsStatesAndCallsTheRewardVideoCallbackForEachMessage()
    {
        Launch();
        GadSDK gad = GadSDK.Instance;
        List<(EGadType, EGadState)> events = new List<(EGadType, EGadState)>();
        List<EGadState> rewards = new List<EGadState>();
        gad.gadEvent.AddListener((type, state) => events.Add((type, state)));
        // Loading already reports NoAD to both the callback and gadEvent, which is the first entry
        // in each expected list.
        gad.LoadRewardVideoAD(rewards.Add);
        gad.GDT2Unity("RewardVideoADListener#onVideoReward#extra");
        // Extra '#' parts are ignored, and an unknown method maps to NoAD.
        gad.GDT2Unity("RewardVideoADListener#onSomethingNew");
        gad.GDT2Unity("BannerADListener#onADClicked");
        gad.GDT2Unity("InterstitialADListener#onADClosed");
        // An unknown listener and a message without '#' add nothing to either list.
        gad.GDT2Unity("UnknownListener#onADClosed");
        gad.GDT2Unity("onVideoReward");
        Assert.Equal(new[] { EGadState.NoAD, EGadState.VideoReward, EGadState.NoAD }, rewards);
        Assert.Equal(new[]
        {
            (EGadType.RewardVideo, EGadState.NoAD), (EGadType.RewardVideo, EGadState.VideoReward), (EGadType.RewardVideo, EGadState.NoAD),
            (EGadType.Banner, EGadState.ADClicked), (EGadType.Interstitial, EGadState.ADClosed),
        }, events);
        gad.ShowBanner2();
        gad.HideBanner2();
    }

    [Fact]
    public void Admob_UnityAdsAndUmeng_StartWhenEnabled()
    {
        Scenes.Register();
        // Overrides the Logo scene so the SDK switches are set before the SDKs start.
        Host.RegisterScene("Logo", () =>
        {
            Scenes.BuildLogo();
            SDKManager sdk = Object.FindObjectOfType<SDKManager>();
            sdk.Admob = sdk.AdmobTest = sdk.UnityAds = true;
            sdk.Gad = false;
        });
        Application.LoadLevel("Logo");
        Host.Wait(2.5f);
        Assert.Equal("ca-app-pub-3940256099942544~3347511713", GoogleMobileAds.Api.MobileAds.AppId);
        Assert.Equal("YOUR_UNITY_ADS_ANDROID_GAME_ID", UnityEngine.Advertisements.Advertisement.GameId);
        Assert.Equal("YOUR_UMENG_ANDROID_KEY", Umeng.GA.AppKey);
        Assert.Null(Host.Find("GadSDK"));
        Click("LevelItem(Clone)");
        // The interstitial is private, so reflection reads it to check its ad unit id.
        object ad = typeof(AdmobSDK).GetField("interstitial", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AdmobSDK.Instance);
        Assert.Equal("ca-app-pub-3940256099942544/1033173712", ((GoogleMobileAds.Api.InterstitialAd)ad).AdUnitId);
        Win();
        Assert.NotNull(Host.Find("ResultRoot"));
    }
}
