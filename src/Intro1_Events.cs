/*
 * Runs the scripted intro as a two-level state machine. introState picks the scene (1–5), and
 * eventState picks its phase: 1 stages the event, 2 waits for the narration clip to end, and 3
 * waits for the instructions viewer to finish. Trigger callbacks on this same object move
 * eventState from 0 to 1. HandleState pauses the game through the console GUI, moves this trigger
 * to the spot of the next event and starts the clip. OnGUI shows the matching narration text to
 * the console player while the pause is overridden.
 */
using UnityEngine;

public class Intro1_Events : MonoBehaviour {
	public AudioClip eventAudio1;
	public AudioClip eventAudio2;
	public AudioClip eventAudio3;
	public AudioClip eventAudio4;
	public AudioClip eventAudio5;
	public AudioClip eventAudio5v2;
	private float mapIconTime = 0.5f;
	
	/// <summary>
	/// Position, rotation and scale presets that HandleState copies onto this trigger's transform,
	/// so the trigger sits where the player should set off the next event.
	/// </summary>
	private Vector3 eventPosition1 = new Vector3(2.8f, 0.05f, 15f);
	private Vector3 eventRotation1 = new Vector3(0f, 0f, 0f);
	private Vector3 eventScale1 = new Vector3(5.1f, 1f, 5.1f);
	private Vector3 eventPosition2 = new Vector3(2.8f, 0.05f, 17f);
	private Vector3 eventPosition3 = new Vector3(23f, 0.05f, 2.5f);
	private Vector3 eventScale3 = new Vector3(1f, 1f, 5.1f);
	private Vector3 eventPosition4 = new Vector3(7.5f, 0.05f, 10f);
	/// <summary>
	/// introState runs 1 to 5 and ends at 6. eventState 0 waits for a trigger or condition, 1
	/// stages, 2 plays narration and 3 waits for instructions. instructionState counts the five
	/// timed pauses of the scene 3 pager tutorial.
	/// </summary>
	private int introState;
	private int instructionState;
	private int eventState;
	private AudioSource eventAudio;
	private Vector3 eventPosition;
	private Vector3 eventRotation;
	private Vector3 eventScale;
	
	// Console GUI
	private GameObject consoleGUI;
	private GuiScript consoleScript;
	private GameObject consoleInstructionsViewer;
	private InstructionsViewer instructionsScript;

	// Player related GameObjects
	private GameObject player;
	private Rover roverScript;
	private GameObject observer;
	private Observer observerScript;
	private GameObject bumper;
	private BumpObject bumpScript;

	// Map related GameObjects
	private GameObject mapIcon;
	private float mapIconTimer;
	private GameObject doorPass1;
	private GameObject roofDoorOpen;

	private string dialog;
	
	// Use this for initialization
	void Start () {
		// Audio initializations
		// Only the first AudioSource is used; every narration clip is swapped into it.
		eventAudio = GetComponents<AudioSource>()[0];
		
		// Console GUI initializations
		consoleGUI = GameObject.Find("GUITest");
		consoleScript = consoleGUI.GetComponent<GuiScript>();
		consoleInstructionsViewer = GameObject.Find("ConsoleInstructionsView");
		instructionsScript = consoleInstructionsViewer.GetComponent<InstructionsViewer>();

		// Player related GameObjects
		player = GameObject.Find("KopyKat_v5");
		roverScript = player.GetComponent<Rover>();
		observer = GameObject.Find("ConsoleSecurityView");
		observerScript = observer.GetComponent<Observer>();
		bumper = GameObject.Find("Map Pieces/Walls/Wall-Introbump");
		bumpScript = bumper.GetComponent<BumpObject>();

		// Map related GameObjects
		mapIcon = GameObject.Find("MapIcon");
		mapIcon.renderer.enabled = false;
		doorPass1 = GameObject.Find("Map Pieces/Doors/Door-Double-Closed-Pass1");
		roofDoorOpen = GameObject.Find("Map Pieces/Roof-MapBase/Ceiling-door-open");
		// The open ceiling door stays hidden until scene 3 removes the closed door.
		roofDoorOpen.renderer.enabled = false;

		// Initialization Values
		roverScript.havePager = false;
		observerScript.havePA = true;
		mapIconTimer = 0f;
		introState = 1;
		instructionState = 0;
		eventState = 1;
	}
	
