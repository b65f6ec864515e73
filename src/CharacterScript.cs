/*
 * Runs a character-selection screen with three candidates. Each candidate has a model object and a
 * name object that are shown or hidden together, plus a button sprite that marks the saved choice.
 * When the screen is enabled, it reads the stored character index from the score manager and shows
 * the matching pair. The Select methods only change which pair is visible. SelectButton then saves
 * whichever model is active back to the score manager and moves the "selected" sprite to that
 * candidate's button.
 */
using UnityEngine ;

public class CharacterScript : MonoBehaviour
{
    public ScoreManager scoreManagerScript ;
    public UISprite mainUnselected ;
    public UISprite chinessUnselected ;
    public UISprite girlUnselected ;
    public GameObject mainCharacter ;
    public GameObject chinessCharacter ;
    public GameObject girlCharacter ;
    public GameObject mainCharacterName ;
    public GameObject chinessCharacterName ;
    public GameObject girlCharacterName ;
   
	// Use this for initialization
    void Awake()
    {
        
    }
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Escape reloads the "templeRun" scene. A preview chosen with a Select method is not saved
        // unless SelectButton ran first.
        if(Input.GetKeyDown("escape"))
        {    
            Application.LoadLevel("templeRun") ;
        }
	}
    void OnEnable()
    {
        // Index 0 maps to the main pair, 1 to the chiness pair and 2 to the girl pair; any other
        // value leaves every object as it was. Only the chosen button's sprite is set here, and
        // the other two keep whatever sprite names they already had.
        if (scoreManagerScript.GetCharacterNumber() == 0)
        {
            mainCharacter.SetActiveRecursively(true) ;
            mainCharacterName.SetActiveRecursively(true) ;
            chinessCharacter.SetActiveRecursively(false) ;
            chinessCharacterName.SetActiveRecursively(false) ;
            girlCharacter.SetActiveRecursively(false) ;
            girlCharacterName.SetActiveRecursively(false) ; 
            mainUnselected.spriteName = "selected_bnt" ;  
        }
        else if (scoreManagerScript.GetCharacterNumber() == 1)
        {
            mainCharacter.SetActiveRecursively(false) ;
            mainCharacterName.SetActiveRecursively(false) ;
            chinessCharacter.SetActiveRecursively(true) ;
            chinessCharacterName.SetActiveRecursively(true) ;
            girlCharacter.SetActiveRecursively(false) ;
            girlCharacterName.SetActiveRecursively(false) ;  
            chinessUnselected.spriteName = "selected_bnt" ;     
        }
        else if (scoreManagerScript.GetCharacterNumber() == 2)
        {
            mainCharacter.SetActiveRecursively(false) ;
            mainCharacterName.SetActiveRecursively(false) ;
            chinessCharacter.SetActiveRecursively(false) ;
            chinessCharacterName.SetActiveRecursively(false) ;
            girlCharacter.SetActiveRecursively(true) ;
            girlCharacterName.SetActiveRecursively(true) ;
            girlUnselected.spriteName = "selected_bnt" ;  
        }
    }
    /// <summary>
    /// Preview only: it shows one model and name and hides the other two, but it neither saves the
    /// index nor changes button sprites. SelectButton does both.
    /// </summary>
    public void SelectMainCharacter()
    {
        chinessCharacter.SetActiveRecursively(false) ;
        chinessCharacterName.SetActiveRecursively(false) ;
        girlCharacter.SetActiveRecursively(false) ;
        girlCharacterName.SetActiveRecursively(false) ;
        mainCharacter.SetActiveRecursively(true) ;
        mainCharacterName.SetActiveRecursively(true) ;
    }
    public void SelectChinessCharacter()
    {
        chinessCharacter.SetActiveRecursively(true) ;
        chinessCharacterName.SetActiveRecursively(true) ;
        girlCharacter.SetActiveRecursively(false) ;
        girlCharacterName.SetActiveRecursively(false) ;
        mainCharacter.SetActiveRecursively(false) ;
        mainCharacterName.SetActiveRecursively(false) ;

    }
    public void SelectGirlCharacter()
    {
        chinessCharacter.SetActiveRecursively(false) ;
        chinessCharacterName.SetActiveRecursively(false) ;
        girlCharacter.SetActiveRecursively(true) ;
        girlCharacterName.SetActiveRecursively(true) ;
        mainCharacter.SetActiveRecursively(false) ;
        mainCharacterName.SetActiveRecursively(false) ;
    }
    /// <summary>
    /// Saves the preview by checking which model is active, in the order main, girl, chiness. Each
    /// Select method leaves exactly one model active, so only one branch runs. The indices written
    /// (0, 2, 1) match the mapping OnEnable reads. If no model is active, nothing is saved.
    /// </summary>
    public void SelectButton()
    {
        if(mainCharacter.active)
        {
            scoreManagerScript.SetCharacter(0) ;
            mainUnselected.spriteName = "selected_bnt" ;
            girlUnselected.spriteName = "unselected_bnt" ;
            chinessUnselected.spriteName = "unselected_bnt" ;
        }
        else if (girlCharacter.active)
        {
            scoreManagerScript.SetCharacter(2) ;
            mainUnselected.spriteName = "unselected_bnt" ;
            girlUnselected.spriteName = "selected_bnt" ;
            chinessUnselected.spriteName = "unselected_bnt" ;
        }
        else if(chinessCharacter.active)
        {
            scoreManagerScript.SetCharacter(1) ;
            mainUnselected.spriteName = "unselected_bnt" ;
            girlUnselected.spriteName = "unselected_bnt" ;
            chinessUnselected.spriteName = "selected_bnt" ;
        }

    }
}
