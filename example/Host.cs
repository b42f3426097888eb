// The host's part, which Unity's editor and player do for the real game: it builds StartScene and
// Level1..Level17 in code, runs frames and turns typed lines into the engine's input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Runs commands from standard input until input ends or Application.Quit sets Engine.quit, and
    /// prints what each command returns.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Do(line));
        }
    }

    /// <summary>
    /// The builders are added only on the first call, so a later call just clears held keys and the
    /// quit flag and reloads StartScene.
    /// </summary>
    public static void Start()
    {
        if (Engine.scenes.Count == 0)
        {
            // Level1 to Level17 take build indexes 1 to 17 and share one builder.
            Engine.scenes.Add(("StartScene", Menu));
            for (int i = 1; i <= 17; i++)
            {
                Engine.scenes.Add(("Level" + i, Level));
            }
        }
        Engine.quit = false;
        Engine.keys.Clear();
        Engine.Load(0);
    }

    // Runs one input line and returns what it prints; each input takes one frame.
    public static string Do(string line)
    {
        // Splits into at most two words, so "press Main Camera" keeps the name Main Camera whole;
        // an empty line has no verb and ends as unknown.
        var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string verb = words.FirstOrDefault(), name = words.Length > 1 ? words[1] : "";
        // Objects keep creation order, so among same-named objects, such as the two Ground, the
        // one made last is chosen.
        var target = Engine.Active().LastOrDefault(g => g.name == name);
        var pointer = new PointerEventData();
        if (verb == "show")
        {
            // Runs no frame.
            return Show();
        }
        // Seconds become frames at 60 a second, so wait 0.5 runs 30 frames; it stops early if the
        // game quits.
        if (verb == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            for (int i = 0; i < Math.Round(seconds * 60) && !Engine.quit; i++)
            {
                Engine.Frame();
            }
            return "";
        }
        if (verb == "keydown" && Enum.TryParse<KeyCode>(name, out var key))
        {
            // keys is a set, so repeated keydowns and keyups are harmless.
            Engine.keys.Add(key);
        }
        else if (verb == "keyup" && Enum.TryParse(name, out key))
        {
            Engine.keys.Remove(key);
        }
        else if (verb == "click" && target && target.GetComponent<Button>())
        {
            Engine.Click(target.GetComponent<Button>());
        }
        else if (verb == "press" && target)
        {
            // Enter comes before down, as when a real pointer arrives and presses; handlers the
            // object lacks are skipped.
            target.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(pointer);
            target.GetComponent<IPointerDownHandler>()?.OnPointerDown(pointer);
        }
        else if (verb == "release" && target)
        {
            // The reverse of press.
            target.GetComponent<IPointerUpHandler>()?.OnPointerUp(pointer);
            target.GetComponent<IPointerExitHandler>()?.OnPointerExit(pointer);
        }
        else
        {
            // An unknown verb, a name with no active object or an unparsable value runs no frame.
            return "unknown line or name: " + line + "\n";
        }
        Engine.Frame();
        return "";
    }

    // The scene, each active object with where it is and what its components show, and the saved prefs.
    static string Show()
    {
        var scene = SceneManager.GetActiveScene();
        var text = new StringBuilder($"scene {scene.buildIndex} {scene.name}\n");
        foreach (var g in Engine.Active())
        {
            var p = g.transform.position;
            var image = g.GetComponent<Image>();
            var button = g.GetComponent<Button>();
            var sprite = g.GetComponent<SpriteRenderer>();
            var mesh = g.GetComponent<MeshRenderer>();
            var collider = g.GetComponent<Collider2D>();
            // Missing components give null; these and empty texts are dropped below.
            var parts = new[]
            {
                g.GetComponent<Text>()?.text,
                image ? $"image {image.sprite?.name} fill {image.fillAmount:0.00} alpha {image.color.a:0.00}" : null,
                button ? (button.interactable ? "interactable" : "locked") : null,
                sprite ? $"alpha {sprite.color.a:0.00}" : null,
                mesh ? $"offset {mesh.material.mainTextureOffset.x:0.00}" : null,
                collider ? (collider.enabled ? "collider on" : "collider off") : null,
                g.GetComponent<Animator>()?.ToString(),
                g.GetComponent<AudioSource>()?.ToString()
            };
            // For example "Player (0.00, -3.50)" followed by its parts joined by commas.
            text.AppendLine($"{g.name} ({p.x:0.00}, {p.y:0.00}) " + string.Join(", ", parts.Where(s => !string.IsNullOrEmpty(s))));
        }
        // Read straight from the prefs file, or none until something is saved.
        return text.AppendLine("PlayerPrefs: " + (File.Exists(Engine.prefsFile) ? string.Join(" ", File.ReadAllLines(Engine.prefsFile)) : "none")).ToString();
    }

    /// <summary>
    /// A sprite is just a name, which Show prints.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// The parent is set first, so x and y are world coordinates: GroundCheck at y -4 under Player
    /// at -3.5 gets local y -0.5.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        var g = new GameObject(name);
        if (parent != null)
        {
            Engine.Parent(g, parent);
        }
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// The Image makes Show print the button; a null onClick adds no listener.
    /// </summary>
    static GameObject Button(string name, GameObject parent, Action onClick)
    {
        var g = Make(name, 0, 0, parent);
        g.AddComponent<Image>();
        g.AddComponent<Button>().onClick.AddListener(onClick);
        return g;
    }

    /// <summary>
    /// Returns the object so calls can nest. below lowers the box, as for RockHead, whose 3 by 3
    /// trigger centred 2 under y -1 spans y -4.5 to -1.5.
    /// </summary>
    static GameObject Box(GameObject g, float width, float height, bool trigger = false, float below = 0)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        box.offset = new Vector2(0, -below);
        return g;
    }

    /// <summary>
    /// Returns the collider so a field can hold it.
    /// </summary>
    static CircleCollider2D Circle(GameObject g, float radius, bool trigger)
    {
        var circle = g.AddComponent<CircleCollider2D>();
        circle.radius = radius;
        circle.isTrigger = trigger;
        return circle;
    }

    static void Menu()
    {
        // Load wakes objects only after a builder returns, so fields set below are in place for
        // Awake.
        var ui = Make("UIManager").AddComponent<UIManager>();
        ui.startPanel = Make("startPanel");
        ui.LevelPanel = Make("LevelPanel");
        ui.installPanel = Make("installPanel");
        Button("Play", ui.startPanel, ui.OpenLevelPanel);
        Button("Settings", ui.startPanel, ui.OpenInstallPanel);
        Button("Quit", ui.startPanel, ui.Quit);
        // Buttons 1 to 17 hang under LevelManager in LevelPanel.
        var levels = Make("LevelManager", 0, 0, ui.LevelPanel);
        levels.AddComponent<LevelManager>();
        for (int i = 1; i <= 17; i++)
        {
            Button(i.ToString(), levels, null).AddComponent<LevelItem>();
        }
        Button("Back", ui.LevelPanel, ui.CloseLevelPanel);
        var audio = Make("AudioManager").AddComponent<AudioManager>();
        audio.audioSource = audio.gameObject.AddComponent<AudioSource>();
        audio.SoundButton = Button("Sound", ui.installPanel, audio.ControlAudio);
        audio.AudioOn = Art("AudioOn");
        audio.AudioOff = Art("AudioOff");
        Button("Unlock", ui.installPanel, ui.NextLevel);
        Button("Close", ui.installPanel, ui.CloseInstallPanel);
        // The panels are hidden last. Wake skips inactive objects, so what lies under these panels
        // wakes, and can be clicked, only once SetActive(true) shows it.
        ui.LevelPanel.SetActive(false);
        ui.installPanel.SetActive(false);
    }

    // One layout for every level. The player starts at x 0 on the ground: the door is to the right,
    // the spikes and then a pit with spikes in it to the left, the coin straight above; past the door come the
    // roadBlock, the trampoline, the rock head and the cannon, past the pit the fire and the saw.
    static void Level()
    {
        Make("Main Camera").AddComponent<Camera>();
        var background = Make("Background");
        background.AddComponent<MeshRenderer>();
        background.AddComponent<AnimationBack>().speed = new Vector2(0.1f, 0);
        // Layer 6 is Ground, matching the player's mask 1 << 6. The floors span x -50 to -10 and
        // -6 to 54, with tops at y -4, leaving a pit from -10 to -6.
        Box(Make("Ground", -30, -5), 40, 2).layer = 6;
        Box(Make("Ground", 24, -5), 60, 2).layer = 6;

        var canvas = Make("Canvas");
        var manager = Make("GameManager").AddComponent<GameManager>();
        manager.levelNumber = Make("Level", 0, 0, canvas).AddComponent<Text>();
        manager.pausePanel = Make("pausePanel", 0, 0, canvas);
        Button("Pause", canvas, manager.Pause);
        Button("Continue", manager.pausePanel, manager.Continue);
        Button("Menu", manager.pausePanel, manager.Back);
        Button("Quit", manager.pausePanel, manager.Quit);
        manager.pausePanel.SetActive(false);
        var fader = Make("SceneFader", 0, 0, canvas);
        fader.AddComponent<SceneFader>().blackImage = fader.AddComponent<Image>();
        var bar = Make("PowerBar", 0, 0, canvas);
        bar.AddComponent<Image>();
        bar.AddComponent<PowerBar>().Ptext = Make("P", 0, 0, bar).AddComponent<Text>();
        var fps = Make("FPS", 0, 0, canvas);
        fps.AddComponent<FPS>().textObj_fps = fps.AddComponent<Text>();
        Make("Left", 0, 0, canvas).AddComponent<LeftArrow>();
        Make("Right", 0, 0, canvas).AddComponent<RightArrow>();
        Make("Up", 0, 0, canvas).AddComponent<UpArrow>();

        // Its box spans y -4 to -3 and just touches the floor's top, which does not count as
        // overlap.
        var player = Box(Make("Player", 0, -3.5f), 1, 1);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>().gravityScale = 4;
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        var control = player.AddComponent<Player>();
        control.speed = 5;
        control.groundCheck = Make("GroundCheck", 0, -4, player).transform;
        control.GroundcollisionSize = new Vector2(0.8f, 0.2f);
        control.ground = 1 << 6;
        var echo = player.AddComponent<EchoTrigger>();
        echo.startTimeSpawns = 0.1f;
        // Once out of the scene, the echo is never woken or updated; only its copies are.
        echo.echo = Engine.Prefab(Make("Echo"));
        echo.echo.AddComponent<SpriteRenderer>();
        echo.echoPoint = Make("EchoPoint", 0, -3.5f, player).transform;
        echo.audioSource = player.AddComponent<AudioSource>();
        echo.audioClip = new[] { new AudioClip { name = "Pick" } };
        // Made without Make, at the origin with no parent.
        var indicator = new GameObject("Indicator");
        var follow = indicator.AddComponent<UiImage>();
        follow.gob3d = player.transform;
        follow.imageRec = indicator.AddComponent<RectTransform>();
        var boundary = player.AddComponent<CameraBoundary>();
        boundary.image = indicator.AddComponent<Image>();
        boundary.sprites = new[] { Art("ArrowUp"), Art("ArrowDown"), Art("NoArrow") };

        Box(Make("Door", 6, -3.5f), 1, 1, true).tag = "Door";
        // Straight above the player's start.
        var coin = Make("Coin", 0, 0);
        coin.tag = "Collections";
        Circle(coin, 0.5f, true);
        coin.AddComponent<Animator>();
        coin.AddComponent<Coin>().floatSpeed = 2;
        // Layer 7 is Traps; the second spikes, 4 wide at x -8, fill the pit floor.
        Box(Make("Spikes", -4, -3.75f), 1, 0.5f, true).layer = 7;
        Box(Make("Spikes", -8, -9), 4, 1, true).layer = 7;

        // A trigger spanning y -4 to 0, so walking past x 9 enters it; its Blocks are solid and on
        // the Ground layer.
        var road = Box(Make("roadBlock", 9, -2), 1, 4, true);
        road.AddComponent<SpriteRenderer>();
        var hidden = road.AddComponent<roadBlock>();
        hidden.ItSelf = road;
        hidden.alpha = 0.3f;
        hidden.target = new[] { Box(Make("Block", 10.5f, -1), 1, 1), Box(Make("Block", 11.5f, -1), 1, 1) };
        foreach (var block in hidden.target)
        {
            block.layer = 6;
            block.AddComponent<SpriteRenderer>();
        }
        var trampoline = Box(Make("Trampoline", 12, -4.25f), 1, 0.5f);
        trampoline.AddComponent<Animator>();
        trampoline.AddComponent<Trampoline>().jumpForce = 20;
        // Kinematic, so gravity is never added and solids never stop it; the lowered trigger
        // reaches the floor beneath it.
        var rock = Box(Box(Make("RockHead", 16, -1), 1.5f, 1.5f), 3, 3, true, 2);
        rock.AddComponent<Rigidbody2D>().isKinematic = true;
        rock.AddComponent<Animator>();
        rock.AddComponent<RockHead>();
        var cannon = Make("Cannon", 24, -3.5f);
        cannon.AddComponent<Animator>();
        var fire = cannon.AddComponent<Cannon>();
        fire.waitTime = 1;
        fire.PreparingTime = 2;
        // One unit left of the cannon.
        fire.firePoint = Make("firePoint", 23, -3.5f, cannon).transform;
        // Copies of the ball fall and stop on solids.
        fire.bulletToFire = Engine.Prefab(Make("CannonBall"));
        fire.bulletToFire.AddComponent<Rigidbody2D>();
        Circle(fire.bulletToFire, 0.25f, false);
        fire.bulletToFire.AddComponent<CannonBall>();

        var flames = Make("FirePlatform", -12, -3.5f);
        flames.layer = 7;
        flames.AddComponent<Animator>();
        var platform = flames.AddComponent<FirePlatform>();
        platform.coll = Circle(flames, 0.5f, true);
        platform.waitTime = 1;
        platform.fireTime = 2;
        var saw = Make("MovingSaw", -14, -3);
        saw.layer = 7;
        Circle(saw, 0.5f, true);
        var moving = saw.AddComponent<MovingSaw>();
        moving.speed = 2;
        // The first point is the saw's start.
        moving.movePos.AddRange(new[] { Make("Point", -14, -3), Make("Point", -18, -3), Make("Point", -16, -1) }.Select(g => g.transform));
    }
}