	// Update is called once per frame
	void Update () {
		// For Dev
		if (Input.GetKeyDown ("n")) {
			eventAudio.Stop();
		}

		switch (introState) {
		case 1:
			// On Start
			switch (eventState) {
			case 1: // Start Ins. State 1
				// isIntro is set on the rover only for scene 1 and cleared when scene 2 starts.
				roverScript.isIntro = 1;
				eventAudio.clip=eventAudio1;
				this.eventPosition = eventPosition2;
				this.eventRotation = eventRotation1;
				this.eventScale = eventScale1;
				HandleState();
				break;
			case 2: // Start Ins. State 2
				if (!eventAudio.isPlaying) {
					// A source that is not playing has either finished (time 0 or at the clip's
					// end) or been paused mid-clip. A paused clip resumes only once the observer's
					// pageState is back to 0.
					if (eventAudio.time == 0 || eventAudio.time >= eventAudio.clip.length) {
						// End of Start Audio, go to Instructions
						Debug.Log("Play instructions!");
						eventState++; // Start Ins. State 3
						// activateInstructions picks which instruction sequence the viewer plays.
						// Phase 3 waits until the viewer sets it back to 0.
						instructionsScript.activateInstructions = 1;
					}
					else if (observerScript.pageState == 0) {
						// possibly stopped in the middle of the audio
						Debug.Log("Continue state audio!");
						eventAudio.Play();
					}
				}
				break;
			case 3:
				if (instructionsScript.activateInstructions == 0) {
					Debug.Log("instructions audio 1 finished");
					// eventState 0 leaves the next scene idle until OnTriggerStay, OnTriggerEnter
					// or the scene 5 exit check sets it to 1.
					eventState = 0;
					introState++; // should be 2
				}
				break;
			}
			break;
		case 2:
			// On Event 1
			switch (eventState) {
			case 1: // Initial Event
				roverScript.isIntro = 0;
				// The marker is hidden and its timer cleared here, but blinking only runs from
				// scene 3 on.
				mapIcon.renderer.enabled = false;
				mapIconTimer = 0f;
				eventAudio.clip=eventAudio2;
				// This moves the trigger to the narrow 1 × 5.1 strip at eventPosition3; entering
				// it starts scene 3.
				this.eventPosition = eventPosition3;
				this.eventScale = eventScale3;
				HandleState();
				break;
			case 2: // Entrance Event
				if (!eventAudio.isPlaying) {
					if (eventAudio.time == 0 || eventAudio.time >= eventAudio.clip.length) {
						eventState++;
						// trigger instruction 1, 4 segments
						instructionsScript.activateInstructions = 2;
					}
					else if (observerScript.pageState == 0) {
						// possibly stopped in the middle of the audio
						eventAudio.Play();
					}
				}
				break;
			case 3:
				if (instructionsScript.activateInstructions == 0) {
					Debug.Log("instructions audio 2 finished");
					eventState = 0;
					introState++; // should be 3
				}
				break;
			}
			break;
		case 3:
			switch (eventState) {
			case 1: // Start instructions2
				// Scene 3 gives the pager, moves the map marker, removes the closed door and shows
				// the open ceiling door before the pager tutorial plays.
				roverScript.havePager = true;
				mapIcon.transform.position = new Vector3(7.7f, 8f, -2.5f);
				Destroy(doorPass1);
				roofDoorOpen.renderer.enabled = true;
				eventAudio.clip=eventAudio3;
				this.eventPosition = eventPosition4;
				this.eventScale = eventScale1;
				HandleState();
				// This arms the first of the five timed pauses below.
				instructionState = 1;
				break;
			case 2: // Pause and continue instructions2
			
				// At 36, 42, 46, 50 and 55 s into the tutorial clip, the clip pauses and the
				// observer's pageState is set to 1–5, matching the five sequences listed in the
				// console dialog. Each step fires once because instructionState advances. For
				// example, at time 36.02 with instructionState 1, pageState becomes 1 and
				// instructionState becomes 2.
				if (instructionState == 1 && eventAudio.time >= 36f) {
					instructionState++;
					eventAudio.Pause();
					observerScript.pageStatePrev = 0;
					observerScript.pageState = 1;
				}
				else if (instructionState == 2 && eventAudio.time >= 42f) {
					instructionState++;
					eventAudio.Pause();
					observerScript.pageStatePrev = 0;
					observerScript.pageState = 2;
				}
				else if (instructionState == 3 && eventAudio.time >= 46f) {
					instructionState++;
					eventAudio.Pause();
					observerScript.pageStatePrev = 0;
					observerScript.pageState = 3;
				}
				else if (instructionState == 4 && eventAudio.time >= 50f) {
					instructionState++;
					eventAudio.Pause();
					observerScript.pageStatePrev = 0;
					observerScript.pageState = 4;
				}
				else if (instructionState == 5 && eventAudio.time >= 55f) {
					instructionState++;
					eventAudio.Pause();
					observerScript.pageStatePrev = 0;
					observerScript.pageState = 5;
				}

				// Just after a pause above, isPlaying is false and time is mid-clip, so the
				// pageState check decides. It fails while pageState is nonzero and resumes the
				// clip when pageState is 0 again.
				if (!eventAudio.isPlaying) {
					if (eventAudio.time == 0 || eventAudio.time >= eventAudio.clip.length) {
						eventState++;
						// trigger back to instructions
						instructionsScript.activateInstructions = 3;
					}
					else if (observerScript.pageState == 0) {
						// possibly stopped in the middle of the audio
						eventAudio.Play();
					}
				}
				break;
			case 3:
				if (instructionsScript.activateInstructions == 0) {
					Debug.Log("instructions audio 3 finished");
					eventState = 0;
					introState++; // should be 4
				}
				break;
			}
			break;
		case 4:
			switch (eventState) {
			// Scene 4 starts when the player enters the trigger left at eventPosition4. No
			// transform values are set here, so HandleState reapplies the previous ones.
			case 1: // initial event
				// turn on camera
				GameObject cam4 = GameObject.Find("Security Camera 4/UpperIcon");
				CameraController scam4 = cam4.GetComponent<CameraController>();
				// Setting activate makes that CameraController request its camera on its own next
				// Update.
				scam4.activate = true;
				eventAudio.clip = eventAudio4;
				HandleState();
				break;
			case 2: // continue playing until finished
				if (!eventAudio.isPlaying) {
					if (eventAudio.time == 0 || eventAudio.time >= eventAudio.clip.length) {
						eventState++;
						// trigger back to instructions
						instructionsScript.activateInstructions = 4;
					}
					else if (observerScript.pageState == 0) {
						// possibly stopped in the middle of the audio
						eventAudio.Play();
					}
				}
				break;
			case 3:
				if (instructionsScript.activateInstructions == 0) {
					Debug.Log("instructions audio 4 finished");
					eventState = 0;
					introState++; // should be 5
				}
				break;
			}
			break;
		case 5:
			switch (eventState) {
			// No trigger starts scene 5; it waits for the rover's exit counter to reach 1.
			case 0: // state used to wait
				if (roverScript.exit == 1) {
					eventState = 1;
				}
				break;
			case 1: // initial event
				// turn on camera
				GameObject cam5 = GameObject.Find("Security Camera 4/UpperIcon");
				CameraController scam5 = cam5.GetComponent<CameraController>();
				scam5.activate = true;
				eventAudio.clip = eventAudio5;
				HandleState();
				break;
			case 2: // continue playing until finished
				if (!eventAudio.isPlaying) {
					if (eventAudio.time == 0 || eventAudio.time >= eventAudio.clip.length) {
						eventState++;
						// The second clip is chained directly instead of going through
						// HandleState, so the trigger stays put and the pause override stays on.
						eventAudio.clip = this.eventAudio5v2;
						eventAudio.Play();
					}
				}
				break;
			case 3: // last paragraph
				if (!eventAudio.isPlaying) {
					if (eventAudio.time == 0 || eventAudio.time >= eventAudio.clip.length) {
						// Finishing leaves introState at 6, which no case handles, and raises exit
						// past 1.
						eventState = 0;
						introState++; // should be 6
						roverScript.exit++;
					}
				}
				break;
			}
			break;
		}
		
		// From scene 3 on, the marker toggles visibility every 0.5 s.
		if (introState > 2) {
			mapIconTimer += Time.deltaTime;
			if (mapIconTimer > mapIconTime) {
				mapIconTimer = 0f;
				mapIcon.renderer.enabled ^= true;
			}
		}
		
		// The pause set by HandleState is released only when the current scene has reached
		// eventState 0 and exit is 0. Once scene 5 has started, exit is already 1, so the override
		// stays set.
		if (consoleScript.overridePause && eventState == 0 && roverScript.exit == 0) {
			Debug.Log("Stopping Pause Override");
			consoleScript.overridePause = false;
			consoleScript.gamePaused = false;
		}
	}
	
