/*
 * Watches the rover's exit value every frame and, when it reaches the value accepted for the
 * loaded scene, plays the stairs sound, puts a finish message into the console's dialog, sets exit
 * to 13 and records the next scene. Touching this trigger pauses the console with override and
 * sets exit to 1.
 */
using UnityEngine;

public class Exit : MonoBehaviour {
	
	public AudioSource goingUpStairs;
	private GameObject player;
	private Rover roverScript;
	private GameObject consoleGUI;
	private GuiScript consoleScript;
	private string newLevel = "";
	
	// Use this for initialization
	void Start () {
		player = GameObject.Find("KopyKat_v5");
		roverScript = player.GetComponent<Rover>();
		consoleGUI = GameObject.Find("GUITest");
		consoleScript = consoleGUI.GetComponent<GuiScript>();
		// Indexing the first element throws if this object has no AudioSource.
		goingUpStairs = GetComponents<AudioSource>()[0];
	}
	
	// Update is called once per frame
	void Update () {
		if(roverScript.exit >= 1) {
			switch(Application.loadedLevelName) {
			case "Level Intro1":
				if(roverScript.exit == 2) {
					goingUpStairs.Play();
					consoleScript.dialog = "Player 2 has finished the level!";
					roverScript.exit = 13; newLevel = "Level B1";
				}
				break;
			case "Level B1":
				if(roverScript.exit == 1) {
					goingUpStairs.Play();
					consoleScript.dialog = "Player 2 has finished the level!";
					roverScript.exit = 13; newLevel = "Credits Menu";
				}
				break;
			}
			
			// The value 13 no longer matches either case above, so the message and sound are not
			// restarted, and the scene loads only once the clip has stopped.
			if(roverScript.exit == 13 && !goingUpStairs.isPlaying) {
				Application.LoadLevel(newLevel);
			}
		}
	}
	
	void OnTriggerEnter (Collider other) {
		Debug.Log("End level!");
		consoleScript.overridePause = true;
		consoleScript.gamePaused = true;
		roverScript.exit = 1;
	}
}
