/*
 * Switches between the menu and in-game HUDs: button handlers change which HUD root is active, set
 * the game state on the shared MainScript, and freeze or restore Time.timeScale. Flags kept in
 * PlayerPrefs ("GameState", "LoadScreen", "sound", "Todaydate") carry across reloads of the
 * "templeRun" scene, and Start reads them back so a restart skips the main menu and the sound
 * choice persists. Start also caches sprites, sliders and audio sources that later methods rely
 * on, so it must run before them. Timed UI steps are chained with Invoke, which uses scaled time.
 */
using UnityEngine ;

public class ClickManagerScript : MonoBehaviour
{
    public GameObject Main_menuHUD  ;
    public GameObject Game_playHUD  ;
    public GameObject Game_pauseHUD ;
    public GameObject MovingPanel_GamePauseHUD  ;
    public GameObject Game_overHUD  ;
    public GameObject ShopHUD       ;
    public GameObject SoundBtn      ;
    public GameObject PauseSoundButton      ;
    public GameObject grid          ;
    public GameObject bgGrid        ;
    public GameObject _progressbar  ;
    public GameObject _multiplyerIcon   ;
    public GameObject _secondProgressbar ;
    public GameObject _secondMultiplyerIcon ;
    public GameObject FbButton      ;
    public GameObject MeCharacterHUD;
    public GameObject MissionHUD     ;
    public GameObject Splash        ;
    public GameObject DailyCoinsToken     ;
    public ScoreManager scoreScript ;
    /// <summary>
    /// Filled once in Start, so StartSound and StopSound affect only the sources found at that
    /// moment.
    /// </summary>
    private AudioSource[] audioSources ;
    private UISlicedSprite bg      ;
    private UISlicedSprite PauseSoundBtnBg      ;
    public MainScript _gameStateValue   ;
    private UISprite progressBar_Sprite ;
    private UISprite secondProgressBar_Sprite ;
    private UISlider slider     ;
    private UISlider secondSlider   ;
     private UILabel DailyTokenLabel;
    
    public NerdFlurry mNerdFlurry;
    /// <summary>
    /// Position flag for settinsclick: true after the grids were moved up, false after they were
    /// moved down.
    /// </summary>
    private bool shareButtonBool ;
    private string FLURRY_API_KEY="YOUR_FLURRY_API_KEY";

    private string shareWhatsApp="Hey Friend Download This Awesome PandaRun 3D Game for Free  Click Here :-    https://play.google.com/store/apps/details?id=com.norsavel.runpandarun3d" ;
    private string shareCommon="Hey Friend Download This Awesome PandaRun 3D Game for Free  Click Here :-     https://play.google.com/store/apps/details?id=com.norsavel.runpandarun3d" ;
    void Start ()
    {
       DailyTokenLabel = DailyCoinsToken.transform.GetChild(0).gameObject.GetComponent<UILabel>();
        
       mNerdFlurry=new NerdFlurry();
       mNerdFlurry.StartSession(FLURRY_API_KEY);
       mNerdFlurry.LogEvent("PandaRun3D Event",true);
        
        // The date is formatted as MM/dd/yyyy in local time. Any mismatch with the stored
        // "Todaydate", including having none stored, grants 500 coins and stores today's date, so
        // a second launch on the same day grants nothing.
        string CurrentDate=System.DateTime.Now.ToString("MM/dd/yyyy");
        if(!PlayerPrefs.GetString("Todaydate").Equals(CurrentDate))
        {
        scoreScript.SaveCoins(500);
        DailyToken("500  Coins  Added");
        PlayerPrefs.SetString("Todaydate",CurrentDate);   
        }
       
        
        // FindObjectsOfType returns only components on active objects, so audio on objects
        // inactive at Start is not collected.
        audioSources = FindObjectsOfType(typeof(AudioSource))as AudioSource[];
        
        bg = SoundBtn.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
        
        PauseSoundBtnBg = PauseSoundButton.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();

        
        
        progressBar_Sprite = _multiplyerIcon.GetComponent<UISprite>();
        secondProgressBar_Sprite = _secondMultiplyerIcon.GetComponent<UISprite>();
        
        slider = _progressbar.GetComponent<UISlider>();
        secondSlider = _secondProgressbar.GetComponent<UISlider>();
        
        
        // RestartClickBtn and RestartScreen store "restart" before reloading, so the reloaded
        // scene goes straight to gameplay. The flag is not cleared here.
        if(PlayerPrefs.GetString("GameState").Equals("restart"))
        {
            Main_menuHUD.SetActiveRecursively(false);
            Game_playHUD.SetActiveRecursively(true);
            _gameStateValue.gameState = GameState.GameRunning;
        }
        // Only the main sound button is set here. GamePauseBackHandleScript sets the pause
        // button's sprite from the same key.
        if(PlayerPrefs.GetString("sound").Equals("off"))
        {
            bg.spriteName = "mute_button";
            StopSound();
        }
        else
        {
            bg.spriteName = "sound_button";
            StartSound();
        }
    }
   /// <summary>
   /// Runs with true when the app goes to the background. It pauses only a running game, so other
   /// states such as the main menu are not overwritten with GamePaused.
   /// </summary>
   void OnApplicationPause(bool pause)
   {
       if(pause)
       {    
           if(_gameStateValue.gameState == GameState.GameRunning)
           {
               PauseClickBtn();
           }
       }
   }
    void awaitForLoadingScreen()
    {
        Splash.SetActiveRecursively(false);
    }
    public void MoreApp()
    {
        mNerdFlurry.LogEvent("Moreapp Clicked",false);
        Application.OpenURL ("http://moreapps.example/webmoreapp/games/latestGames.php?packagename=com.common.game");
    }
    void PlayClickBtn()
    {
            _gameStateValue.gameState = GameState.GameRunning;
            Main_menuHUD.SetActiveRecursively(false);
            Game_playHUD.SetActiveRecursively(true);
    }
    public void MeButtonClick()
    {
           Main_menuHUD.SetActiveRecursively(false);
           MeCharacterHUD.SetActiveRecursively(true);
    }
    public void BackButtonOnMeHUDClick()
    {
        PlayerPrefs.SetString("LoadScreen","LoadAdd") ; 
        Application.LoadLevel("templeRun");
    }
    
