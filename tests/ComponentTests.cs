/*
 * Builds single components by hand outside any scene, assigns their fields to freshly made
 * children, then steps the host and checks what each component does. Fields are set before the
 * first Host.Step, which is the point by which the tests expect each component to have set itself
 * up; the curve's bars, for example, exist only after it. Opened links are checked as "OpenURL"
 * lines in the console that GameTest captures, and buttons are pressed by object name through
 * Click.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The components that the scenes place on their own: cross-promotion, the curve, shadows, UI actions,
/// triggers and gizmos.</summary>
public class ComponentTests : GameTest
{
    /// <summary>
    /// Click and Host.Find look the object up by this name. A null parent leaves the object at the
    /// root.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    [Fact]
    public void AdsPanel_PagesRoundTheAdsAndPlaysByTipType()
    {
        UIManager.Instance.adsDataArray = new[]
        {
            new AdsPanelData(ETipType.APP_STORE, EGameType.Brain, "com.selvilin.brain", "", "brain"),
            new AdsPanelData(ETipType.URL, EGameType.WarOfHill, "", "https://example.org/hill", "hill"),
            new AdsPanelData(ETipType.QUN, EGameType.None, "", "https://example.org/qun", "qun"),
        };
        AdsPanel panel = Add<AdsPanel>("AdsPanel");
        panel.closeButton = Add<Button>("Close", panel.transform);
        panel.leftButton = Add<Button>("Left", panel.transform);
        panel.rightButton = Add<Button>("Right", panel.transform);
        panel.freePlayButton = Add<Button>("FreePlay", panel.transform);
        panel.freeButtonText = Add<Text>("FreeText", panel.transform);
        panel.background = Add<BackgroundFitter>("Background", panel.transform);
        Host.Step();
        panel.ShowAds();
        // Pages right until the QUN ad shows, so the test holds whichever ad ShowAds starts on.
        for (int i = 0; i < 3 && panel.freeButtonText.text != "加群"; i++) Click("Right");
        Assert.Equal("加群", panel.freeButtonText.text);
        // Right past the last ad wraps to the first, the APP_STORE one. Its FreePlay opens the
        // market page for its package and hides the panel.
        Click("Right");
        Assert.Equal("免费玩", panel.freeButtonText.text);
        Click("FreePlay");
        Assert.Contains("OpenURL market://details?id=com.selvilin.brain", console.ToString());
        Assert.False(panel.gameObject.activeSelf);
        // Show keeps the page, so Left from the first ad wraps to QUN. After the next Show, Left
        // from QUN reaches the URL ad.
        panel.Show();
        Click("Left");
        Click("FreePlay");
        Assert.Contains("OpenURL https://example.org/qun", console.ToString());
        panel.Show();
        Click("Left");
        Click("FreePlay");
        Assert.Contains("OpenURL https://example.org/hill", console.ToString());
        panel.Show();
        Click("Close");
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void SelviLinGameItem_ShowsTheGameAndOpensItsPageForTheChannel()
    {
        // Set before Launch so that Main starts on the TapTap channel.
        Environment.SetEnvironmentVariable("APP_CHANNEL", "TapTap");
        Launch();
        SelviLinGameItem item = Add<SelviLinGameItem>("Game");
        item.btn = Add<Button>("Play", item.transform);
        item.icon = Add<Image>("Icon", item.transform);
        item.name = Add<Text>("Name", item.transform);
        item.introduce = Add<Text>("Introduce", item.transform);
        item.btnText = Add<Text>("ButtonText", item.transform);
        Host.Step();
        SelviLinGameData brain = Main.Instance.GetSelviLinGameData(EGameType.Brain);
        item.Init(brain);
        Assert.Equal(("Brain Builder", "Free Play", "一分钟大脑挑战"), (item.name.text, item.btnText.text, item.icon.sprite.name));
        // Once Brain is the current game, its item asks for a rating, and in Chinese after the
        // language switch.
        Main.Instance.SetCurGameType(EGameType.Brain);
        item.Init(brain);
        Assert.Equal("Rate Us", item.btnText.text);
        Application.systemLanguage = SystemLanguage.ChineseSimplified;
        item.Init(brain);
        Assert.Equal("评价", item.btnText.text);
        item.Init(Main.Instance.GetSelviLinGameData(EGameType.WarOfHill));
        Assert.Equal("免费玩", item.btnText.text);
        Assert.Equal(brain, Main.Instance.GetCurSelviLinGameData());
        // Play opens the shown game's TapTap page, which is WarOfHill's, as in FlowTests.
        // OpenCurGameOnMarket opens the current game's page.
        Click("Play");
        Assert.Contains("OpenURL https://www.taptap.com/app/63799", console.ToString());
        Main.Instance.OpenCurGameOnMarket();
        Assert.Contains("OpenURL https://www.taptap.com/app/165906", console.ToString());
        Assert.Contains(Main.Instance.GetRandomSelviLinGameData(), Main.Instance.selvilinGameDataList);
        Add<JoinQQ>("JoinQQ").btn = Add<Button>("Join");
        Host.Step();
        Click("Join");
        Assert.Contains("OpenURL https://qm.qq.com/cgi-bin/qm/qr?k=", console.ToString());
    }

    [Fact]
    public void CurvePanel_DrawsAHundredBarsAndRedrawsOnKeyU()
    {
        CurvePanel panel = Add<CurvePanel>("Curve");
        // times scales values into bar heights. With 2, the hundredth bar's height of 200 to 216
        // means a value from 100 to 108.
        panel.times = 2;
        panel.barColor = Color.red;
        panel.grid = Add<GridLayoutGroup>("Grid", panel.transform);
        panel.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        CurveItem template = Add<CurveItem>("Item");
        template.barImage = Add<Image>("Bar", template.transform);
        template.indexText = Add<Text>("Index", template.transform);
        panel.itemObj = template.gameObject;
        Host.Step();
        // Looks up clones 1 to 101 and stops at the first missing one. So exactly 100 clones give
        // length 100, and a 101st clone would fail the count.
        CurveItem[] items = Enumerable.Range(1, 101).Select(i => Host.Find("Item(Clone)", i)).TakeWhile(g => g != null).Select(g => g.GetComponent<CurveItem>()).ToArray();
        Assert.Equal(100, items.Length);
        Assert.False(template.gameObject.activeSelf);
        Assert.Equal("100", items[99].indexText.text);
        Assert.InRange(items[99].barImage.rectTransform.sizeDelta.y, 2 * 100, 2 * 108);
        Assert.Equal(Color.red, items[0].barImage.color);
        Assert.Equal(Vector3.one, items[0].transform.localScale);
        // The key is seen on the next step, which redraws every bar at its value times 2.
        Host.Key(KeyCode.U);
        Host.Step();
        Assert.InRange(items[99].barImage.rectTransform.sizeDelta.y, 2 * 99, 2 * 100);
        Assert.Equal(panel.valueList[5] * 2, items[5].barImage.rectTransform.sizeDelta.y);
    }

    [Fact]
    public void UGuiImageShadow_FollowsItsImageAndGoesWithIt()
    {
        Transform canvas = Add<RectTransform>("Canvas");
        Image photo = Add<Image>("Photo", canvas);
        photo.gameObject.AddComponent<UGuiImageShadow>();
        photo.rectTransform.sizeDelta = new Vector2(40, 20);
        Host.Step();
        // The shadow is black at alpha 0.3, has the photo's size and sits at offset (3, 3, 0).
        // Moving the photo to (10, 0, 0) puts the shadow at (13, 3, 0).
        Image shadow = Host.Find("Photo_shadow").GetComponent<Image>();
        Assert.Equal(new Color(0, 0, 0, 0.3f), shadow.color);
        Assert.Equal(new Vector2(40, 20), shadow.rectTransform.sizeDelta);
        Assert.Equal(new Vector3(3, 3, 0), shadow.transform.position);
        photo.transform.position = new Vector3(10, 0, 0);
        Host.Step();
        Assert.Equal(new Vector3(13, 3, 0), shadow.transform.position);
        UnityEngine.Object.Destroy(photo.gameObject);
        // Uses == rather than Assert.Null, because a destroyed object stays a live C# reference
        // that only the overloaded == reports as null.
        Assert.True(shadow == null);
    }

    [Fact]
    public void UIActs_PlayToTheirEndStopAndRelease()
    {
        Image image = Add<Image>("Panel");
        // Colour and scale run 0.5 s and position runs 1 s, so the 0.6 s wait falls between their
        // ends.
        UIActColor color = new UIActColor(image.rectTransform, Color.white, Color.black, 0.5f);
        UIActPosition position = new UIActPosition(image.rectTransform, Vector3.zero, new Vector3(10, 0, 0), 1);
        UIActScale scale = new UIActScale(image.rectTransform, 1, 2, 0.5f);
        color.Play();
        position.Play();
        scale.Play();
        Host.Wait(0.6f);
        Assert.True(color.IsFinished && scale.IsFinished);
        Assert.Equal(Color.black, image.color);
        Assert.Equal(Vector3.one * 2, image.transform.localScale);
        Assert.True(position.IsPlaying);
        position.Stop();
        float x = image.transform.localPosition.x;
        Host.Wait(0.6f);
        Assert.Equal(x, image.transform.localPosition.x);
        Assert.False(position.IsFinished || position.IsPlaying);
        // Each act has its own tween component on the target. Releasing the scale act removes
        // uTweenScale and leaves uTweenPosition.
        scale.Release();
        Assert.Null(image.GetComponent<uTools.uTweenScale>());
        Assert.NotNull(image.GetComponent<uTools.uTweenPosition>());
    }

    [Fact]
    public void TriggerCollision_FiresOnTheUnitAfterItsDelayUpToItsCount()
    {
        TriggerCollision plate = Add<TriggerCollision>("Plate");
        // A 10 by 1 plate sits at the origin with the unit 2 above it, so the unit falls onto the
        // plate.
        plate.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(10, 1);
        plate.delay = 0.5f;
        GameObject unit = new GameObject("Unit");
        unit.AddComponent<BoxCollider2D>();
        unit.AddComponent<Rigidbody2D>();
        unit.transform.position = new Vector3(0, 2, 0);
        EventSetRigidbody freeze = unit.AddComponent<EventSetRigidbody>();
        freeze.rigidbody2D = unit.GetComponent<Rigidbody2D>();
        EventSetSprite look = unit.AddComponent<EventSetSprite>();
        look.targetSpriteRenderer = unit.AddComponent<SpriteRenderer>();
        look.targetSprite = new Sprite("landed", 1, 1);
        int fired = 0;
        plate.m_boolEvent = new BoolEvent();
        plate.m_boolEvent.AddListener(freeze.SetIsKinematic);
        plate.m_voidEvent = new VoidEvent();
        plate.m_voidEvent.AddListener(look.SetSprite);
        plate.m_voidEvent.AddListener(() => fired++);
        Host.Step();
        plate.triggerMaxCount = 1;
        // The count rises on contact, but the events wait out the 0.5 s delay, which ends between
        // this wait and the next.
        Host.Wait(0.6f);
        Assert.Equal(1, plate.triggerCount);
        Assert.Equal(0, fired);
        Host.Wait(0.5f);
        Assert.Equal(1, fired);
        Assert.True(freeze.rigidbody2D.isKinematic);
        Assert.Equal("landed", look.targetSpriteRenderer.sprite.name);
        // The unit lands again, but with triggerMaxCount 1 already reached, nothing more fires.
        unit.transform.position = new Vector3(0, 2, 0);
        freeze.SetIsKinematic(false);
        Host.Wait(1.5f);
        Assert.Equal(1, plate.triggerCount);
        Assert.Equal(1, fired);
        // With no body set, SetIsKinematic logs an error naming the field.
        freeze.rigidbody2D = null;
        freeze.SetIsKinematic(true);
        Assert.Contains("rigidbody2D is null", console.ToString());
    }

    [Fact]
    public void TriggerCollision_IgnoresOtherObjects()
    {
        TriggerCollision plate = Add<TriggerCollision>("Plate");
        plate.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        plate.m_voidEvent = new VoidEvent();
        int fired = 0;
        plate.m_voidEvent.AddListener(() => fired++);
        // Stone and the later Unit are built alike and differ only in name, and only Unit fires.
        Rigidbody2D stone = Add<BoxCollider2D>("Stone").gameObject.AddComponent<Rigidbody2D>();
        Host.Step(2);
        Assert.Equal(0, fired);
        // Stone goes first, so the single event after the next step comes from Unit. No delay is
        // set.
        UnityEngine.Object.Destroy(stone.gameObject);
        Add<BoxCollider2D>("Unit").gameObject.AddComponent<Rigidbody2D>();
        Host.Step();
        Assert.Equal(1, fired);
    }

    [Fact]
    public void StartPosGizmos_DrawsAYellowSphereAtItsPosition()
    {
        Add<StartPosGizmos>("StartPos").transform.position = new Vector3(1, 2, 0);
        Host.DrawGizmos();
        // The position uses F2 and yellow uses Color's F3 form, RGBA(1.000, 0.920, 0.016, 1.000).
        Assert.Contains("Gizmos sphere at (1.00, 2.00, 0.00) radius 0.5 " + Color.yellow, console.ToString());
    }
}
