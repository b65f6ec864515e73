using UnityEngine;

/// <summary>
/// Attached to the game-over screen; every handler is empty.
/// </summary>
public class GameOverBackHandleScript : MonoBehaviour
{
	// Use this for initialization
	void Awake()
    {
	}
	void OnEnable()
    {
	}
	void Start ()
    {
	
	}
	void Update ()
    {
		
	}
}
