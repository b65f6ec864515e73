using UnityEngine ;

/// <summary>
/// Holds the game's state, which the UI scripts read and set; a scene starts on the menu.
/// </summary>
public class MainScript : MonoBehaviour
{
    public GameState gameState ;
}
