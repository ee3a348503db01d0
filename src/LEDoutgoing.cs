/*
 * Turns a click on one of the console LED objects into a direction request for the paging
 * Observer. The clicked object's name picks a value from 1 to 5 and writes it into the shared
 * LEDpress field, which Observer reads in its Update and sets back to 0 when the page ends.
 */
using UnityEngine;

public class LEDoutgoing : MonoBehaviour {

    private GameObject observer;
    private Observer observerScript;
    private GameObject consoleGUI;
    private GuiScript consoleScript;

	// Use this for initialization
	void Start () 
    {
        observer = GameObject.Find("ConsoleSecurityView");
        observerScript = observer.GetComponent<Observer>();
        consoleGUI = GameObject.Find("GUITest");
        consoleScript = consoleGUI.GetComponent<GuiScript>();
        
	}

    private void Update()
    {
        
    }

    private void OnMouseDown()
    {
        // Clicks are ignored while paused or while an earlier request is still pending, so a
        // second click can't replace the first before it has been paged.
        if (!consoleScript.gamePaused && observerScript.LEDpress == 0)
        {
            string objectName = gameObject.name;
            print(gameObject.name);

            // Names other than LED1 to LED5 leave LEDpress at 0, so the click has no effect.
            if (objectName == "LED1")
            {
                observerScript.LEDpress = 1;
            }
            else if (objectName == "LED2")
            {
                observerScript.LEDpress = 2;
            }
            else if (objectName == "LED3")
            {
                observerScript.LEDpress = 3;
            }
            else if (objectName == "LED4")
            {
                observerScript.LEDpress = 4;
            }
            else if (objectName == "LED5")
            {
                observerScript.LEDpress = 5;
            }



        }

    }


}
