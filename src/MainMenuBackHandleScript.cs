/*
 * On the main menu, Escape ends the tracking session and quits the application.
 */
using UnityEngine;
using System.Collections;

public class MainMenuBackHandleScript : MonoBehaviour
{  
    bool backValue ;
    public GameObject RateDialogBox ; 
    public ClickManagerScript clickManager ;
    void Start()
    {
    }
   void OnEnable()
    {
        StartCoroutine("WaitAndPrint");
    }
    void OnDisable()
    {
        backValue = false ;
    }
    IEnumerator WaitAndPrint ()
    {
        yield return new WaitForSeconds(1);
        backValue =true;
    }
	// Update is called once per frame
	void Update()
    {  
        if(Input.GetKeyDown("escape"))
        {
            // The event name must match the timed event that ClickManagerScript.Start logs, or
            // that event is not closed.
            clickManager.mNerdFlurry.EndTimedEvent("PandaRun3D Event");
            clickManager.mNerdFlurry.EndSession();
            Application.Quit();
        }
	}
}
