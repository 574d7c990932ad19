/*
 * Scene registers a layout as a level and starts it, and Menu and Board build on it. Click and
 * Touch each set the input for one frame and run that frame, while Log wraps any of these to
 * capture what they print. MainMenuGui.multiplayer is static, so Board sets it before every scene
 * rather than inheriting it from an earlier test.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the stand-in engine as a host does: scenes laid out in code, input in screen pixels from
/// the top left, frames run.
/// </summary>
static class Play
{
    public static void Scene(System.Action build)
    {
        // The empty "JS" level lets menu tests switch to that level and read Engine.level without
        // building a board.
        Engine.levels["Test"] = build;
        Engine.levels["JS"] = () => { };
        Engine.Begin("Test");
    }

    public static MainMenuGui Menu()
    {
        MainMenuGui gui = null;
        Scene(() =>
        {
            var menu = new GameObject("Menu");
            menu.AddComponent<AudioSource>();
            gui = menu.AddComponent<MainMenuGui>();
            // Gives the buttons a clip to play through the AudioSource added beside the menu.
            gui.BTSound = new AudioClip { name = "click" };
        });
        return gui;
    }

    public static GameObject Thing(string name, float x, float z)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, 0, z);
        return o;
    }

    /// <summary>A top-down camera: world (x, z) is at pixel (512 + 50x, 300 - 50z).</summary>
    public static void Camera() => new GameObject("Camera").AddComponent<UnityEngine.Camera>().transform.position = new Vector3(0, 20, 0);

    public static void Click(float x, float y)
    {
        // Mouse input counts from the bottom left, so the top-left pixel y is flipped against
        // Screen.height.
        Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        Input.press = true;
        Engine.Frame();
    }

    public static void Touch(float x, float y, TouchPhase phase, float dy = 0)
    {
        // A single touch lasts one frame, and its deltaTime equals the frame step, so dy is the
        // movement over one step.
        Input.touches = new[] { new Touch { position = new Vector2(x, Screen.height - y), phase = phase, deltaPosition = new Vector2(0, dy), deltaTime = Engine.step } };
        Engine.Frame();
    }

    public static string Log(System.Action act)
    {
        var output = System.Console.Out;
        var log = new StringWriter();
        System.Console.SetOut(log);
        try
        {
            act();
        }
        finally
        {
            // Restored in finally, so that if act throws, later output still goes to the real
            // console and not to this writer.
            System.Console.SetOut(output);
        }
        return log.ToString();
    }

    /// <summary>Scene "JS" with the board at (-8, -4): cell (i, j) at pixel (112 + 50i, 500 - 50j).</summary>
    public static GameBoardJS Board(int state, bool multiplayer, float seconds = 0.04f)
    {
        GameBoardJS board = null;
        // Set before the scene is built, since the static value carries over from earlier tests.
        MainMenuGui.multiplayer = multiplayer;
        Scene(() =>
        {
            Camera();
            new GameObject("Text").AddComponent<GUIText>();
            // An empty boat1 is enough, because the board tests only look it up by name and read
            // its position.
            new GameObject("boat1");
            var piece = Engine.Prefab("GamePiece");
            piece.AddComponent<Renderer>();
            // A 0.9 by 0.9 collider on the one-unit cell pitch leaves a gap between neighbouring
            // pieces.
            piece.AddComponent<Collider>().size = new Vector3(0.9f, 0.2f, 0.9f);
            piece.AddComponent<GamePieceJS>();
            board = Thing("GameBoard", -8, -4).AddComponent<GameBoardJS>();
            board.state = state;
            board.gamePiece = piece;
            board.touchzone = 575;
        });
        // The default 0.04 s lets the board lay out before the caller acts, while 0 leaves that to
        // the caller's first input frame.
        Engine.Run(seconds);
        return board;
    }
}
