/*
 * Exercises game rules in three ways: the computer's fleet layout and targeting straight through
 * AIObject, language switching through TextManager, and board and shop input through scenes built
 * by Play.Board, with clicks and touches given in screen pixels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void ComputerFleetIsFiveStraightShipsMatchingTheirPositions()
    {
        var ai = new AIObject();
        var grid = ai.setupPlayer();
        // Each tuple is (ship length, x, y, rotation), and the lengths run from one to five.
        var ships = new[] { (1, ai.posx1, ai.posy1, ai.rot1), (2, ai.posx2, ai.posy2, ai.rot2), (3, ai.posx3, ai.posy3, ai.rot3), (4, ai.posx4, ai.posy4, ai.rot4), (5, ai.posx5, ai.posy5, ai.rot5) };
        foreach (var (length, x, y, rot) in ships)
        {
            // A ship of length n is drawn by writing n into its cells, so exactly n cells may hold
            // that value.
            Assert.Equal(length, grid.Cast<int>().Count(c => c == length));
            // Rotation 0 runs the ship toward lower y and any other value toward higher x: length
            // 3 at (4, 6) with rotation 0 covers (4, 6), (4, 5) and (4, 4).
            for (var k = 0; k < length; k++) Assert.Equal(length, rot == 0 ? grid[x, y - k] : grid[x + k, y]);
        }
    }

    [Fact]
    public void FireCpuExtendsALineOfHitsElseAnOpenNeighbourElseAnyOpenCell()
    {
        int[] Fire(int[,] grid)
        {
            // A fresh AIObject per shot keeps the three cases apart, and the returned pair is cast
            // to int for comparison.
            var a = new AIObject().FireCPU(grid);
            return new[] { (int)a[0], (int)a[1] };
        }
        var line = new int[9, 9];
        // Here 1 marks a hit and 2 a cell already fired at, so two hits stacked at (2, 3) and (2,
        // 4) must be extended to (2, 2).
        line[2, 3] = line[2, 4] = 1;
        Assert.Equal(new[] { 2, 2 }, Fire(line));
        var single = new int[9, 9];
        single[4, 4] = 1;
        // A lone hit at (4, 4) whose lower neighbour is spent must lead to (4, 5).
        single[4, 3] = 2;
        Assert.Equal(new[] { 4, 5 }, Fire(single));
        var full = new int[9, 9];
        for (var i = 0; i < 9; i++) for (var j = 0; j < 9; j++) full[i, j] = 2;
        // With every other cell spent, (7, 1) is the only choice left.
        full[7, 1] = 0;
        Assert.Equal(new[] { 7, 1 }, Fire(full));
    }

    [Fact]
    public void SwitchingLanguageChangesTextsAndAnUnknownLanguageGivesEnglish()
    {
        var tm = new TextManager();
        tm.LoadLanguage("English");
        Assert.Equal("Quit", tm.GetText("quit"));
        // From English the next language gives "Quitter", and one more step returns to English, so
        // the cycle from English has two entries.
        tm.nextLanguage(true);
        tm.LoadLanguage(tm.lang);
        Assert.Equal("Quitter", tm.GetText("quit"));
        tm.nextLanguage(true);
        Assert.Equal("English", tm.lang);
        tm.LoadLanguage("Unknown");
        Assert.Equal("Return", tm.GetText("return"));
    }

    [Fact]
    public void ClickOnAPieceMovesBoat1ThereAndRecordsTheCell()
    {
        // The click lands in the frame that lays out the board.
        var board = Play.Board(2, false, 0);
        // Pixel (262, 250) is cell (3, 5), which lies at world (-5, 1) from the board origin (-8,
        // -4), and boat1 is raised to y 0.5 there.
        Play.Click(112 + 50 * 3, 500 - 50 * 5);
        Assert.Equal(new Vector3(-5, 0.5f, 1), GameObject.Find("boat1").transform.position);
        Assert.Equal((3, 5), (board.boat.posx, board.boat.posy));
    }

    [Fact]
    public void TouchOrClickOnAPieceMovesBoat1InState2AndNotInState0()
    {
        // Pixel (112, 500) is cell (0, 0) and (162, 500) is cell (1, 0). In state 2 boat1 follows
        // each input, while in state 0 it stays put.
        foreach (var state in new[] { 0, 2 })
        {
            Play.Board(state, false);
            Play.Touch(112, 500, TouchPhase.Began);
            Assert.Equal(state == 2, GameObject.Find("boat1").transform.position == new Vector3(-8, 0.5f, -4));
            Play.Click(162, 500);
            Assert.Equal(state == 2, GameObject.Find("boat1").transform.position == new Vector3(-7, 0.5f, -4));
        }
    }

    [Fact]
    public void SoloGameSetsUpTheComputerFleetAndMultiplayerNone()
    {
        var solo = Play.Board(0, false);
        // Fifteen nonzero cells is the sum of the ship lengths one to five.
        Assert.Equal(15, solo.cpuGrid.Cast<int>().Count(c => c != 0));
        Assert.Null(Play.Board(0, true).cpu);
    }

    [Fact]
    public void ShopTapSelectsARowDragScrollsAndReleaseGlides()
    {
        var shop = Play.Board(0, false).boutique;
        var log = Play.Log(() =>
        {
            // A touch that begins and ends in place counts as a tap and logs the row under it.
            Play.Touch(700, 165, TouchPhase.Began);
            Play.Touch(700, 165, TouchPhase.Ended);
        });
        Assert.Contains("Player selected row 2", log);
        log = Play.Log(() =>
        {
            Play.Touch(700, 300, TouchPhase.Began);
            // A 20-pixel drag scrolls by 20 and must not select a row, and after release the list
            // keeps gliding past 100 within 0.1 s.
            Play.Touch(700, 280, TouchPhase.Moved, 20);
            Play.Touch(700, 260, TouchPhase.Ended, 20);
        });
        Assert.DoesNotContain("selected row", log);
        Assert.Equal(20, shop.scrollPosition.y);
        Engine.Run(0.1f);
        Assert.True(shop.scrollPosition.y > 100);
    }

    [Fact]
    public void ShopGlideSlowsToRestOverTheWholeInertiaDuration()
    {
        var shop = Play.Board(0, false).boutique;
        Play.Touch(700, 300, TouchPhase.Began);
        Play.Touch(700, 280, TouchPhase.Moved, 20);
        Play.Touch(700, 260, TouchPhase.Ended, 20);
        // The glide is still rising between 0.4 s and 0.46 s after release, has stopped by 0.52 s,
        // and stays unchanged 0.2 s later.
        Engine.Run(0.4f);
        var late = shop.scrollPosition.y;
        Engine.Run(0.06f);
        Assert.True(shop.scrollPosition.y > late);
        Engine.Run(0.06f);
        var rest = shop.scrollPosition.y;
        Engine.Run(0.2f);
        Assert.Equal(rest, shop.scrollPosition.y);
    }
}
