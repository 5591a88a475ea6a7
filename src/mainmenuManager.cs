/*
 * Runs the main menu. On start it reads saved score, sound and level-progress values from
 * PlayerPrefs, starts ads, unlocks level buttons and shows the start panel. Button handlers then
 * switch which panels and cameras are active, toggle sound, record the chosen level and cycle
 * through three character models. PlayerPrefs holds the state shared with other scenes, such as
 * "currentLevel", which LevelLoader reads back when it loads a level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
    public class mainmenuManager : MonoBehaviour
    {
        public GameObject Startpanel;
        public GameObject Quitpanel;
        public GameObject levelSelection;
        public GameObject Loadingpanel;
        public GameObject Settings;
        public GameObject LoadingScript;
        public GameObject playerselection;
        public GameObject[] players;
        public static int currentLevel;
        public GameObject SoundsBtn;
        public Sprite SoundOn;
        public Sprite SoundOff;
        public GameObject[] LvlBtn;
        public GameObject[] LvlTxt;
        public int Score;
        public GameObject Cam1, cam2;
        /// <summary>
        /// Index into players of the model on show. Selectplayer sets it to 1, and Nextplayer and
        /// Previus keep it within 0 to 2.
        /// </summary>
        int playerIndex = 0;
        public AudioSource tap;
        public GameObject ButtonBtn;
       public adsJD ads;
        void Start()
        {
            // Time.timeScale persists across scene loads, so it is reset here to keep the menu
            // from running at a speed left over from another scene.
            Time.timeScale = 1;
            
            Score = PlayerPrefs.GetInt("Score");
            // Sounds starts at 1 on first launch. After that the player's choice is kept.
            if (!PlayerPrefs.HasKey("Sounds"))
            {
                PlayerPrefs.SetInt("Sounds", 1);
            }
        ads.requestInterstitialAd();
        ads.showBannerAd();
        Cam1.SetActive(true);
           cam2.SetActive(false);
        ButtonBtn.SetActive(false);
        
        
            //Levels 
            if (!PlayerPrefs.HasKey("LevelsCompleted"))
            {
                // On first launch LevelsCompleted starts at 1, which unlocks no extra buttons in
                // the loop below.
                PlayerPrefs.SetInt("LevelsCompleted", 1);
            }

            // Button 0 is never touched here. Button i becomes interactable once LevelsCompleted
            // exceeds i, so LevelsCompleted 3 unlocks buttons 1 and 2. Buttons are only ever
            // enabled here, so their locked state comes from the scene.
            for (int i = 1; i < LvlBtn.Length; i++)
            {
                if (PlayerPrefs.GetInt("LevelsCompleted") > i)
                {
                    LvlBtn[i].GetComponent<Button>().interactable = true;
                }
            }

            // Only the off state swaps the sprite. When sound is on, the button keeps the sprite
            // it has in the scene.
            if (PlayerPrefs.GetInt("Sounds") == 0)
            {
                SoundsBtn.GetComponent<Image>().sprite = SoundOff;
                AudioListener.pause = true;
            }
            else
            {
                
                AudioListener.pause = false;
            }

            Startpanel.SetActive(true);
            levelSelection.SetActive(false);
            Settings.SetActive(false);

            Quitpanel.SetActive(false);
        }

        void Update()
        {


            // Escape, which Unity also raises for the Android back key, quits the application from
            // any panel.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Debug.Log("Quit Called");
                Application.Quit();
            }

    }

        public void Play()
        {
           tap.Play();
        PlayerPrefs.SetInt("level_ads", 1);
        Startpanel.SetActive(false);
            Quitpanel.SetActive(false);

            Loadingpanel.SetActive(true);
        }

        public void settings()
        {
           tap.Play();
        Settings.SetActive(true);
        ads.showInterstitialAd();
        }

    public void LevelSelection(int Levelnum)
    {
        
        Loadingpanel.SetActive(true);
        levelSelection.SetActive(false);
        
        
            // The level is saved under currentLevel so LevelLoader can read it during the next
            // load. The static field mirrors the saved value for this scene.
            PlayerPrefs.SetInt("currentLevel", Levelnum);
            currentLevel = PlayerPrefs.GetInt("currentLevel");
            Debug.Log(currentLevel);
    }

    
 

        public void BackonGui()
        {
           tap.Play();

        ButtonBtn.SetActive(false);
        Startpanel.SetActive(true);
            levelSelection.SetActive(false);

            Quitpanel.SetActive(false);
            Settings.SetActive(false);
            playerselection.SetActive(false);
       

        }
        public void link()
        {
            // Opens a fixed external page in the default browser.
            Application.OpenURL("https://www.facebook.com/examplestudio/");
        }

        public void Quit()
        {
           tap.Play();
        Startpanel.SetActive(false);
            levelSelection.SetActive(false);

            Quitpanel.SetActive(true);
            

        }

        public void yesQuit()
        {
           tap.Play();
        Application.Quit();
        }

        public void NOQuit()
        {
            tap.Play();
        Startpanel.SetActive(true);
            Quitpanel.SetActive(false);
        }

    /// <summary>
    /// Unlike BackonGui, this also turns off cam2, which Selectplayer turned on, but leaves
    /// ButtonBtn as it is.
    /// </summary>
    public void back()
    {
        tap.Play();
        Startpanel.SetActive(true);
        levelSelection.SetActive(false);

        Quitpanel.SetActive(false);
        Settings.SetActive(false);
        playerselection.SetActive(false);
        cam2.SetActive(false);
        }

        public void Sounds()
        {
           tap.Play();
        // Flips the saved Sounds flag between 0 and 1. It swaps the button sprite to match and
        // pauses or resumes all audio through AudioListener.pause.
        if (PlayerPrefs.GetInt("Sounds") == 0)
            {
                PlayerPrefs.SetInt("Sounds", 1);
                SoundsBtn.GetComponent<Image>().sprite = SoundOn;
                AudioListener.pause = false;

            }
            else
            {
                PlayerPrefs.SetInt("Sounds", 0);
                SoundsBtn.GetComponent<Image>().sprite = SoundOff;
                AudioListener.pause = true;
            }
        }

  
    public void Selectplayer()
    {
        tap.Play();
        // Both cameras stay on while the character picker is open. back turns cam2 off again.
        Cam1.SetActive(true);
        cam2.SetActive(true);

        Startpanel.SetActive(false);
        levelSelection.SetActive(false);

        Settings.SetActive(false);
        Quitpanel.SetActive(false);
        playerselection.SetActive(true);
        // players needs at least three entries. The selection opens on players[1].
        playerIndex = 1;
        players[0].SetActive(false);
        players[1].SetActive(true);
        players[2].SetActive(false);
        
    }

    public void freeCoins()
    {
    }


   

    public void Nextplayer()
    {
        tap.Play();
        // Moves playerIndex forward, wrapping 2 to 0, then shows the character at playerIndex.
        playerIndex = playerIndex + 1;
        if (playerIndex == 3)
        {
            playerIndex = 0;
        }
        // Each branch enables only the model at playerIndex and disables the other two, so exactly
        // one of the three is visible.
        if (playerIndex == 0)
        {
            
            players[0].SetActive(true);
            players[1].SetActive(false);
            players[2].SetActive(false);

        }
        else if (playerIndex == 1)
        {
            players[1].SetActive(true);
            players[0].SetActive(false);
            players[2].SetActive(false);

        }
        else if (playerIndex == 2)
        {
            players[2].SetActive(true);
            players[1].SetActive(false);
            players[0].SetActive(false);

        }
    }

    public void Previus()
    {
        tap.Play();
        // Shares playerIndex with Nextplayer. It steps playerIndex back, wrapping -1 to 2, then
        // shows the character at playerIndex. For example, from 1 it steps to 0 and shows
        // players[0].
        playerIndex = playerIndex - 1;
        if (playerIndex == -1)
        {
            playerIndex = 2;
        }
        // Same display step as in Nextplayer, so both methods leave the same model visible for a
        // given playerIndex.
        if (playerIndex == 0)
        {
            players[0].SetActive(true);
            players[1].SetActive(false);
            players[2].SetActive(false);

        }
        else if (playerIndex == 1)
        {
            players[1].SetActive(true);
            players[0].SetActive(false);
            players[2].SetActive(false);

        }
        else if (playerIndex == 2)
        {
            players[2].SetActive(true);
            players[1].SetActive(false);
            players[0].SetActive(false);

        }
    }

    public void FacebookLink()
    {
        tap.Play();
        Application.OpenURL("https://www.facebook.com/examplegames");
    }

    /// <summary>
    /// Hides the menu panels and shows ButtonBtn. BackonGui is the handler that hides it again.
    /// </summary>
    public void ConnectMP()
    {
        tap.Play();
        ButtonBtn.SetActive(true);
        Startpanel.SetActive(false);
        levelSelection.SetActive(false);

        Settings.SetActive(false);
        Quitpanel.SetActive(false); 
    }

    }
