/*
 * Drives the game through its scenes as a player would, using GameTest's Launch, Click and Win,
 * and checks screens by object name, GameCtrl's counters and the saved store. Launch resets the
 * host but keeps the prefs file. So values set with PlayerPrefs before it, or progress made before
 * a second Launch, carry over. A screen counts as closed when Host.Find no longer returns its
 * root.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game's flow through the example's scenes: boot, menu, levels, result, pause, progress.</summary>
public class FlowTests : GameTest
{
    [Fact]
    public void Boot_ShowsTheLogoThenTheGameSceneAndKeepsMain()
    {
        Scenes.Register();
        Application.LoadLevel("Logo");
        Host.Step();
        Main main = Main.Instance;
        Assert.NotNull(Host.Find("LogoPanel"));
        // The logo stays about two seconds: by 2.1 s it is gone and replaced by the game scene,
        // while Main survives the change.
        Host.Wait(2.1f);
        Assert.Null(Host.Find("LogoPanel"));
        Assert.NotNull(Host.Find("GameCtrl"));
        Assert.Same(main, Main.Instance);
        Assert.Equal(1, main.EnterGameNumber);
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(new[] { EGameType.WarOfHill, EGameType.ToiletSuccess, EGameType.TextAdventure, EGameType.Brain, EGameType.ToiletSuccess2 },
            main.selvilinGameDataList.Select(d => d.gameType));
        Assert.Equal("Brain Builder", main.GetSelviLinGameData(EGameType.Brain).name);
    }

    [Fact]
    public void Channel_ComesFromTheAppClassAndPicksTheStorePage()
    {
        // Each channel name selects a channel type and WarOfHill's store page. An unknown name
        // maps to None and opens nothing.
        foreach ((string channel, EChannelType type, string url) in new[]
        {
            ("TapTap", EChannelType.TapTap, "https://www.taptap.com/app/63799"),
            ("HYKB", EChannelType.HYKB, "https://www.3839.com/a/99476.htm"),
            ("CoolApk", EChannelType.CoolApk, "https://www.coolapk.com/game/com.selvilin.safari"),
            ("Other", EChannelType.None, null),
        })
        {
            Environment.SetEnvironmentVariable("APP_CHANNEL", channel);
            Launch();
            // Cleared after Launch so that only the OpenURL line, if there is one, is compared.
            console.GetStringBuilder().Clear();
            Main.Instance.OpenGameOnMarket(Main.Instance.GetSelviLinGameData(EGameType.WarOfHill));
            Assert.Equal(type, Main.Instance.channelType);
            // The channel name is also appended to the shown version.
            Assert.Equal("1.0_" + channel, Main.Instance.showVersion);
            Assert.Equal(url == null ? "" : "OpenURL " + url + "\n", console.ToString());
        }
    }

    [Fact]
    public void Menu_ListsThirtyLevelsLockedPastTheHighestReached()
    {
        // With level 3 reached, levels 1 to 4 are open and level 5 is locked, with its number
        // blank and its lock shown. No 31st item exists.
        PlayerPrefs.SetInt(UConst.KeyMaxLevel, 3);
        Launch();
        Assert.NotNull(Host.Find("MainUIRoot"));
        Assert.Null(Host.Find("LevelItem(Clone)", 31));
        LevelItem[] items = Enumerable.Range(1, 5).Select(i => Host.Find("LevelItem(Clone)", i).GetComponent<LevelItem>()).ToArray();
        Assert.Equal(new[] { "1", "2", "3", "4", "" }, items.Select(i => i.idText.text));
        Assert.Equal(new[] { false, false, false, false, true }, items.Select(i => i.lockImage.gameObject.activeSelf));
        Assert.Equal(-345f, Ctrl.mainUI.gridTsf.anchoredPosition.x);
    }

    [Fact]
    public void Story_ShowsOnTheFirstLaunchOnlyAndPagesByContinue()
    {
        Launch();
        Assert.NotNull(Host.Find("Page1"));
        // Three Continues page through and close the story. The second Launch, with
        // EnterGameNumber 2, skips it.
        Click("StoryContinue");
        Assert.Null(Host.Find("Page1"));
        Assert.NotNull(Host.Find("Page2"));
        Click("StoryContinue");
        Click("StoryContinue");
        Assert.Null(Host.Find("StoryUIRoot"));
        Launch();
        Assert.Equal(2, Main.Instance.EnterGameNumber);
        Assert.Null(Host.Find("StoryUIRoot"));
    }

    [Fact]
    public void LevelSelect_LoadsAnUnlockedLevelAndRefusesALockedOne()
    {
        Launch();
        // On a fresh save item 2 is locked, so the click loads nothing.
        Click("LevelItem(Clone)", 2);
        Assert.Null(Host.Find("PlayUIRoot"));
        Assert.Null(Ctrl.curLevel);
        Click("LevelItem(Clone)", 1);
        Assert.NotNull(Host.Find("PlayUIRoot"));
        Assert.Null(Host.Find("MainUIRoot"));
        Assert.Equal("Level_First(Clone)", Ctrl.curLevel.name);
        Assert.True(Unit.gameObject.activeSelf);
        Assert.Equal(-3f, Unit.transform.position.x);
    }

    [Fact]
    public void Result_ShowsAPoemUnlocksTheNextLevelAndLoadsIt()
    {
        Launch();
        Click("LevelItem(Clone)");
        Win();
        Assert.NotNull(Host.Find("ResultRoot"));
        // The poem is one of resultPanelStrList. Home is absent here, unlike after the last level.
        Assert.Contains(Host.Find("ResultText").GetComponent<UnityEngine.UI.Text>().text, Ctrl.resultPanelStrList);
        Assert.Null(Host.Find("Home"));
        Assert.Null(Ctrl.curLevel);
        Assert.Equal(1, Ctrl.maxLevel);
        // The win is written to the store file at once, under cowherdmax.
        Assert.Contains("\"cowherdmax\":1", File.ReadAllText(prefsFile));
        Click("Next");
        Assert.Null(Host.Find("ResultRoot"));
        Assert.NotNull(Host.Find("PlayUIRoot"));
        Assert.Equal("Level_second(Clone)", Ctrl.curLevel.name);
    }

    [Fact]
    public void Result_AfterTheLastLevelShowsTheFinalCountsAndTheHomeButton()
    {
        // Reaching level 29 opens level 30. The four falls stored here reappear in the final text
        // beside this run's one Niu.
        PlayerPrefs.SetInt(UConst.KeyMaxLevel, 29);
        PlayerPrefs.SetInt(UConst.DownCount, 4);
        Launch();
        Click("LevelItem(Clone)", 30);
        Win();
        string final = Host.Find("FinalText").GetComponent<UnityEngine.UI.Text>().text;
        Assert.Contains("得到神牛帮助<size=35> 1 </size>次", final);
        Assert.Contains("掉入银河 <size=35>4</size> 次", final);
        Assert.Equal("", Host.Find("ResultText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Null(Host.Find("Next"));
        Click("Home");
        Assert.Null(Host.Find("ResultRoot"));
        Assert.NotNull(Host.Find("MainUIRoot"));
        Assert.Equal("30", Host.Find("LevelItem(Clone)", 30).GetComponent<LevelItem>().idText.text);
    }

    [Fact]
    public void Pause_StopsTimeTogglesSoundAndLeavesToTheMenu()
    {
        Launch();
        Click("LevelItem(Clone)");
        // Waits for the unit to land first. The held Right then moves nothing while timeScale is
        // 0.
        Host.Wait(1);
        Click("Pause");
        Assert.Equal(0, Time.timeScale);
        Vector3 before = Unit.transform.position;
        Host.PointerDown(Host.Find("Right"));
        Host.Wait(0.5f);
        Host.PointerUp(Host.Find("Right"));
        Assert.Equal(before, Unit.transform.position);
        // Sound toggles mute, stores the setting under SoundSelvilin and swaps the button sprite,
        // in both directions.
        Click("Sound");
        Assert.False(SoundManager.Instance.SoundOpen);
        Assert.True(SoundManager.Instance.musicChannel.mute);
        Assert.Equal(SoundManager.SOUND_MUTE, PlayerPrefs.GetInt("SoundSelvilin", 0));
        Assert.Equal("sound_mute", Ctrl.pauseUI.soundBtnImage.sprite.name);
        Click("Sound");
        Assert.True(SoundManager.Instance.SoundOpen);
        Assert.Equal("sound_open", Ctrl.pauseUI.soundBtnImage.sprite.name);
        Click("Continue");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Host.Find("PauseUIRoot"));
        GameLevel level = Ctrl.curLevel;
        // Replay destroys the level object, hence the == check, and puts the unit back at x -3.
        Click("Replay");
        Assert.True(level == null);
        Assert.Equal(-3f, Unit.transform.position.x);
        Click("Pause");
        // Leaving from the pause screen restores timeScale 1 and hides the unit.
        Click("Menu");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Host.Find("MainUIRoot"));
        Assert.Null(Host.Find("PlayUIRoot"));
        Assert.Null(Ctrl.curLevel);
        Assert.False(Unit.gameObject.activeSelf);
    }

    [Fact]
    public void Progress_IsKeptAcrossLaunches()
    {
        Launch();
        Click("LevelItem(Clone)");
        Win();
        // Relaunching reads the saved maximum and Niu count, so level 2 is open.
        Launch();
        Assert.Equal(1, Ctrl.maxLevel);
        Assert.Equal(1, Ctrl.niuCount);
        Assert.Equal("2", Host.Find("LevelItem(Clone)", 2).GetComponent<LevelItem>().idText.text);
    }

    [Fact]
    public void TestLoadLevel_LoadsTheLevelsOneByOneAndCapturesEach()
    {
        // Runs in a temporary folder because the screenshots land in the current directory as
        // index_name.png. The finally block restores the directory and deletes the folder.
        string folder = Directory.CreateTempSubdirectory().FullName, previous = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(folder);
        try
        {
            Launch();
            Host.Find("LevelItem(Clone)").GetComponent<LevelItem>().TestLoadLevel();
            Assert.Equal("Level_First(Clone)", Ctrl.curLevel.name);
            Assert.True(File.Exists("0_Level_First.png"));
            // The next level follows about a second later, with its own capture.
            Host.Wait(1.1f);
            Assert.Equal("Level_second(Clone)", Ctrl.curLevel.name);
            Assert.True(File.Exists("1_Level_second.png"));
        }
        finally
        {
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(folder, true);
        }
    }
}
