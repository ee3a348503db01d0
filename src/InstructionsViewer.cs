/*
 * Runs the instructions screen and the audio instruction sequences. Update dispatches on
 * activateInstructions: 0 stops, 1 to 4 pick a clip, and other values wrap around. Each Play
 * method starts its clip once, using instructionsState as a started and step marker, then calls
 * CheckInstructions to decide when the sequence ends or advances. Sequence 3 pauses the audio at
 * set times and raises the Observer's pageState so the console lights outgoing-page LEDs; the
 * audio resumes once pageState is back to 0. OnGUI pages through InstructionsPages while
 * instructionsOn is 1.
 */
using UnityEngine;

public class InstructionsViewer : MonoBehaviour {

	public int instructionsOn;
	public Texture2D[] InstructionsPages;
	private int instructionsView;
	private Texture2D activeView;
	public int activateInstructions;

	public AudioClip instructionAudio1;
	public AudioClip instructionAudio2;
	public AudioClip instructionAudio3;
	public AudioClip instructionAudio4;
	private AudioSource instructionsAudio;
	private int instructionsState;
	
	private GameObject consoleGUI;
	private GuiScript consoleScript;
	private GameObject observer;
	private Observer observerScript;
	
	public int userInput = 1;
	private string inputType = "Xbox Controller";
	
	// Use this for initialization
	void Start () {
		instructionsAudio = GetComponent<AudioSource>();
		consoleGUI = GameObject.Find("GUITest");
		consoleScript = consoleGUI.GetComponent<GuiScript>();
		observer = GameObject.Find("ConsoleSecurityView");
		observerScript = observer.GetComponent<Observer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Kill playing instructions audio if needed - MANUAL TESTING ONLY
		if(Input.GetKeyDown ("n")) instructionsAudio.Stop();
		
		if(userInput == 0) {
			inputType = "Xbox Controller";
		} else if(userInput == 1) {
			inputType = "Keyboard";
		}
		
		switch(activateInstructions) {
			case 0: StopInstructions(); break;
			case 1: PlayInstructions1(); break;
			case 2: PlayInstructions2(); break;
			case 3: PlayInstructions3(); break;
			case 4: PlayInstructions4(); break;
			default:
				// Values above 4 wrap to 1, and negative values wrap to 4, all on the next frame.
				// For example, 5 becomes 1.
				if(activateInstructions > 4) { activateInstructions = 1; }
				else if(activateInstructions < 1) { activateInstructions = 4; }
			break;
		}
	}
	
	void OnGUI () {
		int prevView = instructionsView;
		if(instructionsOn == 1) {
			GUI.Label(new Rect(Screen.width/1.46f, Screen.height/1.18f, 200, 25), inputType);
			// Each press flips userInput between 0 and 1, and GuiScript reads it to choose its
			// note texture.
			if(GUI.Button(new Rect(Screen.width/1.46f, Screen.height/1.13f, 200, 50), "Rover Controller")) { userInput++; if(userInput > 1) { userInput = 0; } }
			if(GUI.Button(new Rect(Screen.width/8.19f, Screen.height/1.13f, 100, 50), "Exit")) { instructionsView = 0; instructionsOn = 0; }
			if(instructionsView < InstructionsPages.Length-1) if(GUI.Button(new Rect(Screen.width/2.04f, Screen.height/1.13f, 100, 50), "Next")) instructionsView += 1;
			if(instructionsView > 0) 
				if(GUI.Button(new Rect(Screen.width/2.73f, Screen.height/1.13f, 100, 50), "Prev")) instructionsView -= 1;
			
			// The texture is assigned only when the page index changes, so the first page is never
			// assigned here.
			if(prevView != instructionsView) {
				activeView = InstructionsPages[instructionsView];
				renderer.material.mainTexture = activeView;
			}
		}
	}
	
