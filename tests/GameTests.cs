/*
 * Tests for the game script, driven through Host. Each test builds a Host, runs frames, and then
 * reads the results from shared static state: GUI.drawn for the last frame's labels and buttons,
 * the controls' activeSelf flags, PlayerPrefs, and Application's loads and openedURLs lists.
 * Clicks and keys are set on Input before a Run. Run clears them after one frame, so each one
 * reaches exactly one frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each test drives the game through the example host, as the engine does; the stand-ins' static
// state is reset before each.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. It resets each
    /// static the host and the tests write. Without the timeScale reset, the pause test would leave
    /// a later test with deltaTime = 1 × 0 = 0.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        GUI.matrix = Matrix4x4.identity;
        GUI.drawn.Clear();
        Input.keysHeld.Clear();
        Input.clickPoint = null;
        Application.loads.Clear();
        Application.openedURLs.Clear();
    }

    private static string[] Texts()
    {
        // Run clears GUI.drawn before each OnGUI, so this returns only the last frame's labels, in
        // the order they were drawn.
        return GUI.drawn.Where(d => d.kind == "label").Select(d => d.text).ToArray();
    }

    private static bool Drawn(string button)
    {
        return GUI.drawn.Any(d => d.kind == "button" && d.text == button);
    }

    private static bool[] Controls(Host host)
    {
        return new[] { host.level.accel.activeSelf, host.level.brake.activeSelf, host.level.brake2.activeSelf };
    }

    // Clicks the middle of a button that the last frame drew, and runs the frame that sees it.
    private static void Click(Host host, string button)
    {
        // Single throws if the button was not drawn, or was drawn more than once, so clicking a
        // missing button fails the test.
        Rect rect = GUI.drawn.Single(d => d.kind == "button" && d.text == button).rect;
        // The rect is already in screen pixels after the GUI matrix. Rect.Contains uses half-open
        // bounds, so the centre is always inside it.
        Input.clickPoint = new Vector3(rect.x + rect.width / 2, rect.y + rect.height / 2, 0);
        // Run clears clickPoint after OnGUI, so the click is seen in this one frame only.
        host.Run(1, 1);
    }

    [Fact]
    public void ClockIsDrawnScaledAndCountsDown()
    {
        var host = new Host(125.7f, 3, 1024, 768);
        host.Run(1, 1);
        Assert.Equal(new[] { "02:05" }, Texts());
        Assert.Equal(908, GUI.drawn[0].rect.x);
        host.Run(1, 1);
        Assert.Equal(new[] { "02:04" }, Texts());
    }

    [Theory]
    [InlineData(75, "01:15")]
    [InlineData(605, "10:05")]
    public void FormatTimePadsEachPartUnderTen(float timeLeft, string shown)
    {
        var host = new Host(timeLeft, 3, 1024, 768);
        host.Run(1, 1);
        Assert.Equal(shown, host.level.FormatTime());
    }

    [Fact]
    public void TimeOutEndsPlayOnceAndShowsTimesUpPanel()
    {
        PlayerPrefs.SetInt("Scorex", 40);
        PlayerPrefs.SetInt("Scoret", 900);
        var host = new Host(1.5f, 100, 1024, 768);
        host.Run(2, 1);
        Assert.Equal(new[] { true, true, true }, Controls(host));
        host.Run(1, 1);
        Assert.Equal(new[] { false, false, false }, Controls(host));
        Assert.Equal(1, PlayerPrefs.GetInt("Outoftime2"));
        Assert.Equal(2, PlayerPrefs.GetInt("createbanner"));
        Assert.Equal(1, PlayerPrefs.GetInt("runads"));
        Assert.Equal(new[] { "Times Up", "Current Score :", "40", "900", "Total Score :" }, Texts());
        // With runads zeroed, the extra frame checks that the time-out step does not run a second
        // time.
        PlayerPrefs.SetInt("runads", 0);
        host.Run(1, 1);
        Assert.Equal(0, PlayerPrefs.GetInt("runads"));
    }

    [Fact]
    public void PauseStopsTheClockAndShowsHelpUntilClickedAgain()
    {
        var host = new Host(100, 3, 1024, 768);
        host.Run(1, 1);
        Assert.False(Drawn("Helpstyle"));
        Click(host, "pausebutton");
        // Time.deltaTime is unscaledDeltaTime × timeScale, which is 1 × 0 = 0 while paused.
        Assert.Equal(0, Time.timeScale);
        host.Run(2, 1);
        Assert.Equal(98, host.level.timeLeft);
        Assert.True(Drawn("Helpstyle"));
        Click(host, "pausebutton");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Drawn("Helpstyle"));
        host.Run(1, 1);
        Assert.Equal(97, host.level.timeLeft);
    }

    [Fact]
    public void CrashSignalEndsPlayOnceWithoutPanel()
    {
        var host = new Host(100, 3, 1024, 768);
        PlayerPrefs.SetInt("Outoftime", 1);
        host.Run(1, 1);
        Assert.Equal(new[] { false, false, false }, Controls(host));
        Assert.Equal(0, PlayerPrefs.GetInt("Outoftime"));
        // GUI.drawn holds only this frame's draws, so an empty list means that OnGUI drew nothing.
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void LevelCompleteHidesControlsAndShowsScores()
    {
        PlayerPrefs.SetInt("Scorex", 40);
        PlayerPrefs.SetInt("Scoret", 900);
        var host = new Host(100, 3, 1024, 768);
        host.level.levelcomp();
        host.Run(1, 1);
        Assert.Equal(new[] { false, false, false }, Controls(host));
        Assert.Equal(new[] { "Great Level Complete", "Current Score :", "40", "900", "Total Score :" }, Texts());
    }

    [Fact]
    public void NextLevelLoadsSceneZeroOnceTimerDelayHasPassed()
    {
        var host = new Host(100, 3, 1024, 768);
        host.level.NextLevel();
        // Run rebuilds the scene when a load happens, but it leaves Application.loads alone. Only
        // Print clears that list, so the test can read it after Run.
        host.Run(3, 1);
        Assert.Empty(Application.loads);
        host.Run(1, 1);
        Assert.Equal(new[] { 0 }, Application.loads);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PanelButtonsReplayGoHomeAndOpenAddresses(bool timedOut)
    {
        // Each button gets a fresh Host. The loads and opened addresses build up across the loop
        // and are checked together at the end.
        foreach (string button in new[] { "ratebtn", "moregamesbutton", "shareus", "homebutton", "playagainbutton" })
        {
            // The timer delay of 100 keeps any delayed load from firing in the two frames run
            // here, so every load must come from a click.
            var host = new Host(timedOut ? 0 : 100, 100, 1024, 768);
            if (!timedOut)
            {
                host.level.levelcomp();
            }
            host.Run(1, 1);
            Click(host, button);
        }
        Assert.Equal(new[] { 0, 1 }, Application.loads);
        Assert.Equal(timedOut ? 1 : 0, PlayerPrefs.GetInt("Restart"));
        Assert.Equal(new[]
        {
            "https://play.google.com/store/apps/details?id=com.example.rategame",
            "https://play.google.com/store/apps/details?id=com.example.moregames",
            "https://play.google.com/store/apps/details?id=com.example.rategame"
        }, Application.openedURLs);
    }

    [Fact]
    public void TimeOutRestartsCurrentLevelOnceTimerDelayHasPassed()
    {
        // Host set Application.loadedLevel to 1, so the expected restart load is level 1. With a
        // delay of 2, frames one and two load nothing and the third frame does.
        var host = new Host(0, 2, 1024, 768);
        host.Run(2, 1);
        Assert.Empty(Application.loads);
        host.Run(1, 1);
        Assert.Equal(new[] { 1 }, Application.loads);
        Assert.Equal(1, PlayerPrefs.GetInt("Restart"));
    }

    [Fact]
    public void EscapeWhilePausedLoadsSceneZeroUnfrozen()
    {
        var host = new Host(100, 3, 1024, 768);
        host.Run(1, 1);
        Click(host, "pausebutton");
        // The key is added after the click frame, so Escape is held only in the next frame while
        // the game is paused.
        Input.keysHeld.Add(KeyCode.Escape);
        host.Run(1, 1);
        Assert.Equal(new[] { 0 }, Application.loads);
        Assert.Equal(1, Time.timeScale);
    }
}
