/*
 * Drives the scene through the same Program.Start and Program.Handle calls that the console host
 * uses, then checks what the scripts leave behind. xUnit makes a new instance for each Fact, and
 * the constructor resets the shared static state, captures Console output and loads a fresh scene.
 * The helpers search active objects only, so Find returns the first match in creation order and
 * Shown also serves as the visibility check. Console, Time, PlayerPrefs and the scene are static,
 * so the assembly attribute stops the tests from running in parallel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, then the rules they rest on. Each test starts the game as
/// example/Program.cs does, on cleared PlayerPrefs, and drives it with the same typed lines.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Collects everything printed, so tests can search for the lines written by the analytics and
    /// OpenURL calls.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // Cleared prefs make each start a first run, which the first test expects to add 500
        // coins. timeScale is reset because a test that pauses leaves it at 0.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Console.SetOut(output);
        Program.Start();
    }

    /// <summary>
    /// The cast goes through object because T has no constraint; indexing throws when nothing of
    /// that type is active.
    /// </summary>
    static T Find<T>()
    {
        return (T)(object)UnityEngine.Object.FindObjectsOfType(typeof(T))[0];
    }

    /// <summary>
    /// Each use looks the object up again, so these follow the rebuilt objects after a reload. A
    /// reference kept from before a reload is no longer in the scene, and Shown is false for it.
    /// </summary>
    static ClickManagerScript Click => Find<ClickManagerScript>();
    static GameState State => Find<MainScript>().gameState;
    static bool Muted => Find<AudioSource>().mute;

    /// <summary>
    /// Each line must count as handled, and the line is the failure message, so a misspelled method
    /// fails where it is sent. Each line also runs at least one frame.
    /// </summary>
    static void Send(params string[] lines)
    {
        foreach (string line in lines)
            Assert.True(Program.Handle(line), line);
    }

    static bool Shown(GameObject go)
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Contains(go);
    }

    static string Sprite(GameObject button)
    {
        return button.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName;
    }

    /// <summary>
    /// Compared as the two-decimal string, so tiny float differences do not break the checks.
    /// </summary>
    static string Position(GameObject go)
    {
        return go.transform.localPosition.ToString();
    }

    [Fact]
    public void StartShowsTheMenuAndSlidesTheDailyCoinsInAndOut()
    {
        Assert.True(Shown(Click.Main_menuHUD) && Shown(Click.Splash));
        Assert.Contains("NerdFlurry.StartSession", output.ToString());
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("500  Coins  Added", Click.DailyCoinsToken.transform.GetChild(0).gameObject.GetComponent<UILabel>().text);
        // The waits run 51, 91, 16 and 51 frames of 0.02 s. The token should sit at 417.92 after
        // the first two, be moving up but still shown after the third, and be hidden after the
        // last.
        Send("wait 1");
        Assert.Equal("(0.00, 417.92, 0.00)", Position(Click.DailyCoinsToken));
        Send("wait 1.8");
        Assert.Equal("(0.00, 417.92, 0.00)", Position(Click.DailyCoinsToken));
        Send("wait 0.3");
        Assert.True(Click.DailyCoinsToken.transform.localPosition.y > 417.93f && Shown(Click.DailyCoinsToken));
        Send("wait 1");
        Assert.False(Shown(Click.DailyCoinsToken));
    }

    [Fact]
    public void SplashHides()
    {
        Send("awaitForLoadingScreen");
        Assert.False(Shown(Click.Splash));
    }

    [Fact]
    public void SoundToggleIsKeptByTheNextStart()
    {
        // Muting stores "off"; the Start below rebuilds the scene, and the new one must read that
        // value back onto the audio and both buttons.
        Send("SoundClickBtn");
        Assert.True(Muted);
        Assert.Equal("off", PlayerPrefs.GetString("sound"));
        Program.Start();
        Send("PauseClickBtn");
        Assert.True(Muted);
        Assert.Equal("mute_button", Sprite(Click.SoundBtn));
        Assert.Equal("mute_button", Sprite(Click.PauseSoundButton));
        Send("SoundClickBtn");
        Assert.False(Muted);
        Assert.Equal("sound_button", Sprite(Click.SoundBtn));
        Assert.Equal("sound_button", Sprite(Click.PauseSoundButton));
        Assert.Equal("on", PlayerPrefs.GetString("sound"));
    }

    [Fact]
    public void PlayShowsTheGameScreenWithoutPowerUpBars()
    {
        Send("PlayClickBtn");
        Assert.False(Shown(Click.Main_menuHUD));
        Assert.True(Shown(Click.Game_playHUD));
        Assert.Equal(GameState.GameRunning, State);
        // The four power-up objects sit under Game_playHUD, yet each must stay hidden itself once
        // its parent is shown.
        Assert.False(Shown(Click._progressbar) || Shown(Click._multiplyerIcon) || Shown(Click._secondProgressbar) || Shown(Click._secondMultiplyerIcon));
    }

    [Fact]
    public void EscapeDuringARunPauses()
    {
        Send("PlayClickBtn", "escape");
        Assert.Equal(GameState.GamePaused, State);
        Assert.Equal(0f, Time.timeScale);
        // The slide keeps going at timeScale 0 because TweenPosition follows real time; 26 frames
        // bring the panel to the expected spot.
        Send("wait 0.5");
        Assert.True(Shown(Click.Game_pauseHUD));
        Assert.Equal("(56.95, 0.00, 15.66)", Position(Click.MovingPanel_GamePauseHUD));
    }

    [Fact]
    public void ResumeHidesThePauseScreenAfterItsSlide()
    {
        Send("PlayClickBtn", "PauseClickBtn", "ResumeClickBtn");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameState.GameRunning, State);
        // After 26 frames the panel is back at its built x while its screen is still shown; 6 more
        // frames hide it.
        Send("wait 0.5");
        Assert.Equal("(-65.36, 0.00, 0.00)", Position(Click.MovingPanel_GamePauseHUD));
        Assert.True(Shown(Click.Game_pauseHUD));
        Send("wait 0.1");
        Assert.False(Shown(Click.Game_pauseHUD));
    }

    [Fact]
    public void HomeReloadsToTheMenuFromPauseAndGameOver()
    {
        Send("PlayClickBtn", "PauseClickBtn", "HomeClickBtn");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown(Click.Main_menuHUD));
        Assert.Equal(GameState.GameMenu, State);
        // HomeClickBtn loads the level anew, so Click here already returns the rebuilt manager.
        Send("PlayClickBtn", "CallingGameOver", "wait 1", "HomeScreen");
        Assert.True(Shown(Click.Main_menuHUD));
        Assert.False(Shown(Click.Game_overHUD));
    }

    [Fact]
    public void RestartReloadsStraightIntoARun()
    {
        Send("PlayClickBtn", "PauseClickBtn", "RestartClickBtn");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown(Click.Game_playHUD) && !Shown(Click.Main_menuHUD) && !Shown(Click.Game_pauseHUD));
        Assert.Equal(GameState.GameRunning, State);
        Send("CallingGameOver", "wait 1", "RestartScreen");
        Assert.True(Shown(Click.Game_playHUD) && !Shown(Click.Main_menuHUD) && !Shown(Click.Game_overHUD));
    }

    [Fact]
    public void GameOverShowsOneSecondLater()
    {
        // CallingGameOver's frame plus 46 more make 47 frames, 0.94 s of scaled time; the 6 frames
        // of "wait 0.1" bring it to 1.06 s.
        Send("PlayClickBtn", "CallingGameOver", "wait 0.9");
        Assert.False(Shown(Click.Game_overHUD));
        Send("wait 0.1");
        Assert.True(Shown(Click.Game_overHUD));
        Assert.False(Shown(Click.Game_playHUD));
    }

    [Fact]
    public void PowerUpBarsShowAndHideUnderOneHundredth()
    {
        Send("PlayClickBtn", "showProgressPowerImage magnet", "progressSliderUpdate 0.01");
        Assert.True(Shown(Click._progressbar) && Shown(Click._multiplyerIcon));
        Assert.Equal("magnet", Click._multiplyerIcon.GetComponent<UISprite>().spriteName);
        Assert.Equal(0.01f, Click._progressbar.GetComponent<UISlider>().sliderValue);
        // 0.01 keeps the bar and icon shown and 0.009 hides them, which pins the cut-off at one
        // hundredth.
        Send("progressSliderUpdate 0.009");
        Assert.False(Shown(Click._progressbar) || Shown(Click._multiplyerIcon));
        Send("showSecondProgressPowerImage shield", "secondProgressSliderUpdate 0.5");
        Assert.Equal("shield", Click._secondMultiplyerIcon.GetComponent<UISprite>().spriteName);
        Assert.Equal(0.5f, Click._secondProgressbar.GetComponent<UISlider>().sliderValue);
        Send("secondProgressSliderUpdate 0");
        Assert.False(Shown(Click._secondProgressbar) || Shown(Click._secondMultiplyerIcon));
    }

    [Fact]
    public void CharacterSelectOpensOnTheStoredOneAndStoresTheChoice()
    {
        // Stored before opening, so the screen should open on character 1; the assertions tie 0, 1
        // and 2 to the main, chiness and girl characters.
        Click.scoreScript.SetCharacter(1);
        Send("MeButtonClick");
        CharacterScript character = Find<CharacterScript>();
        Assert.True(Shown(character.chinessCharacter) && !Shown(character.mainCharacter) && !Shown(character.girlCharacter));
        Assert.Equal("selected_bnt", character.chinessUnselected.spriteName);
        Send("SelectGirlCharacter", "SelectButton");
        Assert.Equal(2, Click.scoreScript.GetCharacterNumber());
        Assert.Equal("selected_bnt", character.girlUnselected.spriteName);
        Assert.Equal("unselected_bnt", character.chinessUnselected.spriteName);
        Send("BackButtonOnMeHUDClick");
        Assert.True(Shown(Click.Main_menuHUD));
        Send("MeButtonClick", "escape");
        Assert.True(Shown(Click.Main_menuHUD) && !Shown(Click.MeCharacterHUD));
    }

    [Fact]
    public void MissionsShowTheStoredMission()
    {
        // The stored number is shown one higher: 3 reads "- 4".
        PlayerPrefs.SetInt("MissionNumber", 3);
        Send("MissionBtnClick");
        MissionScript mission = Find<MissionScript>();
        Assert.Equal("- 4", mission.MissionNo.text);
        Assert.Equal("Roll form 10 berriacde in one run", mission.MissionTxt.text);
        Send("BackButtonOnMissionClick");
        Assert.True(Shown(Click.Main_menuHUD) && !Shown(Click.MissionHUD));
        Send("MissionBtnClick", "escape");
        Assert.True(Shown(Click.Main_menuHUD) && !Shown(Click.MissionHUD));
    }

    [Fact]
    public void ShopOpensAndIsLogged()
    {
        Send("ShopClickBtn");
        Assert.True(Shown(Click.ShopHUD) && !Shown(Click.Main_menuHUD));
        Assert.Contains("NerdFlurry.LogEvent Shop Button Clicked", output.ToString());
    }

    [Fact]
    public void SettingsPanelSlidesOpenAndClosed()
    {
        Send("settinsclick", "wait 0.5");
        Assert.Equal("(0.00, 21.81, 0.00)", Position(Click.grid));
        Assert.Equal("(0.00, 21.81, 0.00)", Position(Click.bgGrid));
        Send("settinsclick", "wait 0.5");
        Assert.Equal("(0.00, -137.10, 0.00)", Position(Click.grid));
        Assert.Equal("(0.00, -137.10, 0.00)", Position(Click.bgGrid));
    }

    [Fact]
    public void RateAndMoreAppsOpenTheirAddresses()
    {
        // Both actions only print, so the checks search the captured output for their OpenURL
        // lines and the logged event.
        Send("MainMenuRateThisAppClick", "MoreApp");
        Assert.Contains("OpenURL market://details?id=com.norsavel.runpandarun3d", output.ToString());
        Assert.Contains("NerdFlurry.LogEvent Moreapp Clicked", output.ToString());
        Assert.Contains("OpenURL http://moreapps.example/", output.ToString());
    }

    [Fact]
    public void QuitEndsTheSessionAndClearsTheRestartFlag()
    {
        // Restart leaves state that sends a start straight into a run; after Program.Quit, the
        // Start below must land on the menu instead.
        Send("RestartClickBtn");
        Program.Quit();
        Program.Start();
        Assert.True(Shown(Click.Main_menuHUD) && !Shown(Click.Game_playHUD));
        // On the menu, escape is expected to quit and to end the timed event and the session.
        Send("escape");
        Assert.True(Application.isQuitting);
        Assert.Contains("NerdFlurry.EndTimedEvent PandaRun3D Event", output.ToString());
        Assert.Contains("NerdFlurry.EndSession", output.ToString());
    }

    [Fact]
    public void DailyCoinsComeOnceACalendarDay()
    {
        // A second start on the same day adds nothing and keeps the token hidden. An earlier
        // stored day makes the next start add 500 again.
        Program.Start();
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Assert.False(Shown(Click.DailyCoinsToken));
        PlayerPrefs.SetString("Todaydate", "01/01/2000");
        Program.Start();
        Assert.Equal(1000, PlayerPrefs.GetInt("Coins"));
        Assert.True(Shown(Click.DailyCoinsToken));
    }

    [Fact]
    public void AnyStoredSoundValueButOffMeansSoundOn()
    {
        // Only the exact lowercase "off" counts as muted.
        PlayerPrefs.SetString("sound", "OFF");
        Program.Start();
        Assert.False(Muted);
        Assert.Equal("sound_button", Sprite(Click.SoundBtn));
    }

    [Fact]
    public void OnlyARunPausesAndEscapeHeldDoesNotPauseAgain()
    {
        // background sends pause and resume back to back: on the menu nothing changes, and during
        // a run the game stays paused.
        Send("background");
        Assert.Equal(GameState.GameMenu, State);
        Assert.False(Shown(Click.Game_pauseHUD));
        Send("PlayClickBtn", "background");
        Assert.Equal(GameState.GamePaused, State);
        Send("ResumeClickBtn", "escape");
        GamePlayBackHandleScript gamePlay = Find<GamePlayBackHandleScript>();
        // The first escape pauses. A second escape 26 frames later, while still paused, must leave
        // the recorded pause time unchanged.
        float pausedAt = gamePlay.pauseTimeValue;
        Send("wait 0.5", "escape");
        Assert.Equal(pausedAt, gamePlay.pauseTimeValue);
    }

    [Fact]
    public void MissionTenIsCheckedAndLaterNumbersChangeNothing()
    {
        PlayerPrefs.SetInt("MissionNumber", 10);
        Send("MissionBtnClick");
        MissionScript mission = Find<MissionScript>();
        Assert.Equal("- 10", mission.MissionNo.text);
        Assert.Equal("box-with-arrow", mission.Checked.spriteName);
        // A number past 10 must leave the text from the previous opening in place.
        PlayerPrefs.SetInt("MissionNumber", 11);
        Send("BackButtonOnMissionClick", "MissionBtnClick");
        Assert.Equal("- 10", mission.MissionNo.text);
        Assert.Equal("Get 2000 coins", mission.MissionTxt.text);
    }

    [Fact]
    public void SelectButtonStoresThePreviewedCharacter()
    {
        Send("MeButtonClick", "SelectChinessCharacter", "SelectButton");
        Assert.Equal(1, Click.scoreScript.GetCharacterNumber());
        Send("SelectMainCharacter", "SelectButton");
        Assert.Equal(0, Click.scoreScript.GetCharacterNumber());
        Assert.Equal("selected_bnt", Find<CharacterScript>().mainUnselected.spriteName);
    }
}
