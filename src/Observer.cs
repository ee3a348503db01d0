using UnityEngine;

public class Observer : MonoBehaviour {
    public int pageState;
    public int pageStatePrev;
    // # of pages sent.
    public int pagesSent;
    // 0 - wait, 1 - user pressed up/vector, 2 - user presses right/torque,
    // 3 - user pressed down/drive, 4 - user pressed left/power, 5 - enter key usage for toggling direction.
    public int LEDpress;
    public bool havePA;

    // page audio files.
    public AudioClip pagerAudio;
    public AudioClip directionsAudio1;
    public AudioClip directionsAudio2;
    public AudioClip directionsAudio3;
    public AudioClip directionsAudio4;
    public AudioClip directionsAudio5;
    public AudioClip pauseAudio;

    private int playedInstruction;
    // speakers on and off flags for realistic disposition.
    private bool[] speakersState;
    // timer for sending page and time interval of each page.
    private float pagetimer;
    // delay between pages.
    private float pageWait = 0.3f;
    // toggle on and off for pages.
    private bool pageToggle;

    private GameObject consoleGUI;
    private GuiScript consoleScript;
    private GameObject player;
    private XInputTest xinputScript;
    private AudioSource playerAudio;
    private Rover roverScript;
    private GameObject consoleInstructionsViewer;
    private InstructionsViewer instructionsScript;

	// Use this for initialization
	void Start () 
    {
        consoleGUI = GameObject.Find("GUITest");
        consoleScript = consoleGUI.GetComponent<GuiScript>();

        player = GameObject.Find("KopyKat_v5");
        xinputScript = player.GetComponent<XInputTest>();
        playerAudio = player.GetComponent<AudioSource>();
        roverScript = player.GetComponent<Rover>();
        consoleInstructionsViewer = GameObject.Find("ConsoleInstructionsView");
        instructionsScript = consoleInstructionsViewer.GetComponent<InstructionsViewer>();

        // set length of speakersState to length of Speakers.
        speakersState = new bool[consoleScript.Speakers.Length];
	}
    
	//Main script loop
	void Update () 
    {
        if(!consoleScript.overridePause)
        {
            if(Input.GetKeyDown(KeyCode.P))
            {
                consoleScript.HandlePause();
            }
            if(Input.GetKeyDown(KeyCode.Backspace))
            {
                HandleInstructions();
            }
        }
        // increment timer.
        pagetimer += Time.deltaTime;
        //Listens for user movement input. Locks input while game is paused
        if (!consoleScript.gamePaused && pagetimer >= pageWait && pageState == 0)
        {
            StopPlayerAudio();
            pageStatePrev = pageState;

            if(Input.GetKeyDown("up") || LEDpress == 1)
            {
                pageState = 1;
            }
            else if (Input.GetKeyDown("right") || LEDpress == 2)
            {
                pageState = 2;
            }
            else if (Input.GetKeyDown("down") || LEDpress == 3)
            {
                pageState = 3;
            }
            else if(Input.GetKeyDown("left") || LEDpress == 4)
            {
                pageState = 4;
            }
            else if (Input.GetKeyDown("return") || LEDpress == 5)
            {
                pageState = 5;
            }

        }
        else if (consoleScript.gamePaused && instructionsScript.activateInstructions == 0 && !consoleScript.overridePause && !playerAudio.isPlaying) {
            playerAudio.clip = pauseAudio;
            playerAudio.mute = false;
            playerAudio.Play();
        }

        if (pageState > 0)
        {
            // intialize the sequence. turns down speakers and resets pages sent to 0.
            if (pageStatePrev == 0)
            {
                Debug.Log("initialize new paging sequence");

                // implement speakers state, reduce volume or mute it.
                if (instructionsScript.userInput != 0)
                {

                    int i = 0; 
                    foreach (AudioSource currSpeaker in consoleScript.Speakers) 
                    {
                        if (!currSpeaker.mute) 
                        {
                            speakersState[i] = true;
                            currSpeaker.volume = currSpeaker.volume / 5.0f;
                        }
                        else 
                        {
                            speakersState[i] = false;
                        }
                        i++;
                    }
                    playerAudio.Stop();
                    playerAudio.mute = false;
                }

                pagesSent = 0;
                pagetimer = 0.0f;
                // not 0, so the sequence is set up once even while the console doesn't redraw
                // its LEDs, and not a page, so it turns no LED off.
                pageStatePrev = -1;

            }

            // play the audio beeps sequentially. after audioclip finished, move on and send pages to user
            if (!consoleScript.gamePaused && roverScript.isIntro != 1 && havePA && playedInstruction == 0)
            {
                switch (pageState)
                {
                    case 1:
                      playerAudio.clip = directionsAudio1;
                      break;
                    case 2:
                      playerAudio.clip = directionsAudio2;
                      break;
                    case 3:
                      playerAudio.clip = directionsAudio3;
                      break;
                    case 4:
                      playerAudio.clip = directionsAudio4;
                      break;
                    case 5:
                      playerAudio.clip = directionsAudio5;
                      break;
                    
                }      

                playerAudio.Play();
                playedInstruction = 1;
            }
            
            // if done playing audio clip, move on to the pager
            if (!playerAudio.isPlaying)
            {
                if (playedInstruction == 1) {
                    playedInstruction = 2;
                    playerAudio.clip = pagerAudio;
                    pagetimer = 0.0f;
                }
                sendPage();
            }
        }

    }

