/*
 * Shows the player's current mission. Each time the panel is enabled, it asks the score manager
 * for the mission index and fills the number and description labels from a fixed table. Escape
 * reloads the main scene.
 */
using UnityEngine;
public class MissionScript : MonoBehaviour
{
    public UILabel MissionNo ;
    public UILabel MissionTxt;
    public ScoreManager scoreManagerScript ;
    public UISprite Checked;
    // Use this for initialization
    void Start ()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown("escape"))
        {
            Application.LoadLevel("templeRun") ;
        }
    }
    /// <summary>
    /// Runs in OnEnable rather than Start, so the labels are refreshed every time the panel is
    /// shown, not just the first time.
    /// </summary>
    void OnEnable()
    {
      SelectMission(scoreManagerScript.GetMissionNumber());
    }

    /// <summary>
    /// The index is zero-based and the shown number one-based: index 0 shows "- 1" and index 8
    /// shows "- 9". Indices 9 and 10 show the same number and text, but only 10 changes the Checked
    /// sprite, and no case resets it afterwards. Values outside 0–10 leave the labels unchanged.
    /// </summary>
    void SelectMission(int mission)
    {
        switch(mission)
        {
                case 0:
                MissionNo.text = "- 1";
                MissionTxt.text = "Get 100 coins in one run";
                break;
                case 1:
                MissionNo.text = "- 2";
                MissionTxt.text = "Get 500 coins in one run";
                break;
                case 2:
                MissionNo.text = "- 3";
                MissionTxt.text = "Jump over 10 bericade in one run";
                break;
                case 3:
                MissionNo.text = "- 4";
                MissionTxt.text = "Roll form 10 berriacde in one run";
                break;
                case 4:
                MissionNo.text = "- 5";
                MissionTxt.text = "Get 1500 coins in one run";
                break;
                case 5:
                MissionNo.text = "- 6";
                MissionTxt.text = "Kill 10 luka in one run";
                break;
                case 6:
                MissionNo.text = "- 7";
                MissionTxt.text = "Jump over 25 berricde in one run";
                break;
                case 7:
                MissionNo.text = "- 8";
                MissionTxt.text = "Roll from 25 beericde in one run";
                break;
                case 8:
                MissionNo.text = "- 9";
                MissionTxt.text = "Spend 5000 money";
                break;
                case 9:
                MissionNo.text = "- 10";
                MissionTxt.text = "Get 2000 coins";
                break;
                case 10:
                MissionNo.text = "- 10";
                MissionTxt.text = "Get 2000 coins";
                Checked.spriteName = "box-with-arrow";
                break;
                
        }
    }
}
