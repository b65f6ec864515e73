using UnityEngine ;

/// <summary>
/// Keeps the coins, the chosen character and the current mission in PlayerPrefs; each reads 0
/// when unset.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public int GetCharacterNumber()
    {
        return PlayerPrefs.GetInt("CharacterNumber") ;
    }
    public void SetCharacter(int character)
    {
        PlayerPrefs.SetInt("CharacterNumber",character) ;
    }
    public int GetMissionNumber()
    {
        return PlayerPrefs.GetInt("MissionNumber") ;
    }
    public void SaveCoins(int coins)
    {
        PlayerPrefs.SetInt("Coins",PlayerPrefs.GetInt("Coins") + coins) ;
    }
}