    public void HandleInstructions() {
        if (!consoleScript.gamePaused) {
            consoleScript.gamePaused = true;
            instructionsScript.activateInstructions = 1;
        } else {
            StopPlayerAudio();
            instructionsScript.StopInstructions();
            instructionsScript.activateInstructions++;
        }
    }

    private void StopPlayerAudio() {
        if (playerAudio.isPlaying) {
            playerAudio.Stop();
		    playerAudio.clip = pagerAudio;
        }
    }

    //Toggle on and off binary pages sent to player to convey route
    private void sendPage()
    {
        if (pagetimer == 0.0f)
        {
            Debug.Log("Start page!");
            pageToggle = false;
            pagetimer = pageWait;
        }
        
        // used to immediately clear pending pages if no tool is available
        if (roverScript.havePager == false)
        {
            pagesSent = pageState;
        }


        //If page has finished, flip over to next binary page
        if (pagetimer >= pageWait && pagesSent < pageState)
        {
            pagetimer -= pageWait;

            if (pageToggle == true)
            {
                Debug.Log("Page toggling off!");

                if (instructionsScript.userInput == 0) {
                    xinputScript.motor1 = 0.0f;
                    xinputScript.motor2 = 0.0f;
                } else {
                    playerAudio.Stop ();
                }

                pageToggle = false;
                pagesSent++;               
            }
            else
            {
                Debug.Log("Page toggling on!");

                if (instructionsScript.userInput == 0) {
                    xinputScript.motor1 = 0.0f;
                    xinputScript.motor2 = 1.0f;
                } else {
                    playerAudio.Play ();
                }
              
                pageToggle = true;
            }
        }
        //once page is done, reset and wait for user to press another key
        if (pagetimer >= pageWait && pagesSent == pageState)
        {
            pagetimer = 0.0f;
            pagesSent = 0;
            pageState = 0;
            LEDpress = 0;
            playedInstruction = 0;

            // re-engage speakers state. back to normal or off
            if (instructionsScript.userInput != 0) {
                int i = 0; 
                foreach (AudioSource currSpeaker in consoleScript.Speakers) 
                {
                    if (speakersState[i]) 
                    {
                      currSpeaker.volume = currSpeaker.volume * 5.0f;
                    }
                    i++;
                    playerAudio.Stop();
                    playerAudio.mute = true;
                }
            }

            Debug.Log("End page!");
        }

    }

}
