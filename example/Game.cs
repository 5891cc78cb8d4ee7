// The start: plays the host's part for the game's scripts. It builds the scene with the values an
// inspector would set, runs a frame, then takes lines from standard input and prints what the screen
// shows after each. The tests build and drive the same scene through this class.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Seconds per simulated frame; Load and the "frames" command pass it to every frame, and the
    /// tests derive expected positions from it (30 frames make 0.5 s).
    /// </summary>
    public const float Frame = 1 / 60f;

    public static void Main(string[] args)
    {
        // An optional first argument seeds the saved coins before the scene loads; a non-number
        // makes int.Parse throw here, outside the loop's try, and the program stops.
        if (args.Length > 0)
            PlayerPrefs.SetInt("Coins", int.Parse(args[0]));
        // Load runs one frame, so each script's Start has run before the first screen is printed.
        Load();
        Console.WriteLine(Show());
        string line;
        // Reads until standard input ends (ReadLine gives null); every line, blank ones too, is
        // followed by a fresh screen.
        while ((line = Console.ReadLine()) != null)
        {
            // A bad line, such as an unknown object, a missing word or a number that does not
            // parse, prints its message and the loop goes on with the next line.
            try
            {
                Do(line);
                Console.WriteLine(Show());
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    public static void Load()
    {
        // Objects not kept by DontDestroyOnLoad are destroyed first, so a reload leaves one fresh
        // copy of each scene object besides the kept ones.
        Host.LoadScene(Build);
        // The single frame runs Start on the scripts of active objects, after Build has set all
        // their fields.
        Host.RunFrames(1, Frame);
    }

    // "OBJECT METHOD" clicks, "frames N", "velocity X Y" (as the physics would set it), "reload".
    public static void Do(string line)
    {
        // RemoveEmptyEntries tolerates runs of spaces; an empty or all-space line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // The first word picks the command and one word too few throws IndexOutOfRangeException;
        // "velocity" needs the Player object active, as FindGameObjectWithTag skips inactive ones;
        // any other first word is an object name, looked up among active objects only, and the
        // second word is sent to every component on it.
        if (words[0] == "frames")
            Host.RunFrames(int.Parse(words[1]), Frame);
        else if (words[0] == "velocity")
            GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().velocity = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
        else if (words[0] == "reload")
            Load();
        else
            (GameObject.Find(words[0]) ?? throw new ArgumentException("no object " + words[0])).transform.SendMessage(words[1]);
    }

    /// <summary>
    /// The parent is set before the active flag; an object made inactive gets no Awake for
    /// components added to it later, as AddComponent runs Awake only on active objects.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }
    /// <summary>
    /// Makes name0 to name(count-1) with only index 0 active, and that only when firstActive:
    /// Row("Bike", 5, true) gives Bike0 shown and Bike1 to Bike4 hidden.
    /// </summary>
    static GameObject[] Row(string name, int count, bool firstActive) =>
        Enumerable.Range(0, count).Select(i => Make(name + i, null, firstActive && i == 0)).ToArray();
    static Button MakeButton(string name, GameObject parent = null)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }
    /// <summary>
    /// The "Next" label becomes a Text child of the button, where Show and the tests read it
    /// through GetComponentInChildren; the lock image starts transparent, alpha 0.
    /// </summary>
    static Image MakeLock(string name, Button next)
    {
        Make(name + "Label", next.gameObject).AddComponent<Text>().text = "Next";
        Image image = Make(name).AddComponent<Image>();
        image.color = new Color(1, 1, 1, 0);
        return image;
    }

    // The scene, with bike 0 and rider 0 shown and owned.
    static void Build()
    {
        // Each script's Awake runs inside AddComponent, before the lines after it set its fields;
        // those fields are all set by the time Start runs in the frame Load runs next.
        GameObject garage = Make("Garage");
        RidersBike rb = garage.AddComponent<RidersBike>();
        rb.Bikes = Row("Bike", 5, true);
        rb.BikesFinal = Row("BikeFinal", 5, false);
        rb.Riders = Row("Rider", 5, true);
        rb.BikesUI = Make("BikesUI");
        rb.RiderUI = Make("RiderUI", null, false);
        rb.NextButton = MakeButton("NextButton");
        rb.NextButton2 = MakeButton("NextButton2");
        rb.Lock = MakeLock("Lock", rb.NextButton);
        rb.Lock2 = MakeLock("Lock2", rb.NextButton2);
        // Prices go by index, matching the five bikes and five riders; index 0 costs nothing.
        rb.bPrices = new[] { 0, 500, 1000, 2000, 3000 };
        rb.rPrices = new[] { 0, 300, 600, 900, 1200 };
        MissionsUI missions = garage.AddComponent<MissionsUI>();
        // Nine mission markers start hidden; MissionsUI.Start shows those whose saved flag M0 to
        // M8 is true.
        missions.Done = Row("MissionDone", 9, false);
        // MissionsUI gets the same rider screen object as RidersBike, so LoadMissions hides the
        // screen the garage opened.
        missions.RiderUI = rb.RiderUI;
        missions.MissionUI = Make("MissionsUI", null, false);
        Make("CoinsText").AddComponent<Text>();

        GameObject sound = Make("Sound");
        // Music is a child of Sound, so it is kept across a reload with its parent, as Kept checks
        // parents.
        Make("Music", sound).AddComponent<AudioSource>();
        SoundControl sc = sound.AddComponent<SoundControl>();
        sc.fxButton = MakeButton("FxButton", sound);
        sc.mcsButton = MakeButton("MusicButton", sound);
        sound.AddComponent<MySingleton>();

        SettingPanelControll settings = Make("Settings").AddComponent<SettingPanelControll>();
        settings.panel1 = Make("Panel1").AddComponent<Animator>();
        settings.panel2 = Make("Panel2").AddComponent<Animator>();
        Make("Timer").AddComponent<TimeCalculator>().MText = Make("TimerText").AddComponent<Text>();
        SpeedMeter meter = Make("SpeedMeter").AddComponent<SpeedMeter>();
        meter.Needle = Make("Needle");
        // Adding a RectTransform replaces the needle's plain Transform, so transform now refers to
        // it.
        meter.Needle.AddComponent<RectTransform>();
        GameObject player = Make("Player");
        // The tag is how Do's "velocity" command finds the player.
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        Make("Background").AddComponent<Scrolling>().Speed = -2;
        UIAnimation banner = Make("MissionBanner").AddComponent<UIAnimation>();
        banner.Obj = Make("Banner");
        // The banner starts at y 200, equal to From; ShowMission eases it toward To, 0.
        banner.Obj.AddComponent<RectTransform>().position = new Vector3(0, 200, 0);
        banner.From = 200;
        banner.To = 0;
        banner.Speed = 3;
    }

    /// <summary>
    /// Indices of the active objects in a row, comma-joined: only Bikes[1] active gives "1", none
    /// gives an empty string.
    /// </summary>
    static string Shown(GameObject[] row) => string.Join(",", Enumerable.Range(0, row.Length).Where(i => row[i].activeSelf));
    /// <summary>
    /// Finds only active objects; an inactive or missing name gives a NullReferenceException.
    /// </summary>
    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static string Show()
    {
        RidersBike rb = Find<RidersBike>("Garage");
        MissionsUI missions = Find<MissionsUI>("Garage");
        // Lists which of the three screens are active, joined with "+", in the order bikes,
        // riders, missions.
        string screen = string.Join("+", new[] { rb.BikesUI, rb.RiderUI, missions.MissionUI }.Where(g => g.activeSelf).Select(g => g.name));
        // rb.Bike being true selects the bike browser's button and lock, false the rider
        // browser's.
        Button next = rb.Bike ? rb.NextButton : rb.NextButton2;
        Image lockImage = rb.Bike ? rb.Lock : rb.Lock2;
        SoundControl sound = Find<SoundControl>("Sound");
        SettingPanelControll settings = Find<SettingPanelControll>("Settings");
        // panel1's state is null until an animation plays and prints as "-"; the Sound count takes
        // every loaded object, showing whether a reload left more than one.
        return $"screen {screen}; bikes shown [{Shown(rb.Bikes)}] final [{Shown(rb.BikesFinal)}] riders shown [{Shown(rb.Riders)}]; "
            + $"{next.GetComponentInChildren<Text>().text} (lock alpha {lockImage.color.a}); coins {PlayerPrefs.GetInt("Coins")} (CoinsText \"{Find<Text>("CoinsText").text}\"); "
            + $"missions done [{Shown(missions.Done)}]\n  fx {sound.fx}, music {sound.music}, playing {sound.Music.isPlaying}, volume {sound.Music.volume}; "
            + $"panel {settings.panel1.state ?? "-"} speed {settings.panel1.speed}; timer \"{Find<TimeCalculator>("Timer").MText.text}\"; "
            + $"needle x {Find<SpeedMeter>("SpeedMeter").Needle.transform.localPosition.x}; background x {Find<Transform>("Background").position.x:0.###}; "
            + $"banner y {Find<UIAnimation>("MissionBanner").Obj.transform.position.y:0.#}; Sound objects {Host.Objects.Count(o => o.name == "Sound")}";
    }
}
