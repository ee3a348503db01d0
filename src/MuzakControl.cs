/*
 * Maps a click on a song object to a zero-based track index in the console script's muzakPress
 * field, using the object's name.
 */
using UnityEngine;

public class MuzakControl : MonoBehaviour {

    private GameObject consoleGUI;
    private GuiScript consoleScript;

	// Use this for initialization
	void Start () 
    {
        consoleGUI = GameObject.Find("GUITest");
        consoleScript = consoleGUI.GetComponent<GuiScript>();
        
	}

    private void Update()
    {
        
    }

    private void OnMouseDown()
    {
        string objectName = gameObject.name;
        print(gameObject.name);

        // While paused, the name is swapped for one that matches no branch, so the click is
        // dropped and muzakPress stays as it was.
        if (consoleScript.gamePaused)
        {
            objectName = "none";
        }

        // Each index is one below the song number, so Song3 writes 2.
        if (objectName == "Song1")
        {
            consoleScript.muzakPress = 0;
        }
        else if (objectName == "Song2")
        {
            consoleScript.muzakPress = 1;
        }
        else if (objectName == "Song3")
        {
            consoleScript.muzakPress = 2;
        }
        else if (objectName == "Song4")
        {
            consoleScript.muzakPress = 3;
        }

    }


}
