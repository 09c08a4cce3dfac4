/*
 * Each test starts from a fresh launch with the first level loaded; the constructor does this, and
 * xUnit runs it once per test. The unit is moved by holding the on-screen buttons or by Touch
 * against a named box. After timed waits the tests check the unit, GameCtrl's counters and the
 * boxes' bodies and colours. Box fetches a level box by its object name.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Play through the physics stand-in: movement, the box rules and falling off.</summary>
public class PlayTests : GameTest
{
    public PlayTests()
    {
        Launch();
        Click("LevelItem(Clone)");
    }

    static BoxItem Box(string name) { return Host.Find(name).GetComponent<BoxItem>(); }

    [Fact]
    public void Play_TheUnitFallsWalksWhileHeldAndJumps()
    {
        Host.Wait(1);
        // On this level the unit rests at y -1 and starts at x -3.
        Assert.Equal(-1f, Unit.transform.position.y, 3);
        Assert.True(Unit.IsGrounded);
        // Reflection reaches the button press's private exit event to count releases: none on
        // PointerDown and one on PointerUp.
        int stops = 0;
        ((VoidEvent)typeof(ButtonPress).GetField("m_ExitEvent", BindingFlags.Instance | BindingFlags.NonPublic)
            .GetValue(Ctrl.playUI.rightButtonPress)).AddListener(() => stops++);
        Host.PointerDown(Host.Find("Right"));
        Assert.Equal(0, stops);
        Host.Wait(0.5f);
        Host.PointerUp(Host.Find("Right"));
        Assert.Equal(1, stops);
        float x = Unit.transform.position.x;
        // Holding for 0.5 s from x -3 ends between -1.7 and -1.4, a speed of 2.6 to 3.2 per
        // second. The unit stops when released.
        Assert.InRange(x, -1.7f, -1.4f);
        Host.Wait(0.3f);
        Assert.Equal(x, Unit.transform.position.x);
        Click("Up");
        Host.Wait(0.3f);
        Assert.False(Unit.IsGrounded);
        Assert.True(Unit.transform.position.y > 0);
        Host.Wait(1.5f);
        Assert.True(Unit.IsGrounded);
        Assert.Equal(-1f, Unit.transform.position.y, 3);
        // With CanControl false, neither Left nor Up moves the unit.
        Unit.CanControl = false;
        Host.PointerDown(Host.Find("Left"));
        Click("Up");
        Host.Wait(0.3f);
        Assert.Equal(x, Unit.transform.position.x);
        Assert.Equal(-1f, Unit.transform.position.y, 3);
    }

    [Fact]
    public void NiuThenZhiNv_TouchedOnTheWayWinsAfterADelay()
    {
        Host.PointerDown(Host.Find("Right"));
        // Right stays held, so the unit walks into Niu. This gives the Blue state, water particles
        // and sound, one Niu, and Niu's body made static.
        Host.Wait(2);
        Assert.Equal(BoxState.Blue, Ctrl.unitState);
        Assert.True(Ctrl.waterParticle.isPlaying);
        Assert.Equal(1, Ctrl.niuCount);
        Assert.Equal("water", SoundManager.Instance.audioChannels[0].clip.name);
        Assert.Equal(RigidbodyType2D.Static, Box("Niu").mRigidbody2D.bodyType);
        // Two jumps carry the unit on to ZhiNv, and the result shows 1.5 s after the win. ZhiNv,
        // touched while the unit is Blue, leaves zhiNvCount at 0.
        Click("Up");
        Host.Wait(1.8f);
        Click("Up");
        Host.Wait(1.5f);
        Assert.True(Ctrl.heartParticle.isPlaying);
        Assert.False(Unit.CanControl);
        Assert.Equal(RigidbodyType2D.Kinematic, Unit.Rig.bodyType);
        Assert.Null(Host.Find("ResultRoot"));
        Host.Wait(1.5f);
        Assert.NotNull(Host.Find("ResultRoot"));
        Assert.Null(Host.Find("PlayUIRoot"));
        Assert.Equal(0, Ctrl.zhiNvCount);
    }

    [Fact]
    public void ZhiNv_TouchedWhileYellowBurnsBlackAndResetsTheLevel()
    {
        BoxItem zhiNv = Box("ZhiNv");
        Touch("ZhiNv");
        Assert.Equal(1, Ctrl.zhiNvCount);
        Assert.False(Unit.CanControl);
        // ZhiNv is destroyed between 0.9 and 1.1 s after the touch. Then the level resets with the
        // unit Yellow at x -3.
        Host.Wait(0.9f);
        Assert.False(zhiNv == null);
        Host.Wait(0.2f);
        Assert.True(zhiNv == null);
        Assert.Equal(Color.black, zhiNv.kuangSprite.color);
        Assert.Null(Host.Find("ResultRoot"));
        Assert.True(Unit.CanControl);
        Assert.Equal(-3f, Unit.transform.position.x);
        Assert.Equal(BoxState.Yellow, Ctrl.unitState);
    }

    [Fact]
    public void XiQue_TouchedWhileYellowBurnsBlackAndFreezes_AndIsLeftAloneWhenBlue()
    {
        BoxItem xiQue = Box("XiQue");
        Touch("XiQue");
        Assert.Equal(1, Ctrl.xiQueCount);
        Assert.Equal(RigidbodyType2D.Dynamic, xiQue.mRigidbody2D.bodyType);
        Host.Wait(1.1f);
        Assert.Equal(Color.black, xiQue.iconSprite.color);
        Assert.Equal(RigidbodyType2D.Static, xiQue.mRigidbody2D.bodyType);
        Assert.Equal(BoxState.Yellow, xiQue.boxState);
        Assert.Equal(1, Ctrl.xiQueCount);

        // After Niu makes the unit Blue, XiQue stays Blue. Its count is not cleared by Replay and
        // stays at 1.
        Click("Replay");
        Touch("Niu");
        Touch("XiQue");
        Host.Wait(1.1f);
        Assert.Equal(1, Ctrl.xiQueCount);
        Assert.Equal(BoxState.Blue, Box("XiQue").boxState);
    }

    [Fact]
    public void XiQue_PlacedYellowStartsBlackAndCrushesAGroundedUnitUnderIt()
    {
        Host.Click(Host.Find("Replay"));
        BoxItem xiQue = Box("XiQue");
        xiQue.boxState = BoxState.Yellow;
        xiQue.transform.localScale = new Vector3(1.4f, 1.4f, 1);
        Host.Wait(1);
        Assert.Equal(Color.black, xiQue.kuangSprite.color);
        Assert.Equal(RigidbodyType2D.Static, xiQue.mRigidbody2D.bodyType);
        // Placed 0.5 right of and 1.2 above the grounded unit, the box crushes it. The unit goes
        // YellowDown, is squashed to 0.8 high, and is restored once the box is gone.
        xiQue.transform.position = Unit.transform.position + new Vector3(0.5f, 1.2f, 0);
        Host.Step();
        Assert.Equal(BoxState.YellowDown, Ctrl.unitState);
        Assert.Equal(1, Ctrl.xiQueDownCount);
        Host.Wait(0.5f);
        Assert.Equal(0.8f, Unit.transform.localScale.y, 3);
        Host.Wait(0.9f);
        Assert.True(xiQue == null);
        Assert.Equal(1f, Unit.transform.localScale.y);
        // A crush is not counted as a XiQue touch.
        Assert.Equal(0, Ctrl.xiQueCount);
    }

    [Fact]
    public void XiQue_IconPulses()
    {
        Transform icon = Box("XiQue").iconSprite.transform;
        // The icon swaps between 1.1 and 1 every 0.3 s, with y opposite to x.
        Assert.Equal(1.1f, icon.localScale.x, 1);
        Host.Wait(0.3f);
        Assert.Equal(1f, icon.localScale.x, 1);
        Assert.Equal(1.1f, icon.localScale.y, 1);
        Host.Wait(0.3f);
        Assert.Equal(1.1f, icon.localScale.x, 1);
    }

    [Fact]
    public void FallingOff_CountsAFallAndResetsTheLevel()
    {
        GameLevel level = Ctrl.curLevel;
        Host.PointerDown(Host.Find("Left"));
        // Holding Left for 2.5 s walks the unit off the edge. The fall is counted and saved, the
        // level is reloaded, and the unit is back on the ground at x -3.
        Host.Wait(2.5f);
        Assert.Equal(1, Ctrl.downCount);
        Assert.Equal(1, PlayerPrefs.GetInt(UConst.DownCount));
        Assert.True(level == null);
        Assert.Equal(-3f, Unit.transform.position.x);
        Assert.True(Unit.transform.position.y > -1.01f);
    }
}
