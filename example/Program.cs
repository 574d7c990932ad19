// The start: an example host that does Unity's part for the game's scripts. It builds the scenes in
// code, as Unity's editor would have laid them out (textures, clips and prefabs are blank named
// placeholders), runs frames on the stand-in engine and reads commands, one a line (see README.md).
using System.Globalization;
using UnityEngine;

Engine.levels["Menu"] = Menu;
Engine.levels["JS"] = Game;
Engine.Begin("Menu");
string line;
while (Engine.running && (line = System.Console.ReadLine()) != null)
{
    var w = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
    float At(int i) => i < w.Length && float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN;
    var command = w.Length > 0 ? w[0] : "";
    float x = At(1), y = At(2), dx = At(4), dy = At(5);
    var point = !float.IsNaN(x) && !float.IsNaN(y);
    // Screen points are typed from the top left; the engine's input counts y from the bottom.
    if (command == "wait" && !float.IsNaN(x)) Engine.Run(x);
    else if ((command == "click" || command == "move") && point)
    {
        Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        Input.press = command == "click";
        Engine.Frame();
    }
    else if (command == "touch" && point && w.Length > 3 && System.Enum.TryParse(w[3], true, out TouchPhase phase))
    {
        Input.touches = new[]
        {
            new Touch
            {
                position = new Vector2(x, Screen.height - y), phase = phase, deltaTime = Engine.step,
                deltaPosition = float.IsNaN(dx) || float.IsNaN(dy) ? Vector2.zero : new Vector2(dx, -dy),
            },
        };
        Engine.Frame();
    }
    else if (command == "screen") Show();
    else System.Console.WriteLine("unknown command: " + line);
}

static void Show()
{
    foreach (var d in GUI.drawn) System.Console.WriteLine($"{d.kind} {d.rect} {d.text}");
    foreach (var o in Engine.objects)
    {
        var r = o.GetComponent<Renderer>();
        var a = o.GetComponent<AudioSource>();
        System.Console.WriteLine($"{o.name} at {o.transform.position} rotation {o.transform.rotation}"
            + (r != null ? $" colour {r.material.color}" : "") + (a != null ? System.FormattableString.Invariant($" pitch {a.pitch:F2}") : ""));
    }
}

static Texture2D Placeholder(string name) => new Texture2D { name = name };

static GameObject Thing(string name, float x, float y, float z)
{
    var o = new GameObject(name);
    o.transform.position = new Vector3(x, y, z);
    return o;
}

// A top-down camera over the origin, 50 pixels a world unit: world (x, z) is at screen pixel
// (512 + 50x, 300 - 50z) from the top left.
static void Camera() => Thing("Main Camera", 0, 20, 0).AddComponent<UnityEngine.Camera>();

static void Menu()
{
    Camera();
    var menu = new GameObject("Menu");
    menu.AddComponent<AudioSource>();
    var gui = menu.AddComponent<MainMenuGui>();
    gui.newSkin = new GUISkin();
    gui.logo = Placeholder("logo");
    gui.fadeOutTexture = Placeholder("fade");
    gui.BTSound = new AudioClip { name = "BTSound" };
    // A clickable object at pixel (162, 200) that slides OnePlayer in.
    var button = Thing("PlayButton", -7, 0, 2);
    button.AddComponent<Collider>().size = new Vector3(2, 0.2f, 1);
    button.AddComponent<ActionButton>().onePlayerButton = Thing("OnePlayer", -7, 0, -2);
    Thing("Globe", -4, 0, 0).AddComponent<AnimatedTextureUV>();
}

static void Game()
{
    Camera();
    new GameObject("Text").AddComponent<GUIText>();
    new GameObject("boat1");
    var piece = Engine.Prefab("GamePiece");
    piece.AddComponent<Renderer>();
    piece.AddComponent<Collider>().size = new Vector3(0.9f, 0.2f, 0.9f);
    piece.AddComponent<GamePieceJS>();
    // Cell (i, j) at pixel (112 + 50i, 500 - 50j), left of the shop window (x 575 to 1005).
    var board = Thing("GameBoard", -8, 0, -4).AddComponent<GameBoardJS>();
    board.state = 2;
    board.gamePiece = piece;
    board.touchzone = 575;
    board.tir2 = Placeholder("tir2");
    board.tir3 = Placeholder("tir3");
    board.tir4 = Placeholder("tir4");
    board.tir5 = Placeholder("tir5");
    var water = Thing("Water", 0, -1, 0);
    water.layer = 4;
    water.AddComponent<Collider>().size = new Vector3(200, 0.1f, 200);
    var splash = water.AddComponent<ClickSplash>();
    splash.splash = Engine.Prefab("Splash");
    splash.splashSound = Engine.Prefab("SplashSound");
    splash.splashSound.AddComponent<AudioSource>().clip = new AudioClip { name = "splash" };
    var pitch = splash.splashSound.AddComponent<RandomPitchAudio>();
    pitch.pitchMinimum = 0.8f;
    pitch.pitchMaximum = 1.2f;
    var rain = new GameObject("Rain").AddComponent<RainSplash>();
    rain.rainSplash = Engine.Prefab("RainDrop");
    rain.splashFreq = 2;
}
