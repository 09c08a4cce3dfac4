using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with no objects, a fresh PlayerPrefs store and the console captured.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter console = new StringWriter();
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    readonly TextWriter output = Console.Out;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("APP_CHANNEL", null);
        Application.systemLanguage = SystemLanguage.English;
        Host.Reset();
        PlayerPrefs.UseFile(prefsFile);
        Console.SetOut(console);
    }

    public void Dispose()
    {
        Console.SetOut(output);
        Host.Reset();
        File.Delete(prefsFile);
    }

    protected static GameCtrl Ctrl { get { return GameCtrl.Instance; } }
    protected static UnitMovement Unit { get { return GameCtrl.Instance.curUnit; } }

    /// <summary>A launch, as the example does it: the store saved and read again, the logo scene, then the game scene.</summary>
    protected void Launch()
    {
        PlayerPrefs.Save();
        Host.Reset();
        PlayerPrefs.UseFile(prefsFile);
        Scenes.Register();
        Application.LoadLevel("Logo");
        Host.Wait(2.5f);
    }

    protected static void Click(string name, int n = 1)
    {
        Host.Click(Host.Find(name, n));
        Host.Step();
    }

    /// <summary>Puts the unit on the ground just left of a box of the level, so that they touch.</summary>
    protected static void Touch(string box)
    {
        Unit.transform.position = Host.Find(box).transform.position + new Vector3(-1, 0, 0);
        Host.Step();
    }

    protected static void Win()
    {
        Touch("Niu");
        Touch("ZhiNv");
        Host.Wait(1.6f);
    }
}