    public void MissionBtnClick()
    {
        mNerdFlurry.LogEvent("Mission Button Clicked",false);
        Main_menuHUD.SetActiveRecursively(false);
        MissionHUD.SetActiveRecursively(true);
    }
    public void BackButtonOnMissionClick()
    {
        MissionHUD.SetActiveRecursively(false);
        Main_menuHUD.SetActiveRecursively(true);
    }
    void ShopClickBtn()
    {
        mNerdFlurry.LogEvent("Shop Button Clicked",false);
        Main_menuHUD.SetActiveRecursively(false);
        ShopHUD.SetActiveRecursively(true);
    }
    public void MainMenuRateThisAppClick()
    {
       
        Application.OpenURL("market://details?id=com.norsavel.runpandarun3d") ;
    }
    /// <summary>
    /// Alternates between two targets: both grids tween together over 0.5 s to y 21.81496 or to y
    /// -137.095.
    /// </summary>
    public void settinsclick()
    {
        if(!shareButtonBool)
        {
        TweenPosition.Begin(bgGrid,0.5f,new Vector3(0f, 21.81496f, 0f));
        TweenPosition.Begin(grid,0.5f,new Vector3(0f, 21.81496f, 0f));
            
            shareButtonBool =  true;
        }
        else{
        TweenPosition.Begin(bgGrid,0.5f,new Vector3(0f, -137.095f, 0f));
        TweenPosition.Begin(grid,0.5f,new Vector3(0f, -137.095f, 0f));
            shareButtonBool=false;
        }
    }

    /// <summary>
    /// Reads the current state from the main button's sprite, then writes both buttons' sprites and
    /// the "sound" key so all three stay in step.
    /// </summary>
    void SoundClickBtn()
    {
       
        if(bg.spriteName == "sound_button")
        {
            PlayerPrefs.SetString("sound","off");
            bg.spriteName = "mute_button" ;
            PauseSoundBtnBg.spriteName = "mute_button" ;
            StopSound();
        }
        else
        {
            PlayerPrefs.SetString("sound","on");
            bg.spriteName = "sound_button" ;
            PauseSoundBtnBg.spriteName = "sound_button" ;
            StartSound();
        }
    }
    
    /// <summary>
    /// Called by the escape handler in GamePlayBackHandleScript and by OnApplicationPause. Setting
    /// timeScale to 0 makes Time.deltaTime zero, which stops the escape handler from calling this
    /// again while paused.
    /// </summary>
    public void PauseClickBtn()
    {
        _gameStateValue.gameState = GameState.GamePaused;
        // Freezing time stops gameplay and Invoke; the tween runs in real time, so the panel still
        // slides in while paused.
        Time.timeScale = 0f ;
        Game_pauseHUD.SetActiveRecursively(true);
        TweenPosition.Begin(MovingPanel_GamePauseHUD,0.5f,new Vector3(56.9537f, 0f, 15.66136f));
    }

    
    /// <summary>
    /// Sets the icon sprite to the given name and shows both the icon and its bar. The second-bar
    /// methods mirror this on separate objects.
    /// </summary>
    public void showProgressPowerImage(string power)
    {
        progressBar_Sprite.spriteName = power;
        _multiplyerIcon.SetActiveRecursively(true);
        _progressbar.SetActiveRecursively(true);
    }
    public void showSecondProgressPowerImage(string secondpower)
    {
        secondProgressBar_Sprite.spriteName = secondpower;
        _secondMultiplyerIcon.SetActiveRecursively(true);
        _secondProgressbar.SetActiveRecursively(true);
    }
    
