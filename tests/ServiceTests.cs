/*
 * Xunit tests that build the example scene with Example.Build, advance it with Engine.Frame and
 * check the game's services. They cover balance values read from CSV sheets in a temporary folder
 * chosen by environment variables, cheat buttons acting on PlayerPrefs and reloading the menu
 * scene, Flurry buttons whose events are read back from captured console output, Android-only
 * plugin calls, and camera follow modes. Environment variables, PlayerPrefs and the active scene
 * are process-wide, so each test sets what it needs and the finally blocks reset the variables for
 * later tests.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// Swaps Console.Out for a StringWriter, runs the action and returns all text written
    /// meanwhile, so tests can assert on log lines.
    /// </summary>
    private static string Log(Action action)
    {
        var output = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            // Restoring in finally keeps a throwing action from leaving later output going into
            // this discarded writer.
            Console.SetOut(output);
        }
        return log.ToString();
    }

    [Fact]
    public void BalanceComesFromTheSheets()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(folder, "test"));
        // Each sheet is a header row followed by data rows, and sits in a subfolder named after
        // the balance id set below.
        File.WriteAllText(Path.Combine(folder, "test", "options.csv"), "amazon\n7\n");
        File.WriteAllText(Path.Combine(folder, "test", "game.csv"), "throwPowerMultiplier,brushPowerMultiplier\n1.5,0.25\n");
        File.WriteAllText(Path.Combine(folder, "test", "shop.csv"), "brush,stone\n0,0\n10,20\n30,40\n");
        Environment.SetEnvironmentVariable("CLOUD_SHEETS_DIR", folder);
        Environment.SetEnvironmentVariable("CLOUD_BALANCE_ID", "test");
        try
        {
            Example.Build();
            Engine.Frame(Example.FrameTime);
            Assert.Equal(7, BalanceLoader.GetOptions().amazon);
            Assert.Equal(1.5f, BalanceLoader.GetGameBalance().throwPowerMultiplier);
            // Index 2 reads the third data row "30,40", so stone is 40; the test expects null for
            // index 0 even though a "0,0" row exists, and for 3, past the last row.
            Assert.Equal(40, BalanceLoader.GetCost(2).stone);
            Assert.Null(BalanceLoader.GetCost(0));
            Assert.Null(BalanceLoader.GetCost(3));
            bool heard = false;
            // A listener added after the load has finished is expected to run at once, inside this
            // call.
            BalanceLoader.AddOnBalanceLoadedListener(() => heard = true);
            Assert.True(heard);

            // The game sheet now has a header but no data row, and the test expects the 1.5 from
            // the earlier load to remain.
            File.WriteAllText(Path.Combine(folder, "test", "game.csv"), "throwPowerMultiplier,brushPowerMultiplier\n");
            Example.Build();
            Engine.Frame(Example.FrameTime);
            Assert.Equal(1.5f, BalanceLoader.GetGameBalance().throwPowerMultiplier);
            // Controls built after a load take its values at once.
            var control = Example.Bots[1].GetComponent<BotControl>();
            // The private field is declared on Control, so it is looked up on that type; GetField
            // does not return private fields inherited from a base class.
            Assert.Equal(0.25f, typeof(Control).GetField("brushMultiplier", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(control));
        }
        finally
        {
            // Clearing the variables and deleting the folder recursively keeps later tests on the
            // default balance source.
            Environment.SetEnvironmentVariable("CLOUD_SHEETS_DIR", null);
            Environment.SetEnvironmentVariable("CLOUD_BALANCE_ID", null);
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void CheatsAddMoneyAndClearSaves()
    {
        Example.Build();
        PlayerPrefs.SetInt(MoneyController.MoneyKey, 5);
        // 5 saved plus 7 added gives 12.
        LANRIDORCheatGUI.PressAddMoney(7);
        Assert.Equal(12, PlayerPrefs.GetInt(MoneyController.MoneyKey));

        LANRIDORCheatGUI.PressClearPrefs();
        // GetInt returns 0 for a missing key, so this holds once the key is deleted or reset.
        Assert.Equal(0, PlayerPrefs.GetInt(MoneyController.MoneyKey));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        // buildIndex comes from Array.IndexOf over Engine.BuildScenes, so 0 means "Menu" is the
        // first build scene; a name not in the list would give -1.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // The cheats' OnDestroy has run, so a later press reaches nothing.
        LANRIDORCheatGUI.PressAddMoney(1);
        Assert.Equal(0, PlayerPrefs.GetInt(MoneyController.MoneyKey));
    }

    [Fact]
    public void FlurryButtonsSendTheirEvents()
    {
        Example.Build();
        var windows = new[] { FlurryButton.Window.menu, FlurryButton.Window.win, FlurryButton.Window.lose, FlurryButton.Window.pause };
        // Select is lazy, so these buttons are created inside the Log call below, when the foreach
        // first enumerates them.
        var buttons = windows.Select(w => Example.AddFlurryButton("Restart", FlurryButton.FlurryEvents.RestartGame, w))
            .Append(Example.AddFlurryButton("Resume", FlurryButton.FlurryEvents.TapResumePW, FlurryButton.Window.menu));
        var log = Log(() =>
        {
            foreach (var button in buttons)
            {
                button.GetComponent<Button>().onClick.Invoke();
            }
        });
        // "Flurry event: " is 14 characters, and Trim removes a trailing carriage return.
        var events = log.Split('\n').Where(line => line.StartsWith("Flurry event: ")).Select(line => line.Substring(14).Trim());
        // Five clicks give four events: the Restart button in the menu window is expected to send
        // nothing, and the order must match the click order.
        Assert.Equal(new[] { "Tap Restart WW", "Tap Restart LW", "Tap Restart PW", "Tap Resume PW" }, events);
    }

    [Fact]
    public void PluginRunsOnTheUiThreadOnlyOnAndroid()
    {
        Example.Build();
        // With no platform variable set, no Android activity call is logged.
        Assert.DoesNotContain("currentActivity", Log(() => Engine.Frame(Example.FrameTime)));

        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
        try
        {
            Example.Build();
            // Exactly two calls are expected: the runnable is posted to runOnUiThread first, then
            // run on the current activity.
            var calls = Log(() => Engine.Frame(Example.FrameTime)).Split('\n').Where(line => line.Contains("currentActivity")).ToArray();
            Assert.Equal(2, calls.Length);
            Assert.EndsWith(".currentActivity.runOnUiThread(UnityEngine.AndroidJavaRunnable)", calls[0].Trim());
            Assert.EndsWith(".run(com.unity3d.player.UnityPlayer.currentActivity)", calls[1].Trim());
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        }
    }

    [Fact]
    public void CameraTakesItsViews()
    {
        Example.Build();
        var camera = CameraController.Instance.transform;
        var target = new GameObject("Target").transform;
        target.position = new Vector3(10, 0, 10);
        CameraController.Instance.SetGlobalTarget(target);
        Engine.Frame(Example.FrameTime);
        float distance = Vector3.Distance(camera.position, target.position);
        Engine.Frame(Example.FrameTime);
        // The camera closes in on a global target over frames instead of jumping, so the second
        // frame leaves it nearer.
        Assert.True(Vector3.Distance(camera.position, target.position) < distance);

        var turnView = PointsManager.Instance.turnZonePoint.position + new Vector3(0, 2, -5);
        CameraController.Instance.SetFollowType(CameraController.FollowType.turnZone);
        // The turn-zone view is set at once, without a frame, at the turn zone point plus (0, 2,
        // -5).
        Assert.Equal(turnView, camera.position);
        CameraController.Instance.SetFollowType(CameraController.FollowType.observeHome);
        var homeView = PointsManager.Instance.homeZonePoint.position + new Vector3(0, 12, -4);
        // The distance is taken right after switching to observeHome, so the later check shows the
        // home view is approached over a frame.
        distance = Vector3.Distance(camera.position, homeView);
        CameraController.Instance.SetFollowType((CameraController.FollowType)7);
        Engine.Frame(Example.FrameTime);
        Assert.True(Vector3.Distance(camera.position, homeView) < distance);

        CameraController.Instance.SetPreviousFollowType();
        // The test expects the previous mode to be turnZone, which snaps straight back to the turn
        // view.
        Assert.Equal(turnView, camera.position);
    }
}