	void StartInstructions(AudioClip instructionClip) {
		StopInstructions();
		string instructionsPrompt = "Waiting for player 2 to receive audio instructions...\nWhen that is done, the game will continue.";
		// Leaves the dialog alone under override, so a finish message from the exit is not
		// replaced.
		if(!consoleScript.overridePause) consoleScript.dialog = instructionsPrompt;
		instructionsState = 1;
		instructionsAudio.clip = instructionClip;
		instructionsAudio.Play();
	}
	
	void CheckInstructions() {
		// Stop instructions if the game has been resumed (did not halt instructions) and the instructions audio stops playing
		// OR if the instructions audio has finished (for when in paused state and instructions do halt the game)
		
		if(!consoleScript.gamePaused || !instructionsAudio.isPlaying) {
			// While the game runs, the sequence ends as soon as the audio is not playing. While
			// paused, a stopped clip counts as finished when its time is 0 or at its length;
			// otherwise it was paused mid-clip and waits for a page to be handled.
			if(!consoleScript.gamePaused || instructionsAudio.time == 0 || instructionsAudio.time >= instructionsAudio.clip.length) { // Stop instructions
				StopInstructions();
				// Advancing chains the sequences while paused: 1 goes to 2 and so on, and 4 goes
				// to 5, which Update wraps back to 1.
				if(!consoleScript.gamePaused || consoleScript.overridePause) activateInstructions = 0;
				else activateInstructions++;
			} else { // Resume the paused audio once the Observer has no page pending
				if(observerScript.pageState == 0) {
					instructionsAudio.Play();
				}
			}
		}
	}
	
	/// <summary>
	/// Resetting the state to 0 lets the next Play call start its clip again.
	/// </summary>
	public void StopInstructions() {
		instructionsState = 0;
		if(instructionsAudio.isPlaying) instructionsAudio.Stop();
	}
	
	void PlayInstructions1() {
		if(instructionsState == 0) {
			StartInstructions(instructionAudio1);
		}
		
		CheckInstructions();
	}

	void PlayInstructions2() {
		if(instructionsState == 0) {
			StartInstructions(instructionAudio2);
		}
		
		CheckInstructions();
	}
	
	/// <summary>
	/// Each step fires once its time is reached: it pauses the audio, sets pageState to the step
	/// number and zeroes pageStatePrev so the console redraws its LEDs. For example, in state 2 at
	/// 8.5 s the state becomes 3 and pageState becomes 2.
	/// </summary>
	void PlayInstructions3() {
		if(instructionsState == 0) {
			StartInstructions(instructionAudio3);
			observerScript.pageState = 0;
		} else if(instructionsState == 1 && instructionsAudio.time >= 5.5f) {
			instructionsState++;
			instructionsAudio.Pause();
			observerScript.pageStatePrev = 0;
			observerScript.pageState = 1;
		} else if(instructionsState == 2 && instructionsAudio.time >= 8.5f) {
			instructionsState++;
			instructionsAudio.Pause();
			observerScript.pageStatePrev = 0;
			observerScript.pageState = 2;
		} else if(instructionsState == 3 && instructionsAudio.time >= 12f) {
			instructionsState++;
			instructionsAudio.Pause();
			observerScript.pageStatePrev = 0;
			observerScript.pageState = 3;
		} else if(instructionsState == 4 && instructionsAudio.time >= 16f) {
			instructionsState++;
			instructionsAudio.Pause();
			observerScript.pageStatePrev = 0;
			observerScript.pageState = 4;
		} else if(instructionsState == 5 && instructionsAudio.time >= 20f) {
			instructionsState++;
			instructionsAudio.Pause();
			observerScript.pageStatePrev = 0;
			observerScript.pageState = 5;
		}
		
		CheckInstructions();
	}
	
	void PlayInstructions4() {
		if(instructionsState == 0) {
			StartInstructions(instructionAudio4);
		}
		
		CheckInstructions();
	}
}
