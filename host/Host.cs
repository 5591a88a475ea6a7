// The start: does the engine's part for the game's scripts. It builds scene 0 "MainMenu" and scene 1
// "Game" as their scene files would, loads scene 0, then reads one command a line from standard
// input: click NAME, key Escape, wait SECONDS, show, kill [N], score N, hostage, family.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Runs the menu scene, then passes each line of standard input to Command. The loop ends at
    /// end of input, or once Application.Quit has set quitRequested during a frame, so no later
    /// line is read.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Start()
    {
        // Cleared first so that a second call, after a run that quit, starts a fresh session.
        // Register overwrites any builder already kept for an index.
        Application.quitRequested = false;
        SceneManager.Register(0, "MainMenu", MainMenu);
        SceneManager.Register(1, "Game", Game);
        // This call happens outside a frame, so LoadScene loads at once: the MainMenu builder
        // runs, then Awake on every behaviour and Start on the active ones.
        SceneManager.LoadScene(0);
    }

    public static void Command(string line)
    {
        // Runs of spaces collapse, so an empty line gives no words, FirstOrDefault returns null
        // and nothing happens. Only the second word is kept as the argument; any further words are
        // ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : null;
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "click":
                // Only active objects are searched, and the first one with a Button and the given
                // name wins. A missing or non-interactable button still costs a frame with no
                // input, so time moves on by one step.
                Button button = Engine.Active().Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.gameObject.name == arg);
                if (button == null) Console.WriteLine("no active button " + arg);
                // The click is the frame's input, so it runs after Start and before Update, and a
                // scene load it asks for waits until the frame ends.
                Engine.Frame(button != null && button.interactable ? button.onClick.Invoke : null);
                break;
            case "key":
                // Enum.Parse throws on a missing or unknown key name. The key counts as down for
                // this one frame only, since Frame resets it to None.
                Engine.PressKey(Enum.Parse<KeyCode>(arg));
                Engine.Frame();
                break;
            case "wait":
                // Seconds become 0.1 s frames, rounded: "wait 1.5" runs 15 frames and "wait 0.04"
                // runs none. The count is fixed, so while Time.timeScale is 0 the frames still run
                // but game time stands still. A quit ends the wait early.
                for (int n = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 10); n > 0 && !Application.quitRequested; n--)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                Show();
                break;
            // What other scripts of the game do: kills, score events, the rescue triggers.
            case "kill":
                // These commands change the game's static state between frames, so scripts see the
                // change from the next frame on. "kill" alone counts one; "kill 3" adds three.
                GameManager.count += arg == null ? 1 : int.Parse(arg);
                break;
            case "score":
                GameManager.Instance.AddScore(int.Parse(arg));
                break;
            case "hostage":
                GameManager.hostageTrigger = true;
                break;
            case "family":
                GameManager.familyTigger = true;
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>Names the active objects, then the texts, slider values and switched-off audio among them.</summary>
    static void Show()
    {
        // The Game scene's spawn markers are tagged Respawn and are left out. Objects are listed
        // in the order they were created.
        var shown = Engine.Active().Where(g => g.tag != "Respawn").ToList();
        Console.WriteLine("shown: " + string.Join(" ", shown.Select(g => g.name)));
        foreach (GameObject g in shown)
        {
            // One object may print up to three lines; its audio is reported only when the source
            // is disabled.
            if (g.GetComponent<Text>() is Text text) Console.WriteLine(g.name + ": " + text.text);
            if (g.GetComponent<Slider>() is Slider slider) Console.WriteLine(g.name + ": " + slider.value);
            if (g.GetComponent<AudioSource>() is AudioSource audio && !audio.enabled) Console.WriteLine(g.name + ": audio off");
        }
    }

    static void MainMenu()
    {
        // Each Add makes a separate, active object with the given name that holds one component;
        // NewObject calls passed false start hidden.
        mainmenuManager menu = Add<mainmenuManager>("mainmenuManager");
        menu.Startpanel = NewObject("Startpanel");
        menu.Quitpanel = NewObject("Quitpanel", false);
        menu.levelSelection = NewObject("levelSelection", false);
        menu.Loadingpanel = NewObject("Loadingpanel", false);
        menu.Settings = NewObject("Settings", false);
        menu.playerselection = NewObject("playerselection", false);
        menu.players = Objects("players", 3, false);
        menu.Cam1 = NewObject("Cam1");
        menu.cam2 = NewObject("cam2", false);
        menu.ButtonBtn = NewObject("ButtonBtn", false);
        menu.tap = Add<AudioSource>("tap");
        menu.ads = Add<adsJD>("ads");
        menu.SoundOn = new Sprite { name = "SoundOn" };
        menu.SoundOff = new Sprite { name = "SoundOff" };
        // SoundsBtn calls menu.Sounds on a click and gets an Image that starts with the SoundOn
        // sprite.
        menu.SoundsBtn = Button("SoundsBtn", menu.Sounds).gameObject;
        menu.SoundsBtn.AddComponent<Image>().sprite = menu.SoundOn;

        LevelLoader loader = Add<LevelLoader>("LoadingScript");
        menu.LoadingScript = loader.gameObject;
        loader.LoadingScreen = NewObject("LoadingScreen", false);
        loader.Slider = Add<Slider>("Slider");
        loader.Progresstext = Add<Text>("Progresstext");
        // The chained assignment parents both the slider and the text to LoadingScreen, which
        // starts inactive, so both stay out of Active() until LoadingScreen is switched on.
        loader.Slider.transform.parent = loader.Progresstext.transform.parent = loader.LoadingScreen.transform;
        // The menu and the loader share one AudioSource.
        loader.tap = menu.tap;

        // Level buttons past the first start locked, as in the scene; Start unlocks them.
        menu.LvlBtn = new GameObject[20];
        for (int n = 0; n < menu.LvlBtn.Length; n++)
        {
            // Copied on each pass because the lambda would otherwise capture the single loop
            // variable, and every button would see its final value, 20.
            int level = n;
            // A click first hands the level index to the menu, then asks the loader for build
            // index 1, the Game scene.
            Button button = Button("LvlBtn" + n, () => { menu.LevelSelection(level); loader.LoadLevel(1); });
            button.interactable = n == 0;
            menu.LvlBtn[n] = button.gameObject;
        }
        // Each name becomes a button of that name whose click calls the parameterless method of
        // the same name on menu; Delegate.CreateDelegate throws if there is no such method.
        Buttons(menu, "Play", "settings", "Quit", "yesQuit", "NOQuit", "back", "BackonGui", "link", "FacebookLink",
            "Selectplayer", "Nextplayer", "Previus", "ConnectMP");

        // Left over from the multiplayer mode; LevelLoader removes them before a level loads.
        NewObject("HelipadEscapeGame");
        NewObject("DemoGUI");
        // Tagged Player, so FindWithTag("Player") finds it while it is active.
        NewObject("Player", true, "Player");
    }

    static void Game()
    {
        GameManager game = Add<GameManager>("GameManager");
        // These are panel0 to panel7, all hidden at the start.
        GameObject[] panel = Objects("panel", 8, false);
        // Set fills private fields by reflection; public fields are assigned directly further
        // down.
        Set(game, "panel", panel);
        Set(game, "hideobject", Objects("hideobject", 2));
        Set(game, "controlfreak", NewObject("controlfreak"));
        Set(game, "player", NewObject("player"));
        Slider health = Add<Slider>("HealthBar");
        // The health bar starts full; Slider keeps its value between 0 and 1.
        health.value = 1;
        Set(game, "HealthBar", health);

        game.FPSWeapon = NewObject("FPSWeapon");
        PlayerWeapons weapons = game.FPSWeapon.AddComponent<PlayerWeapons>();
        weapons.weapons = Objects("gunads", 6);
        foreach (GameObject gun in weapons.weapons)
        {
            // Each gun is parented to FPSWeapon, so hiding FPSWeapon hides every gun through
            // activeInHierarchy, whatever each gun's own flag says.
            gun.transform.parent = game.FPSWeapon.transform;
            // The audio of every gun starts disabled.
            gun.AddComponent<AudioSource>().enabled = false;
        }
        // The same array goes to PlayerWeapons.weapons and to GameManager's gunads field, so a
        // change made through one shows through the other.
        Set(game, "gunads", weapons.weapons);

        game.mins = Add<Text>("mins");
        game.secs = Add<Text>("secs");
        game.MilliSecs = Add<Text>("MilliSecs");
        game.scoreText = Add<Text>("scoreText");
        game.fpscam = NewObject("fpscam");
        game.cam1 = NewObject("cam1");
        game.SecurityCam = NewObject("SecurityCam");
        game.cam2fm = NewObject("cam2fm");
        game.fpsplayer = NewObject("fpsplayer");
        game.tower = NewObject("tower");
        // Enimes0 and Enimes1 start active and Enimes2 starts hidden; all three are tagged Flesh.
        game.Enimes = new[] { NewObject("Enimes0", true, "Flesh"), NewObject("Enimes1", true, "Flesh"), NewObject("Enimes2", false, "Flesh") };

        // Prefabs stay inactive, so that only their copies are found.
        game.laptop = NewObject("laptop", false, "Metal");
        game.hostage = NewObject("hostage", false, "hostag1");
        game.hostage2 = NewObject("hostage2", false);
        game.hostage3 = NewObject("hostage3", false);
        game.hostage4 = NewObject("hostage4", false);
        game.hostage5 = NewObject("hostage5", false);
        game.Mine = NewObject("Mine", false);

        // Spawn markers, tagged Respawn; show leaves them out.
        game.objects = Markers("objects", 1);
        // Each marker sits at x equal to its index: p0 to p31 at x 0 to 31, and playerpos0 to
        // playerpos19 at x 0 to 19.
        game.p = Markers("p", 32);
        game.playerpos = Markers("playerpos", 20);

        game.btn = Add<AudioSource>("btn");
        game.AudioEndGame = Add<AudioSource>("AudioEndGame");
        game.AudioFalided = Add<AudioSource>("AudioFalided");
        game.Audiowinlevel = Add<AudioSource>("Audiowinlevel");
        game.ad = Add<adsJD>("ad");
        // The skip button calls SkipLevelbtn and starts hidden.
        game.skiplevel = Button("skiplevel", game.SkipLevelbtn).gameObject;
        game.skiplevel.SetActive(false);
        Buttons(game, "LetGo", "Pause", "Resume", "Restart", "Nextlevel", "MainMenu", "HealthFunc", "weaponselect");
    }

    /// <summary>
    /// The GameObject constructor adds the object to the current scene, so every object built here
    /// belongs to the scene being loaded.
    /// </summary>
    static GameObject NewObject(string name, bool active = true, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Each name is the field name plus an index from 0: Objects("panel", 8) gives panel0 to
    /// panel7.
    /// </summary>
    static GameObject[] Objects(string field, int count, bool active = true)
    {
        return Enumerable.Range(0, count).Select(n => NewObject(field + n, active)).ToArray();
    }

    static GameObject[] Markers(string field, int count)
    {
        // Markers are always active, whatever the other objects are.
        GameObject[] markers = Objects(field, count);
        for (int n = 0; n < count; n++)
        {
            markers[n].tag = "Respawn";
            markers[n].transform.position = new Vector3(n, 0, 0);
        }
        return markers;
    }

    /// <summary>
    /// The new object is active and Untagged, and it holds its Transform and one component of type
    /// T.
    /// </summary>
    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    static Button Button(string name, UnityAction click)
    {
        Button button = Add<Button>(name);
        button.onClick.AddListener(click);
        return button;
    }

    static void Buttons(MonoBehaviour target, params string[] methods)
    {
        foreach (string method in methods)
        {
            Button(method, (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method));
        }
    }

    /// <summary>Fills a private [SerializeField] field, as Unity's scene loader does.</summary>
    static void Set(object target, string field, object value)
    {
        // GetField with NonPublic finds only a non-public instance field; a wrong name gives null,
        // and SetValue then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
