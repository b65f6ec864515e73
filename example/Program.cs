// The start: it does the engine's part with the stand-in in stubs/UnityEngine.cs. It builds the
// scene "templeRun" in code, as the Unity scene holds it, and turns typed lines into the messages
// that the UI's buttons send, the back key and passing time, printing the screen after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Loops until a script calls Application.Quit or input ends. The screen is printed after Start
    /// and then only after lines that Handle reports as done, so blank or unknown lines print
    /// nothing. Quit runs on both ways out, so scripts get OnApplicationQuit and PlayerPrefs reach
    /// their file.
    /// </summary>
    public static void Main()
    {
        // Start must come first: Print indexes the MainScript found among active objects, and
        // before the scene loads there are none, so that [0] would throw.
        Start();
        Print();
        string line;
        // isQuitting is tested before reading, so a line whose handling quits ends the loop
        // without waiting for one more line.
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
            if (Handle(line))
                Print();
        Quit();
    }

    /// <summary>Registers and loads the scene and runs its first frame.</summary>
    public static void Start()
    {
        // The load looks the name up in a dictionary, so an unregistered name throws. Registering
        // again replaces the builder, which lets Start be called repeatedly to rebuild the scene
        // from scratch.
        Application.RegisterLevel("templeRun", BuildTempleRun);
        Application.LoadLevel("templeRun");
        // LoadLevel only records the name; this Step builds the scene, wakes and starts its active
        // scripts, then runs their first Update.
        Application.Step();
    }

    /// <summary>What the engine does as the game ends: OnApplicationQuit, then PlayerPrefs saved.</summary>
    public static void Quit()
    {
        // Sent to every object, hidden ones too, before the save, so values that scripts set here
        // are written to the file.
        Application.SendToAll("OnApplicationQuit");
        PlayerPrefs.Save();
    }

    /// <summary>
    /// One typed line: "escape", "wait S", "background", or a method name with at most one value,
    /// sent to the first active object that has it; then a frame runs. False when nothing was done.
    /// </summary>
    public static bool Handle(string line)
    {
        // Removing empty entries tolerates extra spaces and turns a blank line into zero words,
        // which returns false without running a frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return false;
        // The key is down only for the Step at the end of this method, which clears it.
        if (words[0] == "escape")
            Input.Press("escape");
        else if (words[0] == "wait")
            Application.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words[0] == "background")
        {
            Application.SendToAll("OnApplicationPause", true);
            Application.SendToAll("OnApplicationPause", false);
        }
        else
        {
            // FirstOrDefault stops at the first script whose type has the method, private ones
            // included, and the lambda leaves that MethodInfo in method. Only active objects are
            // searched, in creation and component order, so a method found only on a hidden
            // screen's script is reported as missing.
            MethodInfo method = null;
            MonoBehaviour script = UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()
                .FirstOrDefault(candidate => (method = candidate.GetType().GetMethod(words[0], MonoBehaviour.AnyMethod)) != null);
            if (script == null)
            {
                Console.WriteLine("No active script has " + words[0]);
                return false;
            }
            // The word after the name is converted to the first parameter's type:
            // "progressSliderUpdate 0.01" gives the float 0.01, and "showProgressPowerImage
            // magnet" gives the string. SendMessage then calls every script on that object that
            // has the name.
            ParameterInfo[] parameters = method.GetParameters();
            script.gameObject.SendMessage(words[0], parameters.Length == 0 ? null
                : Convert.ChangeType(words[1], parameters[0].ParameterType, CultureInfo.InvariantCulture));
        }
        // Running a frame after each action lets Invokes, coroutines, loads and the pressed key
        // take effect before printing.
        Application.Step();
        return true;
    }

    /// <summary>Each active object, indented under its parent, with what it shows.</summary>
    static void Print()
    {
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
        {
            string line = go.name;
            for (Transform parent = go.transform.parent; parent != null; parent = parent.parent)
                line = "  " + line;
            UISprite sprite = go.GetComponent<UISprite>();
            UILabel label = go.GetComponent<UILabel>();
            UISlider slider = go.GetComponent<UISlider>();
            if (sprite != null)
                line += " sprite " + sprite.spriteName;
            if (label != null)
                line += " \"" + label.text + "\"";
            if (slider != null)
                line += " slider " + slider.sliderValue.ToString(CultureInfo.InvariantCulture);
            // The position is shown only when some field is nonzero, and it is printed to two
            // decimals.
            if (!go.transform.localPosition.Equals(new Vector3()))
                line += " at " + go.transform.localPosition;
            Console.WriteLine(line);
        }
        MainScript main = (MainScript)UnityEngine.Object.FindObjectsOfType(typeof(MainScript))[0];
        Console.WriteLine("timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture) + ", " + main.gameState);
        Console.Write(PlayerPrefs.Text());
        Console.WriteLine();
    }

    /// <summary>
    /// The constructor adds each object to the scene's list. The parent is set first, so the
    /// position is relative to it; a null parent makes a root.
    /// </summary>
    static GameObject Make(string name, GameObject parent, Vector3 position = default)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = position;
        return go;
    }

    /// <summary>
    /// The scene "templeRun": only the manager, the main menu and the splash start active.
    /// </summary>
    public static void BuildTempleRun()
    {
        // The load runs this with its loading flag set, so AddComponent wakes nothing. Once the
        // build ends, only objects that are still active get Awake and OnEnable; hidden screens'
        // scripts receive them when first shown.
        GameObject manager = Make("ClickManager", null);
        ClickManagerScript click = manager.AddComponent<ClickManagerScript>();
        // Score, state and audio share the manager object, so Find<MainScript>, Find<AudioSource>
        // and messages sent to that object reach them.
        click.scoreScript = manager.AddComponent<ScoreManager>();
        click._gameStateValue = manager.AddComponent<MainScript>();
        manager.AddComponent<AudioSource>();

        click.Main_menuHUD = Make("Main_menuHUD", null);
        click.Main_menuHUD.AddComponent<MainMenuBackHandleScript>().clickManager = click;
        click.SoundBtn = Make("SoundBtn", click.Main_menuHUD);
        Make("Background", click.SoundBtn).AddComponent<UISlicedSprite>();
        // The tests expect both to slide to y 21.81 and back to -137.10, which is how -137.095
        // prints.
        click.grid = Make("grid", click.Main_menuHUD, new Vector3(0f, -137.095f, 0f));
        click.bgGrid = Make("bgGrid", click.Main_menuHUD, new Vector3(0f, -137.095f, 0f));

        click.Game_playHUD = Make("Game_playHUD", null);
        GamePlayBackHandleScript gamePlay = click.Game_playHUD.AddComponent<GamePlayBackHandleScript>();
        gamePlay.clickManager = click;
        click._progressbar = Make("_progressbar", click.Game_playHUD);
        click._progressbar.AddComponent<UISlider>();
        click._multiplyerIcon = Make("_multiplyerIcon", click.Game_playHUD);
        click._multiplyerIcon.AddComponent<UISprite>();
        click._secondProgressbar = Make("_secondProgressbar", click.Game_playHUD);
        click._secondProgressbar.AddComponent<UISlider>();
        click._secondMultiplyerIcon = Make("_secondMultiplyerIcon", click.Game_playHUD);
        click._secondMultiplyerIcon.AddComponent<UISprite>();

        click.Game_pauseHUD = Make("Game_pauseHUD", null);
        GamePauseBackHandleScript gamePause = click.Game_pauseHUD.AddComponent<GamePauseBackHandleScript>();
        gamePause.gamePlay = gamePlay;
        click.MovingPanel_GamePauseHUD = Make("MovingPanel_GamePauseHUD", click.Game_pauseHUD, new Vector3(-65.36075f, 0f, 0f));
        click.PauseSoundButton = gamePause.SoundBtn = Make("PauseSoundButton", click.MovingPanel_GamePauseHUD);
        Make("Background", click.PauseSoundButton).AddComponent<UISlicedSprite>();

        click.Game_overHUD = Make("Game_overHUD", null);
        click.Game_overHUD.AddComponent<GameOverBackHandleScript>();
        click.ShopHUD = Make("ShopHUD", null);

        click.MeCharacterHUD = Make("MeCharacterHUD", null);
        CharacterScript character = click.MeCharacterHUD.AddComponent<CharacterScript>();
        character.scoreManagerScript = click.scoreScript;
        character.mainUnselected = Make("mainButton", click.MeCharacterHUD).AddComponent<UISprite>();
        character.chinessUnselected = Make("chinessButton", click.MeCharacterHUD).AddComponent<UISprite>();
        character.girlUnselected = Make("girlButton", click.MeCharacterHUD).AddComponent<UISprite>();
        character.mainUnselected.spriteName = character.chinessUnselected.spriteName = character.girlUnselected.spriteName = "unselected_bnt";
        character.mainCharacter = Make("mainCharacter", click.MeCharacterHUD);
        character.chinessCharacter = Make("chinessCharacter", click.MeCharacterHUD);
        character.girlCharacter = Make("girlCharacter", click.MeCharacterHUD);
        character.mainCharacterName = Make("mainCharacterName", click.MeCharacterHUD);
        character.chinessCharacterName = Make("chinessCharacterName", click.MeCharacterHUD);
        character.girlCharacterName = Make("girlCharacterName", click.MeCharacterHUD);

        click.MissionHUD = Make("MissionHUD", null);
        MissionScript mission = click.MissionHUD.AddComponent<MissionScript>();
        mission.scoreManagerScript = click.scoreScript;
        mission.MissionNo = Make("MissionNo", click.MissionHUD).AddComponent<UILabel>();
        mission.MissionTxt = Make("MissionTxt", click.MissionHUD).AddComponent<UILabel>();
        mission.Checked = Make("Checked", click.MissionHUD).AddComponent<UISprite>();

        click.Splash = Make("Splash", null);
        // The token starts hidden at y 511.8535; the tests expect it at 417.92 a second after
        // start.
        click.DailyCoinsToken = Make("DailyCoinsToken", null, new Vector3(0f, 511.8535f, 0f));
        Make("Label", click.DailyCoinsToken).AddComponent<UILabel>();

        // During the load this only clears the active flags down each subtree, without messages;
        // ClickManager, Main_menuHUD and Splash stay active.
        foreach (GameObject hidden in new[] { click.Game_playHUD, click.Game_pauseHUD, click.Game_overHUD, click.ShopHUD,
                                              click.MeCharacterHUD, click.MissionHUD, click.DailyCoinsToken })
            hidden.SetActiveRecursively(false);
    }
}
