/*
 * Checks the main menu from a first launch, through the host. Each test drives the menu with
 * click, key and wait commands. It then checks the printed text, which objects are active, the
 * player prefs and the audio listener. The base class clears the prefs and restarts the host for
 * each test. So every test begins at the start panel with only level 0 unlocked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void StartShowsTheStartPanelAndAdsAndSetsTheFirstLaunchPrefs()
    {
        // No command has run yet, so these lines can only come from the host's start.
        Assert.Contains("banner shown: banner", output.ToString());
        Assert.Contains("ad loaded: video", output.ToString());
        Assert.True(Shown("Startpanel") && Shown("Cam1"));
        Assert.False(Shown("Quitpanel") || Shown("levelSelection") || Shown("Settings") || Shown("cam2") || Shown("ButtonBtn"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsCompleted"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sounds"));
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void PlayOpensTheLevelPanel()
    {
        Assert.Contains("play tap", Run("click Play"));
        Assert.True(Shown("Loadingpanel"));
        Assert.False(Shown("Startpanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("level_ads"));
    }

    [Fact]
    public void SettingsShowsTheLoadedInterstitialOnce()
    {
        Assert.Contains("ad shown: video", Run("click settings"));
        Assert.True(Shown("Settings"));
        // Going back and opening settings again prints no second ad, so the loaded video is shown
        // just once.
        Assert.DoesNotContain("ad shown", Run("click back", "click settings"));
    }

    [Fact]
    public void SoundButtonTogglesPrefSpriteAndListener()
    {
        Run("click SoundsBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("Sounds"));
        Assert.Equal("SoundOff", Get<Image>("SoundsBtn").sprite.name);
        Assert.True(AudioListener.pause);
        Assert.DoesNotContain("play tap", Run("click SoundsBtn"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sounds"));
        Assert.Equal("SoundOn", Get<Image>("SoundsBtn").sprite.name);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void CharacterSelectionShowsOneCharacterAndWrapsBothWays()
    {
        var seen = new List<int>();
        // Selectplayer shows character 1. Each Nextplayer steps forward and wraps from 2 to 0.
        // Each Previus steps back and wraps from 0 to 2, which gives 1,2,0,1,2 and then 1,0,2.
        foreach (string button in new[] { "Selectplayer", "Nextplayer", "Nextplayer", "Nextplayer", "Nextplayer", "Previus", "Previus", "Previus" })
        {
            Run("click " + button);
            // Every visible index is added, so two characters shown at once would add an extra
            // entry and break the expected sequence.
            seen.AddRange(Enumerable.Range(0, 3).Where(n => Shown("players" + n)));
        }
        Assert.Equal(new[] { 1, 2, 0, 1, 2, 1, 0, 2 }, seen);
        Assert.True(Shown("playerselection") && Shown("cam2"));
    }

    [Fact]
    public void QuitDialogAndEscapeQuit()
    {
        Run("click Quit");
        Assert.True(Shown("Quitpanel"));
        Assert.False(Shown("Startpanel"));
        Run("click NOQuit");
        Assert.True(Shown("Startpanel"));
        Assert.False(Shown("Quitpanel"));
        Assert.False(Application.quitRequested);
        Assert.Contains("quit", Run("click yesQuit"));
        Assert.True(Application.quitRequested);
        // Clearing the flag lets the Escape check prove that the key sets it again on its own.
        Application.quitRequested = false;
        Assert.Contains("Quit Called", Run("key Escape"));
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void BackAndBackonGuiReturnToTheStartPanel()
    {
        Run("click Selectplayer", "click back");
        Assert.True(Shown("Startpanel"));
        Assert.False(Shown("playerselection") || Shown("cam2"));
        Run("click ConnectMP", "click BackonGui");
        Assert.True(Shown("Startpanel"));
        Assert.False(Shown("ButtonBtn"));
    }

    [Fact]
    public void LinksOpenTheirPages()
    {
        Assert.Contains("open https://www.facebook.com/examplestudio/", Run("click link"));
        Assert.Contains("open https://www.facebook.com/examplegames", Run("click FacebookLink"));
    }

    [Fact]
    public void ConnectMPShowsItsView()
    {
        Run("click ConnectMP");
        Assert.True(Shown("ButtonBtn"));
        Assert.False(Shown("Startpanel"));
    }

    [Fact]
    public void LevelButtonStoresTheLevelAndLoadsTheGameBehindARisingBar()
    {
        string printed = Run("click Play", "click LvlBtn0");
        Assert.Equal(0, PlayerPrefs.GetInt("currentLevel"));
        Assert.Contains("Photon disconnected", printed);
        Assert.False(Shown("HelipadEscapeGame") || Shown("DemoGUI") || Shown("Player"));
        Assert.True(Shown("LoadingScreen"));
        var bar = new List<float>();
        // Samples the bar before each 0.1-second wait until the scene leaves the menu, taking at
        // most 20 samples.
        while (SceneManager.GetActiveScene().name == "MainMenu" && bar.Count < 20)
        {
            bar.Add(Get<Slider>("Slider").value);
            Run("wait 0.1");
        }
        // The samples must equal their sorted order, so the bar never moves backwards.
        Assert.Equal(bar.OrderBy(v => v), bar);
        Assert.True(bar.Count > 5 && bar.Last() > 0.8f);
        Assert.Contains("level one selected", output.ToString());
    }

    [Fact]
    public void LevelButtonsOpenWithLevelsCompleted()
    {
        Assert.Equal(new[] { 0 }, Unlocked());
        // With LevelsCompleted at 1, only button 0 is interactable, so clicking button 3 leaves
        // the scene unchanged.
        Run("click Play", "click LvlBtn3");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.False(Shown("LoadingScreen"));

        PlayerPrefs.SetInt("LevelsCompleted", 3);
        // The buttons read the count when the menu loads. A count of 3 unlocks buttons 0 to 2, one
        // fewer than the count. The reload also leaves the stored count as it is.
        SceneManager.LoadScene(0);
        Assert.Equal(new[] { 0, 1, 2 }, Unlocked());
        Assert.Equal(3, PlayerPrefs.GetInt("LevelsCompleted"));
    }

    static int[] Unlocked()
    {
        // Expects buttons LvlBtn0 to LvlBtn19. A missing one makes Find return null, and the
        // GetComponent call then throws.
        return Enumerable.Range(0, 20).Where(n => Get<Button>("LvlBtn" + n).interactable).ToArray();
    }
}
