// The start: it plays the engine's part, builds the menu (scene 0) and the game (scene 1) as their
// scene files would, and reads the player's commands (README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Start runs first so the scene list exists before any command. The loop's first pass runs an
    /// empty line, which matches no command and only prints the objects of scene 0. The loop stops
    /// when ReadLine gives null at end of input.
    /// </summary>
    public static void Main()
    {
        Start();
        for (var line = ""; line != null; line = Console.ReadLine()) Run(line);
    }

    public static void Start()
    {
        // The list's order is the scene index, so index 0 is the menu and index 1 the game.
        Engine.scenes = new() { MenuScene, GameScene };
        SceneManager.LoadScene(0);
    }

    // One command, then the active objects: name, x, y, text or clickability.
    public static void Run(string line)
    {
        var words = line.Split(' ');
        Console.WriteLine("> " + line);
        // A tap needs no argument and plays one frame with the tap held; every other command needs
        // two words, and a shorter line only prints the listing. A wait is turned into whole
        // frames of 0.02 s, so "wait 0.04" plays 2 frames and "wait 1" plays 50. An ad result name
        // that ShowResult lacks makes Enum.Parse throw.
        if (words[0] == "tap") Engine.Frame(true);
        else if (words.Length < 2) { }
        else if (words[0] == "wait")
            for (var i = Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.frameSeconds); i > 0; i--) Engine.Frame();
        else if (words[0] == "ad") Advertisement.End(Enum.Parse<ShowResult>(words[1]));
        else if (GameObject.Find(words[0]) is { } target) target.SendMessage(words[1]);
        else Console.WriteLine("no active object is named " + words[0]);
        // Only objects active in their hierarchy are listed, in creation order, so an object under
        // an inactive parent is hidden too.
        foreach (var g in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var p = g.transform.position;
            // A Text prints its text and a Button its interactable flag, right after the position;
            // "Ok 0 0 False" is the Ok button at the origin, not clickable yet.
            Console.WriteLine($"  {g.name} {p.x:0.##} {p.y:0.##} {g.GetComponent<Text>()?.text}{g.GetComponent<Button>()?.interactable}");
        }
    }

    static void MenuScene()
    {
        var menu = Add<Menu>("Menu");
        menu.playButton = menu.gameObject.AddComponent<Button>();
        menu.fader = Add<AnimationEvent>("Fader", active: false).gameObject.AddComponent<Animator>();
        var intro = Add<AnimationEvent>("Title");
        intro.title = intro.gameObject.AddComponent<RectTransform>();
        intro.tap = Clip("tap", 0.2f);
        intro.audioSource = intro.gameObject.AddComponent<AudioSource>();
    }

    static void GameScene()
    {
        var h = Add<Hammer>("Hammer");
        var hammer = h.gameObject;
        h.rb = hammer.AddComponent<Rigidbody>();
        h.rb.isKinematic = true;
        h.audioSource = hammer.AddComponent<AudioSource>();
        h.hammer = hammer.AddComponent<Animator>();
        // The stub Animator multiplies speed by this float, which starts at 0, so the hammer's
        // animation stands still until Direction is set.
        h.hammer.speedParameter = "Direction";
        h.go0 = Part("Head", h.transform);
        h.go1 = Part("Handle", h.transform);
        h.go0.transform.eulerAngles = new Vector3(0, 0, 325);
        h.jump = Clip("jump", 0.3f);
        h.point = Clip("point", 0.4f);
        h.ambientSound = Add<AudioSource>("Ambience");
        h.ambientSound.clip = Clip("ambience", 60);
        h.scoreText = Add<Text>("Score");
        h.scoreText.text = "0";
        h.failLight = Make("FailLight").transform;

        var events = Add<AnimationEvent>("GameOver", active: false);
        var panel = events.transform;
        h.gameOverPanel = events.gameObject;
        h.gameOver = h.gameOverPanel.AddComponent<Animator>();
        // Disabled, this Animator's normalized time stays put until it is enabled again.
        h.gameOver.enabled = false;
        h.scorePanel = Add<Text>("ScorePanel", panel);
        h.bestScorePanel = Add<Text>("BestPanel", panel);
        h.newScore = Make("NewScore", panel, false);
        // The hammer and the game-over events hold the same Ok button, which starts not clickable.
        h.okButton = events.okButton = Add<Button>("Ok", panel);
        h.okButton.interactable = false;
        // The panel's events play through the hammer's AudioSource and reuse its jump clip.
        events.audioSource = h.audioSource;
        events.jump = h.jump;
        events.fail = Clip("fail", 0.5f);
        events.lift = Clip("lift", 0.5f);
        events.score = h.scoreText.gameObject;
        h.fader = Add<AnimationEvent>("Fader").gameObject.AddComponent<Animator>();

        var camera = Add<Camera>("Camera");
        camera.transform.position = new Vector3(2, 0, -10);
        camera.gameObject.AddComponent<CameraMove>().hammer = h.transform;
        // The press pair and the tunnel start inactive, so they neither run nor appear in the
        // listing.
        var pair = Add<DegeneratorPress>("Presses", active: false);
        pair.press = Make("Press", pair.transform).transform;
        var presses = Add<GeneratorPress>("GeneratorPress");
        presses.cam = camera.transform;
        presses.press = pair.gameObject;
        var tunnels = Add<GeneratorTunnel>("GeneratorTunnel");
        tunnels.cam = camera.transform;
        tunnels.tunnel = Add<DegeneratorTunnel>("Tunnel", active: false).gameObject;
    }

    /// <summary>
    /// Each GameObject adds itself to Engine.objects when constructed, so making one is enough for
    /// it to run and be listed.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.SetActive(active);
        if (parent != null) g.transform.SetParent(parent);
        return g;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    /// <summary>
    /// Each part gets its own AudioSource, so each part's isPlaying is tracked apart from the
    /// other's.
    /// </summary>
    static GameObject Part(string name, Transform hammer)
    {
        var sound = Add<HammerSound>(name, hammer);
        sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.collision = Clip("hit", 0.5f);
        return sound.gameObject;
    }

    /// <summary>
    /// The length counts, since AudioSource.isPlaying stays true for that many seconds after
    /// PlayOneShot.
    /// </summary>
    static AudioClip Clip(string name, float length) => new() { name = name, length = length };
}