	void OnGUI() {
		// The button's rectangle is a fraction of the screen size. On a 1024×768 screen it sits at
		// about (227, 704) and measures 200×50. Clicking it loads Level B1 at any point in the
		// intro.
		if (GUI.Button(new Rect((int) (Screen.width / 4.5f), (int) (Screen.height / 1.09f), (int) (Screen.width / 5.12f), (int) (Screen.height / 15.36f)), "Skip Intro")) {
			Application.LoadLevel("Level B1");
		}
		
		// Narration text shows only while an event holds the pause override. The paragraph follows
		// eventAudio.time; for example, 30 s into the scene 1 clip falls between 25 and 50 and
		// shows the second paragraph.
		if (consoleScript.overridePause) {
			dialog = string.Empty;
			switch (introState) {
			case 1:
				switch (eventState) {
				case 2:
					dialog = "From you to player 2:\n";
					if (eventAudio.time <= 25) {
						dialog += "Hello! Can you hear me? Man, it's good to see someone still here. I thought you were dead. I don't know if you can remember anything, but it's all gone to hell. Something has happened outside that has caused major damage to the building. As far as I can tell, no one else is still alive in the building aside from myself... and you. The building seems to have lost external power and communication, so I'm not sure what's going on. ";
					}
					else if (eventAudio.time <= 50) {
						dialog += "I'm stuck in the security surveillance room. I can't get out, and I can't find any help. The backup generator is still providing some power to the building. Though, it looks as though the lights are out. I've been able to poke around the surveillance cameras, and interact with the PA system. From what I can tell, you are down in the lower levels of the building. If you can hear me, please, help me! ";
					}
					else {
						dialog += "If you head down that hallway, you should find the stairs leading up to the next level. Please, help me get out of here!";
					}
					consoleScript.dialog = dialog;
					break;
				case 3:
					dialog = "Waiting for player 2 to receive audio instructions...\n" +
						"When that is done, the game will begin.\n" +
						"When the game begins, wait for the player to reach the next event.";
					break;
				}
				consoleScript.dialog = dialog;
				break;
			case 2:
				switch (eventState) {
				case 2:
					dialog = "From you to player 2:\n";
					if (eventAudio.time <= 35) {
						dialog += "Hey! Watch out down there. I guess I didn't realize you may not be able to see anything. Oh man, I hope you're ok! Um.... that's bad. We need to figure out how to get you up here. I would talk you through it, but it looks like there are only a few floors that still have the manual override of the PA system still functional. I have an idea. The surveillance equipment here seems to have a paging system in place. A mobile pager should be available on each floor. ";
					}
					else {
						dialog += "If I can get a pager in your hands, we can use the paging system to communicate. Let me see if there's still a pager on your floor... Talk about lucky. I activated the building's pagers and can see one on your floor. I'll help you find your way to the pager. You are currently facing a wall. To your left is another wall. You want to turn to your right and then head straight.";
					}
					consoleScript.dialog = dialog;
					break;
				case 3:
					dialog = "Waiting for player 2 to receive audio instructions...\n" +
						"When that is done, the game will continue.\n" +
						"When the game continues, you will now be able to guide the player through the level using the Outgoing Paging messages. These messages can be sent by either pressing the keyboard buttons labeled on the adhesive note OR by clicking on the screen's buttons next to the note.";
					break;
				}
				consoleScript.dialog = dialog;
				break;
			case 3:
				switch (eventState) {
				case 2:
					dialog = "From you to player 2:\n";
					if (eventAudio.time <= 29) {
						dialog += "Great! It looks like you found the pager. I think I've figured out how it works. This system allows us to send five different paging sequences to each other. I'll use my five sequences to help you find your way. You can use some of your sequences to communicate any problems to me. I'm not sure what type of mobile pager you have, but some of them announce notifications by vibration and some by beeping, but the sequences are the same. ";
					}
					else if (eventAudio.time <= 57) {
						dialog += "Ok. So, if I need you to walk forward, I'll send sequence 1. Like this:\n" +
							"If I need you to turn right, I'll send sequence 2. Like this:\n" +
								"To walk backward, sequence 3. Like this:\n" +
								"To turn left, sequence 4. Like this:\n" +
								"And if I need you to stop moving, I'll send sequence 5. Like this:";
					}
					else if (eventAudio.time <= 84) {
						dialog += "A good way to remember, is to think of a clock. Forward is 1. Right is 2. Backward is 3. Left is 4. Stop is 5. Since the security cameras give me limited vision, I may not be able to see you. I thought of two useful paging notifications that you could send me. Use button 1 to let me know if you're confused about where to go. Use button 2 to let me know if you're in danger. ";
					}
					else {
						dialog += "Alright. Let's give it a shot. In order to help us both, I'll use the paging notifications on this floor, while I guide you to the stairs.";
					}
					consoleScript.dialog = dialog;
					break;
				case 3:
					dialog = "Waiting for player 2 to receive audio instructions...\n" +
						"When that is done, the game will continue.\n" +
						"You may also change camera views and speaker states by clicking on the icons within the level's blueprint. You may change songs by selecting them on the left. (This can only be done when the game is not paused or in an event.) Also, be sure to watch for Incoming Pages from the player!";
					break;
				}
				consoleScript.dialog = dialog;
				break;
			case 4:
				switch (eventState) {
				case 2:
					dialog = "From you to player 2:\n";
					// The line appears only after the clip's first second.
					if (eventAudio.time > 1) {
						dialog += "Hey! Be careful. Up ahead, I can see a hole in the floor. Luckily, I can see this on the camera, so I'll try to help you around it.";
					}
					consoleScript.dialog = dialog;
					break;
				case 3:
					dialog = "Waiting for player 2 to receive audio instructions...\n" +
						"When that is done, the game will continue.\n" + 
						"Guide the player around dangerous obstacles.";
					break;
				}
				consoleScript.dialog = dialog;
				break;
			case 5:
				switch (eventState) {
				case 2:
					dialog = "From you to player 2:\n";
					if (eventAudio.time > 1) {
						dialog += "Great, you found the stairs. I'm feeling good about this. It looks like I don't have the ability to override the PA system on many of the floors. I can still turn the PA system's music on or off, so I'll try to use the music as another way to guide you. Please, remember that the building is heavily damaged, and I may not be able to see every danger. If either one of us is going to get out of here, we need to work together. I'll trust you, so please trust me. ";
					}
					break;
				case 3:
					dialog = "Waiting for player 2 to receive audio instructions...\n" +
						"Player 2 will now be unable to hear you. Use the pager as a method of communication. Use the music being played as a secondary guide through the level. You can pause the game by pressing P.";
					break;
				}
				consoleScript.dialog = dialog;
				break;
			}
		}
	}
	
