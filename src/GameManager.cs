/*
 * Runs a single level in the gameplay scene, chosen by the stored "currentLevel" preference. Awake
 * and Start reset the static round flags, set the sound state and call levelmanager, which sets
 * the countdown length, the kill target, the player's start point and the level's spawned objects.
 * LateUpdate counts the timer down and raises the static failure flag at zero. Update compares the
 * static kill counter with the target, handles respawns, rescue cameras and pause input, and
 * schedules WinLevel or FailedLevel through Invoke. Those two freeze time and open the end panels;
 * the public button methods then resume, restart or load another scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// True between Pause and Resume; Update uses it to decide which of the two an Escape press
    /// calls.
    /// </summary>
    bool ispause;
    bool Zooming;
    /// <summary>
    /// HUD objects switched off by Pause, WinLevel and FailedLevel, and switched back on only by
    /// Resume.
    /// </summary>
    [SerializeField] GameObject[] hideobject;
    /// <summary>
    /// Panels used by index: 0, 4, 6 and 7 are the start panels opened for levels 0, 1, 2 and 4 and
    /// closed together by LetGo; 1 is the win panel, 2 the failure panel and 5 the pause panel, so
    /// the array needs at least eight entries.
    /// </summary>
    [SerializeField] GameObject[] panel;
    /// <summary>
    /// Static, so it keeps its value across a scene reload; Awake clears it. LateUpdate sets it on
    /// timeout, and Update then schedules FailedLevel.
    /// </summary>
    public static bool islevelfailed;
    /// <summary>
    /// Set when the kill target is met or a rescue finishes. Awake and Start both clear it because
    /// a static keeps the previous round's value.
    /// </summary>
    public static bool islevelWin = false;
    /// <summary>
    /// False during Awake and while paused; Start sets it true after levelmanager. Update runs
    /// pause input and end-of-level scheduling only while it is true.
    /// </summary>
    public static bool isgamestart;
    [SerializeField] GameObject controlfreak;
    [SerializeField] GameObject player;
    [SerializeField] Slider HealthBar;


    /// <summary>
    /// Awake passes this to Init, which copies it into TimeLeft; the displayed countdown is driven
    /// by gameTime instead.
    /// </summary>
    [SerializeField] float m_startingMinutes;
    [SerializeField] Text m_timerLabel;
    [SerializeField] Text ScoreText;
    [SerializeField] Text KillText;
    [SerializeField] Text HeadKillText;
    [SerializeField] Text healthText;
    [SerializeField] Text LevelCompleteText;


    float m_miliseconds;
    float m_seconds;
    float m_mins;
    float TimeLeft;

    [SerializeField] Text[] paneltext;
    // Audio class start
    [SerializeField] AudioClip click;
    [SerializeField] AudioClip HeadShotAudio;
    public GameObject HeadShotImage;
    AudioSource ads;
    [SerializeField] GameObject[] gunads;

    /// <summary>
    /// Cleared in Awake and set by Nextlevel just before scene 1 loads; as a static it is still
    /// readable after the load.
    /// </summary>
    public static bool isnext;
    public string[] objectivemessage;
    [SerializeField] Text objective;
  


    Time time;
    public GameObject FPSWeapon;

    float elapsed = 0;
    float roundStartTime = 0;      //hold the time that round of the game started
    /// <summary>
    /// Countdown length in seconds, assigned only in levelmanager. For a currentLevel outside 0 to
    /// 19 it stays 0, so the first LateUpdate reaches the timeout.
    /// </summary>
    float gameTime;
    public float RemainingTime = 0;

    public Text mins;
    public Text secs;
    public Text MilliSecs;

    public static bool islevelFailed;
    bool isTimeoutHandled = false;

    /// <summary>
    /// Static flag raised together with islevelfailed when the countdown reaches zero; Start clears
    /// it.
    /// </summary>
    public static bool timeup;
    // Level3 Mission
    public GameObject Enmey;
    public GameObject laptop;
    public GameObject hostage;
    public GameObject hostage2;
    public GameObject hostage3;
    public GameObject hostage4;
    public GameObject hostage5;
    /// <summary>
    /// Update watches both flags: while one is true it switches to the rescue camera (cam1 for
    /// hostageTrigger, cam2fm for familyTigger) and schedules the matching rescue method, which
    /// clears the flag and wins the level.
    /// </summary>
    public static bool hostageTrigger = false;
    public static bool familyTigger = false;
    int WinInt, HeadShotKillInt;

    /// <summary>
    /// Set in Awake, so it refers to the most recent GameManager to wake.
    /// </summary>
    public static GameManager Instance;
    /// <summary>
    /// Static kill tally compared with numberofEnemies in Update. Start resets it to 0, and Update
    /// sets it to -2 once the target is reached.
    /// </summary>
    public static int count;
    // Kill count at which levels 0 and 2 next respawn their laptop or hostage.
    int respawnAt = 3;
    // level manager variables...
    public int numberofEnemies;
    public GameObject[] objects;
    /// <summary>
    /// Spawn points addressed by fixed indices from 4 to 31, so the array needs at least 32
    /// entries.
    /// </summary>
    public GameObject[] p;
    public Text scoreText;
    /// <summary>
    /// Start point for each level, indexed by currentLevel, so it needs an entry for each of levels
    /// 0 to 19.
    /// </summary>
    public GameObject[] playerpos;
    public int i;
    /// <summary>
    /// Instance field, so it starts at 0 on every scene load; WinLevel stores it under "Score".
    /// </summary>
    int score;
    public Text Timertext;
    private float StartTime;
    public float t;
    public int Enimesleft;
    bool killedAllEnimes;
    public GameObject fpscam;
    public GameObject cam1;
    public GameObject SecurityCam;
    public GameObject cam2fm;
    public GameObject fpsplayer;
    /// <summary>
    /// Entries 0 and 1 are scene objects that Start hides and some levels show again; entry 2 is
    /// cloned at spawn points by several levels.
    /// </summary>
    public GameObject[] Enimes;
    public GameObject Mine;
    public GameObject tower;
   
    
    public AudioSource btn;
    public AudioSource AudioEndGame;
    public AudioSource AudioFalided;
    public AudioSource Audiowinlevel;

    // no of fail counter
    public static int CounterFailed;
    /// <summary>
    /// Shown by FailedLevel only on every third failure; hidden again at the start of each failure.
    /// </summary>
    public GameObject skiplevel;
    public adsJD ad;

    int weaponSlot = 2;

    
    /// <summary>
    /// Runs after Awake. It resets the per-round state, requests an interstitial ad and applies the
    /// sound preference. For levels 0 and 2 it starts on an overview camera with the player hidden,
    /// then lets levelmanager build the level before isgamestart turns true.
    /// </summary>
    void Start()
    {
        // Writes the stored failure count back unchanged; if the key was missing, this stores 0.
        PlayerPrefs.SetInt("Failed", PlayerPrefs.GetInt("Failed"));
       

        // tower, Enimes[0] and Enimes[1] start hidden; levelmanager switches them on for the
        // levels that use them.
        tower.SetActive(false);
        Enimes[0].SetActive(false);
        Enimes[1].SetActive(false);

        hostageTrigger = false;

       Enimesleft = 10;
        timeup = false;
        // WinLevel, FailedLevel and Pause leave timeScale at 0, and loading a scene does not reset
        // it, so it must be restored here.
        Time.timeScale = 1;
        isTimeoutHandled = false;

        // LateUpdate measures the countdown from this moment.
        roundStartTime = Time.time;
        RemainingTime = 0;
        elapsed = 0;

        islevelFailed = false;
        cam1.SetActive(false);
        cam2fm.SetActive(false);
        ad.requestInterstitialAd();

            // A "Sounds" value of 0 pauses the whole AudioListener; any other value resumes it.
            if (PlayerPrefs.GetInt("Sounds") == 0)
            {
            AudioListener.pause = true;
        }
        if (PlayerPrefs.GetInt("Sounds") != 0)
        {
            AudioListener.pause = false;

        }
        // Levels 0 and 2 open on an overview camera (SecurityCam or cam1) with the player,
        // first-person camera, weapon and on-screen controls off; a delayed playerCamEnable from
        // levelmanager switches them back.
        if (PlayerPrefs.GetInt("currentLevel") == 0)
        {
            player.SetActive(false);
            SecurityCam.SetActive(true);
            fpscam.SetActive(false);
            FPSWeapon.SetActive(false);
            fpsplayer.SetActive(false);
            controlfreak.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("currentLevel") == 2)
        {
            player.SetActive(false);
            cam1.SetActive(true);
            fpscam.SetActive(false);
            SecurityCam.SetActive(false);
            FPSWeapon.SetActive(false);
            fpsplayer.SetActive(false);
            controlfreak.SetActive(false);
        }
        else
        {
            Debug.Log("nothing");
        }
        // count and islevelWin are static and would otherwise carry the previous round's values
        // into this one.
        islevelWin = false;
        count = 0;
        levelmanager();
        isgamestart = true;

    }
    void OnEnable()
    {
    }
    
    /// <summary>
    /// Time.time is scaled, so the countdown stops while timeScale is 0, whether paused or after an
    /// end panel.
    /// </summary>
    void LateUpdate()
    {
        elapsed = Time.time - roundStartTime;
        RemainingTime = gameTime - elapsed;
        // The clamp keeps the labels from going negative and lets the exact comparison with 0
        // below match.
        if (RemainingTime < 0)
        {
            RemainingTime = 0;
        }
        // Splits the remaining time for the three labels. Example: 75.456 gives Minutes 1 and
        // Seconds 15, and Milisecs is 7545 minus 1500, so 6045. The minute's 6000 is never
        // subtracted, which is why the label uses % 100 and shows 45.
        int Minutes = Mathf.FloorToInt(RemainingTime / 60);
        int Seconds = Mathf.FloorToInt(RemainingTime - Minutes * 60);
        int Milisecs = Mathf.FloorToInt(RemainingTime * 100.0f);
        Milisecs = Milisecs - (Seconds * 100);
        // "{00:00}" formats argument 0 with at least two digits, so 5 is shown as 05.
        mins.text = string.Format("{00:00}", Minutes);
        secs.text = string.Format("{00:00}", Seconds);
        MilliSecs.text = string.Format("{00:00}", Milisecs % 100);
        // isTimeoutHandled lets a timeout raise the failure flags only once per scene load; Start
        // resets it.
        if (RemainingTime == 0 && isTimeoutHandled == false)
        {
            Debug.Log("failed");
            timeup = true;
            islevelfailed = true;
            isTimeoutHandled = true;
        }

    }

    /// <summary>
    /// Runs before Start. It publishes Instance and calls Init, which sets isgamestart true, so the
    /// flag resets that follow have to come after it.
    /// </summary>
    private void Awake()
    {
        Zooming = false;
        Instance = this;
        TimeLeftFunc();
        Init(m_startingMinutes);

        isgamestart = false;
        isnext = false;
        islevelWin = false;
        islevelfailed = false;
        ShowPlayerOnStart();


        // The menu's sound setting, "Sounds", switches the gun audio on.
        if (PlayerPrefs.GetInt("Sounds", 0) == 1)
        {
            // Only a stored value of exactly 1 turns the gun AudioSources on. Each object in
            // gunads needs an AudioSource, or GetComponent returns null and the access throws.
            foreach (GameObject gun in gunads)
            {
                gun.GetComponent<AudioSource>().enabled = true;
            }
        }
        else if (PlayerPrefs.GetInt("Sounds", 0) == 0)
        {
        }
    }

    void ShowPlayerOnStart()
    {

    }

    /// <summary>
    /// Hands control to the player: it switches on the controls, the player, the first-person
    /// camera and the weapon, and turns cam1 and SecurityCam off. Levels 0 and 2 call it through
    /// Invoke by name, so renaming it breaks those delayed calls. Afterwards it destroys one object
    /// tagged "Metal" on level 0, or one tagged "hostag1" on level 2, where it also shows panel 6.
    /// </summary>
    void playerCamEnable()
    {
        controlfreak.SetActive(true);
        player.SetActive(true);
        SecurityCam.SetActive(false);
        fpscam.SetActive(true);
        FPSWeapon.SetActive(true);
        fpsplayer.SetActive(true);
        cam1.SetActive(false);

        Debug.Log("player camra enabled");

        if (PlayerPrefs.GetInt("currentLevel") == 0)
        {
            GameObject Lap = GameObject.FindGameObjectWithTag("Metal");
            Destroy(Lap);
            Debug.Log("laptop destroy");
        }

        if (PlayerPrefs.GetInt("currentLevel") == 2)
        {
            GameObject hostage1 = GameObject.FindGameObjectWithTag("hostag1");
            Destroy(hostage1);
            Debug.Log("hostage destoryed");
            panel[6].SetActive(true);
        }
    }
    /// <summary>
    /// Configures the level stored in currentLevel. Every branch sets gameTime, the kill target and
    /// the player's start at playerpos[currentLevel]. Some also show Enimes[0], Enimes[1] or the
    /// tower, clone Enimes[2], Mine or hostage prefabs at fixed spawn points, or open a start
    /// panel. The branches are separate if statements, but each tests a different value, so at most
    /// one runs.
    /// </summary>
    void levelmanager() // initilization of ememy spwaning.
    {
        numberofEnemies = 0;
        if (PlayerPrefs.GetInt("currentLevel") == 0)
        {
            // Level 0 shows the SecurityCam view for 10 seconds before playerCamEnable; the laptop
            // placed here at objects[0] is also the one Update respawns.
            gameTime = 60;
            Instantiate(laptop, objects[0].transform.position, Quaternion.identity);
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            numberofEnemies = 7;
            Debug.Log("level one selected ");
            panel[0].SetActive(true);

            // Invoke runs on scaled time, so pausing during the intro also delays the switch to
            // first person.
            Invoke("playerCamEnable", 10f);

        }
        if (PlayerPrefs.GetInt("currentLevel") == 1)
        {
            panel[4].SetActive(true);
            gameTime = 45;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            numberofEnemies = 4;
            Debug.Log("level 2 selected");
            playerCamEnable();

        }
        if (PlayerPrefs.GetInt("currentLevel") == 2)
        {
            // Level 2 has a 5-second intro on cam1 and places the hostage at p[4], the same point
            // Update respawns it at.
            gameTime = 120;
            numberofEnemies = 5;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            Debug.Log("level 3 selected");
            Instantiate(hostage, p[4].transform.position, Quaternion.identity);
            Invoke("playerCamEnable", 5f);
        }
        if (PlayerPrefs.GetInt("currentLevel") == 3)
        {
            Enimes[0].SetActive(true);
            Enimes[1].SetActive(true);
            gameTime = 120;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            Debug.Log("Level 4 selected");
            // These hostage clones take their spawn points' rotation, while the level 0 and level
            // 2 objects use Quaternion.identity.
            Instantiate(hostage2, p[6].transform.position, p[6].transform.rotation);
            Instantiate(hostage3, p[7].transform.position, p[7].transform.rotation);
            Instantiate(hostage4, p[8].transform.position, p[8].transform.rotation);
            Instantiate(hostage5, p[9].transform.position, p[9].transform.rotation);
            numberofEnemies = 6;
            playerCamEnable();
        }
        if (PlayerPrefs.GetInt("currentLevel") == 4)
        {
            gameTime = 45;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            Enimes[0].SetActive(true);
            Enimes[1].SetActive(true);
            numberofEnemies = 4;
            Debug.Log("Level 5 selected");
            Instantiate(Mine, p[10].transform.position,p[10].transform.rotation);
            Instantiate(Mine, p[11].transform.position, p[11].transform.rotation);
            Instantiate(Mine, p[12].transform.position, p[12].transform.rotation);
            Instantiate(Mine, p[13].transform.position, p[13].transform.rotation);
            panel[7].SetActive(true);
            playerCamEnable();
        }
        if (PlayerPrefs.GetInt("currentLevel") == 5)
        {
            gameTime = 35;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            Debug.Log("Level 6 selected");
            Instantiate(Enimes[2], p[14].transform.position, p[14].transform.rotation);
            Instantiate(Enimes[2], p[15].transform.position, p[15].transform.rotation);
            Instantiate(Enimes[2], p[16].transform.position, p[16].transform.rotation);
            Instantiate(Enimes[2], p[17].transform.position, p[17].transform.rotation);
            playerCamEnable();
           numberofEnemies = 4;
        }
        if(PlayerPrefs.GetInt("currentLevel")==6)
        {
            gameTime = 35;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            playerCamEnable();
            Instantiate(Enimes[2],p[18].transform.position,p[18].transform.rotation);
            Instantiate(Enimes[2], p[19].transform.position, p[19].transform.rotation);
            Instantiate(Enimes[2], p[20].transform.position, p[20].transform.rotation);
            Instantiate(Enimes[2], p[21].transform.position, p[21].transform.rotation);
            Instantiate(Enimes[2], p[22].transform.position, p[22].transform.rotation);
            Debug.Log("Level 7 selected");
            numberofEnemies = 6;


        }
        if (PlayerPrefs.GetInt("currentLevel") == 7)
        {
            gameTime = 35;
            i = PlayerPrefs.GetInt("currentLevel");
            Enimes[0].SetActive(true);
            Enimes[1].SetActive(true);
            player.transform.position = playerpos[i].transform.position;
            
            // Levels 7, 9, 10, 12 and 14 share the spawn points p[23] to p[27]. Levels 10 and 14
            // also share the mines at p[28] to p[31], and level 14 adds level 4's mines at p[10]
            // to p[13].
            Instantiate(Enimes[2], p[23].transform.position, p[23].transform.rotation);
            Instantiate(Enimes[2], p[24].transform.position, p[24].transform.rotation);
            Instantiate(Enimes[2], p[25].transform.position, p[25].transform.rotation);
            Instantiate(Enimes[2], p[26].transform.position, p[26].transform.rotation);
            Instantiate(Enimes[2], p[27].transform.position, p[27].transform.rotation);
            playerCamEnable();
            Debug.Log("Level 8 selected");
            numberofEnemies = 5;


        }
        if(PlayerPrefs.GetInt("currentLevel")==8)
        {
            gameTime = 60;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            playerCamEnable();
            numberofEnemies = 5;
            Debug.Log("Level 9 selected");
           
        }
        if (PlayerPrefs.GetInt("currentLevel") == 9)
        {
            tower.SetActive(true);
            Enimes[0].SetActive(true);
            Enimes[1].SetActive(true);
            gameTime = 30;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            numberofEnemies = 5;
            playerCamEnable();
            Instantiate(Enimes[2], p[23].transform.position, p[23].transform.rotation);
            Instantiate(Enimes[2], p[24].transform.position, p[24].transform.rotation);
            Instantiate(Enimes[2], p[25].transform.position, p[25].transform.rotation);
            Instantiate(Enimes[2], p[26].transform.position, p[26].transform.rotation);
            Instantiate(Enimes[2], p[27].transform.position, p[27].transform.rotation);
            Debug.Log("Level 10 selected");
        }
        if (PlayerPrefs.GetInt("currentLevel") == 10)
        {
            gameTime = 75;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            numberofEnemies = 6;
            playerCamEnable();
            Enimes[0].SetActive(true);
            Enimes[1].SetActive(true);
            Instantiate(Enimes[2], p[23].transform.position, p[23].transform.rotation);
            Instantiate(Enimes[2], p[24].transform.position, p[24].transform.rotation);
            Instantiate(Enimes[2], p[25].transform.position, p[25].transform.rotation);
            Instantiate(Enimes[2], p[26].transform.position, p[26].transform.rotation);
            Instantiate(Enimes[2], p[27].transform.position, p[27].transform.rotation);
            Instantiate(Mine, p[28].transform.position, p[28].transform.rotation);
            Instantiate(Mine, p[29].transform.position, p[29].transform.rotation);
            Instantiate(Mine, p[30].transform.position, p[30].transform.rotation);
            Instantiate(Mine, p[31].transform.position, p[31].transform.rotation);
            Debug.Log("Level 11 selected");

        }
        if (PlayerPrefs.GetInt("currentLevel") == 11)
        {
            gameTime = 70;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            playerCamEnable();
            Enimes[0].SetActive(true);
            Enimes[1].SetActive(true);
            numberofEnemies = 6;
            Debug.Log("Level 12 selected");
            
        }
        if (PlayerPrefs.GetInt("currentLevel") == 12)
        {
            gameTime = 45;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            Instantiate(Enimes[2], p[23].transform.position, p[23].transform.rotation);
            Instantiate(Enimes[2], p[24].transform.position, p[24].transform.rotation);
            Instantiate(Enimes[2], p[25].transform.position, p[25].transform.rotation);
            Instantiate(Enimes[2], p[26].transform.position, p[26].transform.rotation);
            Instantiate(Enimes[2], p[27].transform.position, p[27].transform.rotation);
            playerCamEnable();
            numberofEnemies = 5;
            Debug.Log("Level 13 selected");

        }
        if (PlayerPrefs.GetInt("currentLevel") == 13)
        {
            gameTime = 20;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            numberofEnemies = 3;
            Enimes[0].SetActive(true);
            Enimes[1].SetActive(true);
            playerCamEnable();
            Debug.Log("Level 14 selected");
            
        }
        if (PlayerPrefs.GetInt("currentLevel") == 14)
        {
            gameTime = 25;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            numberofEnemies = 6;
            Enimes[0].SetActive(true);
            Enimes[1].SetActive(true);
            playerCamEnable();
            Instantiate(Enimes[2], p[23].transform.position, p[23].transform.rotation);
            Instantiate(Enimes[2], p[24].transform.position, p[24].transform.rotation);
            Instantiate(Enimes[2], p[25].transform.position, p[25].transform.rotation);
            Instantiate(Enimes[2], p[26].transform.position, p[26].transform.rotation);
            Instantiate(Enimes[2], p[27].transform.position, p[27].transform.rotation);
            Instantiate(Mine, p[28].transform.position, p[28].transform.rotation);
            Instantiate(Mine, p[29].transform.position, p[29].transform.rotation);
            Instantiate(Mine, p[30].transform.position, p[30].transform.rotation);
            Instantiate(Mine, p[31].transform.position, p[31].transform.rotation);
            Instantiate(Mine, p[10].transform.position, p[10].transform.rotation);
            Instantiate(Mine, p[11].transform.position, p[11].transform.rotation);
            Instantiate(Mine, p[12].transform.position, p[12].transform.rotation);
            Instantiate(Mine, p[13].transform.position, p[13].transform.rotation);

            Debug.Log("Level 15 selected");

        }
        if (PlayerPrefs.GetInt("currentLevel") == 15)
        {
            gameTime = 75;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            playerCamEnable();
            numberofEnemies = 4;
            Debug.Log("Level 16 selected");

        }
        if (PlayerPrefs.GetInt("currentLevel") == 16)
        {
            gameTime = 45;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            playerCamEnable();
            numberofEnemies = 10;
            Debug.Log("Level 17 selected");

        }
        if (PlayerPrefs.GetInt("currentLevel") == 17)
        {
            gameTime = 15;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            numberofEnemies = 3;
            playerCamEnable();
            Debug.Log("Level 18 selected");
        }
        if (PlayerPrefs.GetInt("currentLevel") == 18)
        {
            gameTime = 25;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            numberofEnemies = 4;
            playerCamEnable();
            Debug.Log("Level 19 selected");
        }
        if (PlayerPrefs.GetInt("currentLevel") == 19)
        {
            gameTime = 20;
            i = PlayerPrefs.GetInt("currentLevel");
            player.transform.position = playerpos[i].transform.position;
            numberofEnemies = 5;
            playerCamEnable();
            Debug.Log("Level 20 selected");
        }
    }
    /// <summary>
    /// Copies the starting time into TimeLeft and sets isgamestart; Awake clears isgamestart again
    /// right after this call.
    /// </summary>
    public void Init(float p_startingTime)
    {
        TimeLeft = p_startingTime;
        isgamestart = true;

    }
    /// <summary>
    /// Closes all four start panels, 0, 4, 7 and 6, whichever one the level opened, and sets
    /// isgamestart.
    /// </summary>
    public void LetGo()
    {
        btn.Play();
        isgamestart = true;

        panel[0].SetActive(false);
        panel[4].SetActive(false);
        panel[7].SetActive(false);
        panel[6].SetActive(false);

    }
    private void Update()
    {
        // While the game runs, Escape is left to the pause check below.
        if (Input.GetKeyDown(KeyCode.Escape) && isgamestart == false)
        {
            Debug.Log("Quit Called");
            Application.Quit();
        }
        if (isgamestart == true && RemainingTime == 100)
        {
            SecurityCam.SetActive(false);
            fpscam.SetActive(true);
            FPSWeapon.SetActive(true);
        }

        // Setting count to -2 keeps this check from passing on the next frame, since every
        // numberofEnemies value is 0 or more; islevelWin stays true.
        if (count >= numberofEnemies)
        {
            islevelWin = true;
            Debug.Log("level won");
            count = -2;
        }
        // Comparing a GameObject with false uses Unity's implicit bool conversion, so this is true
        // when no object tagged "Flesh" exists; it only logs.
        if (GameObject.FindWithTag("Flesh")==false)
        {
            Debug.Log("next one Dino..");
        }
        // On level 0, every third kill respawns the laptop at objects[0].
        if (count >= respawnAt && PlayerPrefs.GetInt("currentLevel") == 0)
        {
            // respawnAt rises by 3 after each respawn. With level 0's target of 7, the laptop
            // returns at 3 and at 6 kills; at 7 the win check above has already reset count to -2.
            Instantiate(laptop, objects[0].transform.position, Quaternion.identity);
            Debug.Log("lap insii");
            
            respawnAt += 3;
        }
        // On level 2, every third kill respawns the hostage at p[4].
        if (count >= respawnAt && PlayerPrefs.GetInt("currentLevel") == 2)
        {
            // Level 2 uses the same respawnAt counter; with its target of 5, the hostage returns
            // once, at 3 kills.
            Instantiate(hostage, p[4].transform.position, Quaternion.identity);
            Debug.Log("hostage institaed");
            
            respawnAt += 3;
        }
        // While hostageTrigger stays true, this runs every frame, switching to cam1 and scheduling
        // ResHostagecued, which clears the flag and sets islevelWin.
        if ( hostageTrigger == true)
        {
            fpsplayer.SetActive(false);
            Debug.Log("camra set");
            cam1.SetActive(true);
            fpscam.SetActive(false);
            
            FPSWeapon.SetActive(false);
            Invoke("ResHostagecued",2f);
        }
        if ( familyTigger == true)
        {
            fpsplayer.SetActive(false);
            Debug.Log("camra set");
            cam2fm.SetActive(true);
            fpscam.SetActive(false);
            
            FPSWeapon.SetActive(false);
            Invoke("FamilyRescued",3f);
        }
        if (isgamestart)
        {
            // Pause input is ignored once the level is won or failed.
            if (islevelWin == false && islevelfailed == false)
            {
                if (Input.GetKeyDown(KeyCode.Escape) && ispause == false)
                {
                    Pause();
                }
                else if (Input.GetKeyDown(KeyCode.Escape) && ispause == true)
                {
                    Resume();

                }

            }
            // The end methods run after 2 seconds (win) or 1 second (failure) of scaled time.
            if (islevelWin == true)
            {
                Invoke("WinLevel", 2f);
            }
            if (islevelfailed == true)
            {
                Invoke("FailedLevel", 1f);
            }

        }

    }

    /// <summary>
    /// WinLevel advances currentLevel and raises LevelsCompleted, so the skipped level counts as
    /// won; Nextlevel then loads scene 1, whose Start reads the new level.
    /// </summary>
    public void SkipLevelbtn()
    {
        WinLevel();
        Nextlevel();
    }
    /// <summary>
    /// Saves progress and rewards the win. The win panel opens and time stops only when the failure
    /// panel, panel 2, is not already showing, but the level and score are saved either way.
    /// </summary>
    public void WinLevel()
    {
        AudioEndGame.Play();
        Audiowinlevel.Play();
        // currentLevel is advanced before LevelsCompleted is compared. Example: winning level 3
        // sets currentLevel to 4, and LevelsCompleted becomes 5 if it was 4 or less. After the
        // last level, 19, play goes on from level 0.
        PlayerPrefs.SetInt("currentLevel", (PlayerPrefs.GetInt("currentLevel") + 1) % 20);
        PlayerPrefs.SetInt("Score", score);
        ad.showRewardVideoAd();
        if (PlayerPrefs.GetInt("LevelsCompleted") <= PlayerPrefs.GetInt("currentLevel"))
        {
            PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("currentLevel") + 1);
        }


        if (panel[2].activeSelf == false)
        {
            panel[1].SetActive(true);
            panel[2].SetActive(false);
            foreach (GameObject hide in hideobject)
            {
                hide.SetActive(false);
            }
            Time.timeScale = 0;

        }

    }
    /// <summary>
    /// CounterFailed is static, so it counts failures across scene reloads and is also stored under
    /// "Failed". Example: the first two failures leave skiplevel hidden; the third shows it and
    /// resets the counter to 0, so the next failure hides it again.
    /// </summary>
    void FailedLevel()
    {
        Debug.Log("check1");
        skiplevel.SetActive(false);
        CounterFailed++;
        PlayerPrefs.SetInt("Failed", CounterFailed);
        Debug.Log( CounterFailed);
        if (CounterFailed == 3)
        {
            skiplevel.SetActive(true);
            CounterFailed = 0;
        }
        AudioFalided.Play();
        AudioEndGame.Play();
        panel[2].SetActive(true);
        // timeScale 0 stops the countdown, pending Invoke calls and physics until Resume, or until
        // Start restores 1 after a reload.
        Time.timeScale = 0;
        ad.showInterstitialAd();
        
        if (panel[2].activeSelf == false)
        {
            Debug.Log("check panel");
            panel[1].SetActive(true);
            panel[4].SetActive(false);
            controlfreak.SetActive(false);
            foreach (GameObject hide in hideobject)
            {
                hide.SetActive(false);
            }
            Time.timeScale = 0;
            
            

        }
    }
    /// <summary>
    /// Freezes the round and shows panel 5. With isgamestart false, Update's pause branch no longer
    /// runs; the public Resume sets it back.
    /// </summary>
    public void Pause()
    {
        btn.Play();
        isgamestart = false;
        foreach (GameObject hide in hideobject)
        {
            hide.SetActive(false);
        }
        ispause = true;
        panel[5].SetActive(true);
        Time.timeScale = 0;
        ad.showInterstitialAd();
    }

    public void wonpanel()
    {
        panel[1].SetActive(true);
    }
    /// <summary>
    /// Undoes Pause: restores timeScale 1 and isgamestart, shows the HUD objects again and hides
    /// panel 5.
    /// </summary>
    public void Resume()
    {
        btn.Play();
        Time.timeScale = 1;
        isgamestart = true;
        foreach (GameObject hide in hideobject)
        {
            hide.SetActive(true);
        }
        ispause = false;
        panel[5].SetActive(false);
        
    }
    /// <summary>
    /// Reloading the active scene runs Awake and Start again, which reset the level; static
    /// counters such as CounterFailed keep their values.
    /// </summary>
    public void Restart()
    {
        btn.Play();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }
    /// <summary>
    /// Loads build index 1; the level played there is whatever currentLevel holds, so WinLevel has
    /// to advance it first.
    /// </summary>
    public void Nextlevel()
    {
        isnext = true;
        btn.Play();
        SceneManager.LoadScene(1);
    }
    public void MainMenu()
    {
        SceneManager.LoadScene(0);
    }
    public void RasZoom()
    {

    }
    public void RasShoot()
    {

    }


    public void TimeLeftFunc()
    {
       
    }
    /// <summary>
    /// Spends one stored "Health" unit to add 0.33 to the bar, only while the bar is at 0.8 or
    /// below. Example: at 0.5 the bar goes to 0.83 and "Health" drops by one; a second call does
    /// nothing because 0.83 is above 0.8.
    /// </summary>
    public void HealthFunc()
    {
        if (PlayerPrefs.GetInt("Health") >= 1 && HealthBar.value <= 0.8)
        {
            HealthBar.value += 0.33f;
           PlayerPrefs.SetInt("Health", PlayerPrefs.GetInt("Health")-1);
        }
    }
    /// <summary>
    /// Adds one point on top of the given value. Example: with score 5, AddScore(10) gives 16.
    /// </summary>
    public void AddScore(int newScoreValue)
    {
        score += newScoreValue;
        score++;
        UpdateScore();
    }

    void UpdateScore()
    {
        scoreText.text = score.ToString();
    }
    public void weaponselect()
    {
        // Cycles weapon slots 2, 3, 5, then back to 2. weaponSlot starts at 2, so the first press
        // selects slot 3.
        if (weaponSlot == 2)
        {
            weaponSlot = 3;

        }
        else if (weaponSlot == 3)
        {
            weaponSlot = 5;
        }
        else if (weaponSlot == 5)
        {
            weaponSlot = 2;
        }
        // FPSWeapon must carry a PlayerWeapons component. SelectWeapon's enumerator runs as a
        // coroutine on this GameManager, so it stops if this object is deactivated.
        StartCoroutine(FPSWeapon.GetComponent<PlayerWeapons>().SelectWeapon(weaponSlot));
    }

    /// <summary>
    /// Called by name through Invoke from Update. Clearing hostageTrigger stops Update from
    /// scheduling it again, and islevelWin leads Update to WinLevel.
    /// </summary>
    public void ResHostagecued()
    {
        islevelWin = true;
        hostageTrigger = false;
        
    }
    /// <summary>
    /// Same pattern as ResHostagecued for familyTigger, scheduled 3 seconds after Update switches
    /// to cam2fm.
    /// </summary>
    public void FamilyRescued()
    {
        islevelWin = true;
        familyTigger = false;
        
    }


}
