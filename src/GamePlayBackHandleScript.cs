/*
 * Hides both progress bars when gameplay starts, and while escape is held it records the real time
 * and pauses through the click manager.
 */
using UnityEngine ;

public class GamePlayBackHandleScript : MonoBehaviour
{
    public ClickManagerScript clickManager ;
    public float  pauseTimeValue ;
    void Awake()
    {
    }
    void Start()
    {
        clickManager.invisibleProgressPowerImage();
        clickManager.invisibleSecondProgressPowerImage();
        
    }
	// Update is called once per frame
	void Update()
    {
       
        
        if(Input.GetKey("escape"))
        {
			// deltaTime is zero once PauseClickBtn has set timeScale to 0, so holding the key
			// pauses only once.
			if(Time.deltaTime!=0)
			{
				pauseTimeValue = Time.realtimeSinceStartup;
            	clickManager.PauseClickBtn();
			}
			
        }
	}
}