	/// <summary>
	/// Scene 2 needs the player inside this trigger while the intro wall's BumpObject reports a
	/// bump. Walking in without pushing the wall does nothing.
	/// </summary>
	void OnTriggerStay(Collider other) {
		if (introState == 2) {
			if (bumpScript.bump) {
				eventState = 1;
			}
		}
	}
	
	/// <summary>
	/// Entering this trigger starts scenes 3 and 4 only. Scene 1 starts from Start, scene 2 from a
	/// bump and scene 5 from the rover's exit counter.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (introState == 3) {
			eventState = 1;
		}
		else if (introState == 4) {
			eventState = 1;
		}
	}
	
	/// <summary>
	/// This is the shared start of every scene. It pauses the game and flags the pause as
	/// overridden so OnGUI shows narration, moves the trigger to the event's spot, advances
	/// eventState to 2 and plays the clip. Callers must set eventAudio.clip and the event transform
	/// fields first.
	/// </summary>
	void HandleState() {
		Debug.Log("Handle Intro Event! " + introState + " " + eventState);
		consoleScript.overridePause = true;
		consoleScript.gamePaused = true;
		transform.position = eventPosition;
		transform.localRotation = Quaternion.Euler(eventRotation);
		transform.localScale = eventScale;
		eventState++;
		eventAudio.Play();
	}
}
