/*
 * xUnit tests that play the MainMenu and Game scenes through the host's text commands and check
 * the results in active objects, UI texts, sliders, PlayerPrefs and GameManager's static fields.
 * Frames are 0.1 s, so "wait S" runs S×10 frames, and each wait is chosen to end just before or
 * just after a timed event. Output from Run is searched for printed lines such as played sounds,
 * shown ads and quits.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests : HostTest
{
    static GameManager Game
    {
        get { return GameManager.Instance; }
    }

    /// <summary>
    /// With no name, every active clone counts; Clones("laptop") counts only objects named
    /// laptop(Clone), the name Instantiate gives its copies.
    /// </summary>
    static int Clones(string name = "")
    {
        return Engine.Active().Count(g => g.name.EndsWith(name + "(Clone)"));
    }

    [Fact]
    public void EachLevelGetsItsTimeTargetPlayerSpawnAndEnemies()
    {
        // per level: seconds, kills to win, spawned copies, scene enemies switched on
        var levels = new (float, int, int, bool)[]
        {
            (60, 7, 1, false), (45, 4, 0, false), (120, 5, 1, false), (120, 6, 4, true), (45, 4, 4, true),
            (35, 4, 4, false), (35, 6, 5, false), (35, 5, 5, true), (60, 5, 0, false), (30, 5, 5, true),
            (75, 6, 9, true), (70, 6, 0, true), (45, 5, 5, false), (20, 3, 0, true), (25, 6, 13, true),
            (75, 4, 0, false), (45, 10, 0, false), (15, 3, 0, false), (25, 4, 0, false), (20, 5, 0, false),
        };
        for (int n = 0; n < levels.Length; n++)
        {
            Level(n);
            // One frame, so that Update runs once before the values are read.
            Run("wait 0.1");
            Assert.Equal(levels[n], (Game.RemainingTime, Game.numberofEnemies, Clones(), Shown("Enimes0")));
            // player is a private field, so it is read by reflection. Its x equals the level index
            // because the host places the playerpos markers at x equal to their index.
            var player = (GameObject)typeof(GameManager).GetField("player", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Game);
            Assert.Equal(n, player.transform.position.x);
        }
    }

    [Fact]
    public void IntroCamerasHandOverToThePlayer()
    {
        Level(0);
        Assert.True(Shown("SecurityCam") && Shown("laptop(Clone)"));
        Assert.False(Shown("player") || Shown("fpscam") || Shown("FPSWeapon") || Shown("controlfreak"));
        // 99 frames end just before the 10 s handover; the next 0.2 s passes it.
        Run("wait 9.9");
        Assert.False(Shown("player"));
        Assert.Contains("laptop destroy", Run("wait 0.2"));
        Assert.True(Shown("player") && Shown("fpscam") && Shown("FPSWeapon") && Shown("controlfreak"));
        Assert.False(Shown("SecurityCam") || Shown("laptop(Clone)"));

        Level(2);
        Assert.True(Shown("cam1") && Shown("hostage(Clone)"));
        Assert.False(Shown("player"));
        Run("wait 5.1");
        // panel6 appears together with the player once the level 2 intro ends, near 5 s.
        Assert.True(Shown("player") && Shown("panel6"));
        Assert.False(Shown("cam1") || Shown("hostage(Clone)"));
    }

    [Fact]
    public void CountdownLabelsFallAndTimeoutFails()
    {
        Level(1);
        Run("wait 0.1");
        Assert.Equal(("00", "45", "00"), (Get<Text>("mins").text, Get<Text>("secs").text, Get<Text>("MilliSecs").text));
        Run("wait 0.5");
        // Five frames later 44.5 s remain, which the labels show as 00, 44, 50.
        Assert.Equal(("00", "44", "50"), (Get<Text>("mins").text, Get<Text>("secs").text, Get<Text>("MilliSecs").text));
        Assert.False(Shown("panel2"));
        // The 45 s run out during this wait; the fail panel then takes another 1.5 s to appear,
        // and Time.timeScale drops to 0.
        Assert.Contains("failed", Run("wait 45"));
        Assert.True(GameManager.timeup);
        Assert.Equal("00", Get<Text>("secs").text);
        Run("wait 1.5");
        Assert.True(Shown("panel2"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LetGoClosesTheObjectivePanel()
    {
        Level(1);
        Assert.True(Shown("panel4"));
        Run("click LetGo");
        Assert.False(Shown("panel4"));
    }

    [Fact]
    public void KillTargetWinsAndLevelZeroRespawnsItsLaptop()
    {
        Level(0);
        // One frame runs after each kill; on level 0, three kills leave two laptop copies and six
        // kills leave three.
        Run("kill", "wait 0.1", "kill", "wait 0.1", "kill", "wait 0.1");
        Assert.Equal(2, Clones("laptop"));
        Run("kill", "wait 0.1", "kill", "wait 0.1", "kill", "wait 0.1");
        Assert.Equal(3, Clones("laptop"));
        // The win comes about 2 s after the seventh kill: it has not happened at 1.9 s, but it has
        // by 2.1 s.
        Run("kill", "wait 1.9");
        Assert.False(Shown("panel1"));
        Assert.Contains("play Audiowinlevel", Run("wait 0.2"));
        Assert.True(Shown("panel1"));
        Assert.False(Shown("hideobject0"));
        // Winning level 0 stores 2 levels completed and current level 1, and stops time.
        Assert.Equal((2, 1, 0f), (PlayerPrefs.GetInt("LevelsCompleted"), PlayerPrefs.GetInt("currentLevel"), Time.timeScale));
        // Escape on the win panel does not pause, as a resume would run the queued wins again.
        Run("key Escape");
        Assert.False(Shown("panel5"));
    }

    [Fact]
    public void NextlevelStartsTheFollowingLevel()
    {
        Level(0);
        // Seven kills meet level 0's target from the table, and 2.2 s covers the delay before the
        // win.
        Run("kill 7", "wait 2.2");
        Assert.Contains("level 2 selected", Run("click Nextlevel"));
        // 4 is level 1's kill target in the table.
        Assert.Equal(4, Game.numberofEnemies);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ThirdFailureShowsSkipLevelWhichPassesTheLevel()
    {
        Level(1);
        for (int failure = 1; failure <= 3; failure++)
        {
            // 47 s covers level 1's 45 s plus the 1.5 s before the fail panel appears.
            Run("wait 47");
            Assert.True(Shown("panel2"));
            Assert.Equal(failure == 3, Shown("skiplevel"));
            Assert.Equal(failure, PlayerPrefs.GetInt("Failed"));
            if (failure < 3) Run("click Restart");
        }
        // CounterFailed is back at 0 once the skip button shows, while PlayerPrefs still holds
        // Failed at 3.
        Assert.Equal(0, GameManager.CounterFailed);
        Assert.Contains("level 3 selected", Run("click skiplevel"));
        Assert.Equal((2, 3), (PlayerPrefs.GetInt("currentLevel"), PlayerPrefs.GetInt("LevelsCompleted")));
    }

    [Fact]
    public void PauseFreezesTimerAndPendingIntroUntilResume()
    {
        Level(0);
        Run("wait 1");
        string seconds = Get<Text>("secs").text;
        // "video" is adsJD's interstitial placement, which is shown only if it was loaded.
        Assert.Contains("ad shown: video", Run("click Pause"));
        Assert.True(Shown("panel5"));
        Assert.False(Shown("hideobject0"));
        // With time stopped, frames still run, but the timer and the 10 s intro stand still.
        Run("wait 20");
        Assert.Equal(seconds, Get<Text>("secs").text);
        Assert.False(Shown("player"));
        // 1 s before the pause plus 9.1 s after it passes the 10 s handover.
        Run("click Resume", "wait 9.1");
        Assert.True(Shown("player") && Shown("hideobject0"));
        Assert.False(Shown("panel5"));
        // Escape pauses a running game; pressed again on the pause panel, it quits.
        Assert.DoesNotContain("quit", Run("key Escape"));
        Assert.True(Shown("panel5"));
        Assert.Contains("quit", Run("key Escape"));
    }

    [Fact]
    public void RestartReloadsTheLevelAndMainMenuLeaves()
    {
        Level(1);
        Run("kill 2", "wait 5", "click Restart", "wait 0.1");
        Assert.Equal(0, GameManager.count);
        Assert.Equal(45, Game.RemainingTime);
        Run("click MainMenu");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(Shown("Startpanel"));
    }

    [Fact]
    public void HealthPackIsUsedOnlyWhenOneIsStoredAndTheBarIsLow()
    {
        Level(1);
        Slider health = Get<Slider>("HealthBar");
        Run("click HealthFunc");
        Assert.Equal(1f, health.value);
        health.value = 0.5f;
        Run("click HealthFunc");
        Assert.Equal(0.5f, health.value);
        PlayerPrefs.SetInt("Health", 2);
        // Only one of the two stored packs is used: the bar goes from 0.5 to about 0.83, and the
        // store from 2 to 1.
        Run("click HealthFunc", "click HealthFunc");
        Assert.Equal(0.83f, health.value, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("Health"));
    }

    [Fact]
    public void ScoreShowsOnItsLabelAndReachesTheMenu()
    {
        Level(1);
        Run("score 10", "score 5");
        Assert.Equal("17", Get<Text>("scoreText").text);
        // Four kills meet level 1's target, and the score reaches PlayerPrefs within the 2.2 s
        // wait.
        Run("kill 4", "wait 2.2");
        Assert.Equal(17, PlayerPrefs.GetInt("Score"));
        Run("click MainMenu");
        Assert.Equal(17, Find("mainmenuManager").GetComponent<mainmenuManager>().Score);
    }

    [Fact]
    public void WeaponButtonCyclesSlotsThreeFiveTwo()
    {
        Level(1);
        foreach (int slot in new[] { 3, 5, 2, 3 })
        {
            Run("click weaponselect");
            // Only the selected slot stays active; the order 3, 5, 2 then wraps back to 3.
            Assert.Equal(new[] { "gunads" + slot }, Engine.Active().Select(g => g.name).Where(n => n.StartsWith("gunads")));
        }
    }

    [Fact]
    public void HostageAndFamilyRescueWinTheLevel()
    {
        Level(1);
        Run("hostage", "wait 0.1");
        Assert.True(Shown("cam1"));
        Assert.False(Shown("fpsplayer") || Shown("FPSWeapon"));
        // The hostage rescue wins after about 4.4 s of frames in all; the family rescue below wins
        // after 5.4 s.
        Run("wait 4.3");
        Assert.False(GameManager.hostageTrigger);
        Assert.True(Shown("panel1"));

        Level(1);
        Run("family", "wait 0.1");
        Assert.True(Shown("cam2fm"));
        Run("wait 5.3");
        Assert.False(GameManager.familyTigger);
        Assert.True(Shown("panel1"));
    }

    [Fact]
    public void GunAudioFollowsTheMenuSoundSetting()
    {
        Level(1);
        Assert.All(Enumerable.Range(0, 6), n => Assert.True(Get<AudioSource>("gunads" + n).enabled));
        Assert.False(AudioListener.pause);

        // The sound is switched off in the menu, then level 1 is chosen through LvlBtn1. The 1 s
        // wait lets the asynchronous load, which gains 0.1 a frame, finish.
        Run("click MainMenu", "click SoundsBtn", "click Play", "click LvlBtn1", "wait 1");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.All(Enumerable.Range(0, 6), n => Assert.False(Get<AudioSource>("gunads" + n).enabled));
        Assert.True(AudioListener.pause);
    }
}
