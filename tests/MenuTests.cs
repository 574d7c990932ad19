/*
 * Drives MainMenuGui through Play.Menu with clicks at its button pixels, following its state from
 * the fade-in (0) through the main menu (1) to options (2). The tests check drawn controls, logged
 * sounds, the loaded level and whether the frame loop still runs.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The main menu counts as shown when a button at x 800 reads the solo-game text.
    /// </summary>
    private static bool MainButtonsIn(MainMenuGui gui) => GUI.drawn.Exists(d => d.kind == "Button" && d.rect.x == 800 && d.text == gui.tm.GetText("sologame"));

    /// <summary>
    /// Waits out the fade, clicks (850, 447) and lets the 1.5 s slide finish, so the menu ends in
    /// state 2.
    /// </summary>
    private static MainMenuGui Options()
    {
        var gui = Play.Menu();
        Engine.Run(2.1f);
        Play.Click(850, 447);
        Engine.Run(1.5f);
        Assert.Equal(2, gui.state);
        return gui;
    }

    [Fact]
    public void FadeInEndsOnTheMainMenuAndSoloOrMultiplayerSetTheFlagAndLoadJS()
    {
        foreach (var multiplayer in new[] { false, true })
        {
            var gui = Play.Menu();
            Engine.Run(1.1f);
            Assert.Equal(0, gui.state);
            Engine.Run(1f);
            Assert.Equal(1, gui.state);
            Assert.True(MainButtonsIn(gui));
            // The flag starts opposite to the expected value, so the assertion proves that the
            // click set it.
            MainMenuGui.multiplayer = !multiplayer;
            Play.Click(850, multiplayer ? 370 : 300);
            Assert.Equal(multiplayer, MainMenuGui.multiplayer);
            Assert.Equal("JS", Engine.level);
        }
    }

    [Fact]
    public void ReturnEndsOnTheMainMenuAfterTheSlides()
    {
        var gui = Options();
        Play.Click(850, 517);
        Engine.Run(1.5f);
        Assert.Equal(1, gui.state);
        Assert.True(MainButtonsIn(gui));
    }

    [Fact]
    public void WithSoundsOffTheButtonsPlayNoSound()
    {
        var gui = Options();
        // The toggle at (950, 377) turns sounds off, which shows as the "no" label one frame
        // later, and the button at (850, 517) then logs nothing containing "sound".
        Play.Click(950, 377);
        Engine.Frame();
        Assert.Contains(GUI.drawn, d => d.kind == "Label" && d.text == gui.tm.GetText("no"));
        Assert.DoesNotContain("sound", Play.Log(() => Play.Click(850, 517)));
    }

    [Fact]
    public void WithAnimationsOffScreensSwitchAtOnce()
    {
        var gui = Options();
        // With animations toggled off at (950, 307), return reaches state 1 within 0.06 s.
        Play.Click(950, 307);
        Play.Click(850, 517);
        Engine.Run(0.06f);
        Assert.Equal(1, gui.state);
        Assert.True(MainButtonsIn(gui));
    }

    [Fact]
    public void QuitStopsTheFrameLoop()
    {
        Play.Menu();
        Engine.Run(2.1f);
        // In the main menu, (850, 517) is the quit button.
        Play.Click(850, 517);
        Assert.False(Engine.running);
    }
}