    public void invisibleProgressPowerImage()
    {
        _multiplyerIcon.SetActiveRecursively(false);
        _progressbar.SetActiveRecursively(false);
    }
    public void invisibleSecondProgressPowerImage()
    {
        _secondMultiplyerIcon.SetActiveRecursively(false);
        _secondProgressbar.SetActiveRecursively(false);
    }
    
    /// <summary>
    /// The value is written first, and the bar hides itself once it is nearly empty: x = 0.005
    /// hides the icon and bar, while x = 0.02 keeps them visible.
    /// </summary>
    public void progressSliderUpdate(float x){
        slider.sliderValue = x;
        
        if(x < 0.01f){
            invisibleProgressPowerImage();
        }
    }
    public void secondProgressSliderUpdate(float x){
        secondSlider.sliderValue = x;
        
        if(x < 0.01f){
            invisibleSecondProgressPowerImage();
        }
    }
    
    /// <summary>
    /// Restores timeScale before loading, because Time.timeScale is global and would otherwise stay
    /// at 0 in the reloaded scene.
    /// </summary>
    void HomeClickBtn()
    {
        Time.timeScale = 1f ;
        PlayerPrefs.SetString("LoadScreen","LoadAdd") ;
        PlayerPrefs.SetString("GameState","Home") ;                            
        Application.LoadLevel("templeRun");
    }
    void RestartClickBtn()
    {
        Time.timeScale = 1f ;
        PlayerPrefs.SetString("GameState","restart") ;                  
        Application.LoadLevel("templeRun");
     }
    /// <summary>
    /// timeScale is restored before Invoke, because Invoke runs on scaled time. The 0.6 s delay is
    /// longer than the 0.5 s slide-out tween, so the pause HUD is deactivated only after the panel
    /// has moved away.
    /// </summary>
    void ResumeClickBtn()
    {
        Time.timeScale = 1f ;
        _gameStateValue.gameState = GameState.GameRunning;
        TweenPosition.Begin(MovingPanel_GamePauseHUD,0.5f,new Vector3(-65.36075f,0,0));
        Invoke("DisableGamePauseHUD", 0.6f);
    }
    void DisableGamePauseHUD()
    {
        Game_pauseHUD.SetActiveRecursively(false);
    }
    /// <summary>
    /// Delays the switch to the game-over HUD by one second of scaled time.
    /// </summary>
    public void CallingGameOver()
    {
        Invoke("CallingAfterGameOver",1);
    }
    void CallingAfterGameOver()
    {
        Game_playHUD.SetActiveRecursively(false);
        Game_overHUD.SetActiveRecursively(true);
    }
    void HomeScreen()
    {
        PlayerPrefs.SetString("LoadScreen","LoadAdd") ;  
        PlayerPrefs.SetString("GameState",null) ;                   
        Application.LoadLevel("templeRun");
        
    }
    void RestartScreen()
    {
        PlayerPrefs.SetString("GameState","restart");                 
        Application.LoadLevel("templeRun"); 
    }
    void StartSound()
    {
        foreach(AudioSource audio in audioSources)
        {
            audio.mute =false;
        }
    }
    void StopSound()
    {
        foreach(AudioSource audio in audioSources)
        {
            audio.mute =true;
        }
    }
    void OnApplicationQuit()
    {
        PlayerPrefs.SetString("GameState",null); 
    }
    /// <summary>
    /// Runs a three-step sequence: show the token and slide it to y 417.92 over 1 s; 3 s later
    /// ResetDailyToken slides it to y 511.8535; 1 s after that DeactiveToken hides it, about 4 s in
    /// total.
    /// </summary>
    void DailyToken(string TokenValue)
    {
        DailyCoinsToken.SetActiveRecursively(true);
        DailyTokenLabel.text = TokenValue;
        TweenPosition.Begin(DailyCoinsToken,1f,new Vector3(0f, 417.92f, 0f));
        Invoke("ResetDailyToken",3);
    }
  void ResetDailyToken()
  {
     TweenPosition.Begin(DailyCoinsToken,1f,new Vector3(0f, 511.8535f, 0f));
     Invoke("DeactiveToken",1);
    
   }
    void DeactiveToken()
    {
      DailyCoinsToken.SetActiveRecursively(false);
    }
}
