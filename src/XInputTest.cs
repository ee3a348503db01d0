using UnityEngine;
using XInputDotNetPure; // Required in C#

public class XInputTest : MonoBehaviour {

	public bool playerIndexSet = false;
	public PlayerIndex playerIndex;
	public GamePadState state;
	public GamePadState prevState;
    private bool startPressed = false;
    private bool backPressed = false;

    private GameObject player;
    private Rover roverScript;
    private GameObject observer;
    private Observer observerScript;
    private GameObject consoleGUI;
    private GuiScript consoleScript;
    private GameObject consoleInstructionsViewer;
    private InstructionsViewer instructionsScript;

    public float motionSpeed;
    public float motor1;
    public float motor2;

	// Use this for initialization
	void Start () 
    {

        player = GameObject.Find("KopyKat_v5");
        roverScript = player.GetComponent<Rover>();
        observer = GameObject.Find("ConsoleSecurityView");
        observerScript = observer.GetComponent<Observer>();

        consoleGUI = GameObject.Find("GUITest");
        consoleScript = consoleGUI.GetComponent<GuiScript>();
        consoleInstructionsViewer = GameObject.Find("ConsoleInstructionsView");
        instructionsScript = consoleInstructionsViewer.GetComponent<InstructionsViewer>();

	}

    void Update()
    {
        
		// Find a PlayerIndex, for a single player game
		// Will find the first controller that is connected ans use it
		if(!playerIndexSet || !prevState.IsConnected)
		{
            playerIndexSet = false;
            instructionsScript.userInput = 1;

			//goes through 4 indexes searching for a connected gamepad
			for (int i = 0; i < 4; ++i)
			{
				PlayerIndex testPlayerIndex = (PlayerIndex)i;
				GamePadState testState = GamePad.GetState(testPlayerIndex);
				//If a gamepad is found, print a statement and have the gamepad transfer to the new player index
				if (testState.IsConnected)
				{
					Debug.Log (string.Format ("GamePad found {0}", testPlayerIndex));
					playerIndex = testPlayerIndex;
					playerIndexSet = true;
                    instructionsScript.userInput = 0;
				}
			}
		}

        if (instructionsScript.userInput == 0)
        {
            state = GamePad.GetState(playerIndex);
            prevState = state;

            //the right trigger turns the rover right, the left trigger turns it left
            roverScript.turnRight = (state.Triggers.Left == 0 && state.Triggers.Right > 0);
            roverScript.turnLeft = (state.Triggers.Left > 0 && state.Triggers.Right == 0);

            if (state.Buttons.X == ButtonState.Pressed)
            {
                roverScript.pageState1 = 1;
            }
            else {
                roverScript.pageState1 = 0;
            }
            if (state.Buttons.B == ButtonState.Pressed)
            {
                roverScript.pageState2 = 1;
            }
            else {
                roverScript.pageState2 = 0;
            }
            //linearly map the speed of the player's motion based on the stick
            //if the player holds either the A button, move faster in either direction
            if (state.Buttons.A == ButtonState.Pressed)
            {
                motionSpeed = state.ThumbSticks.Left.Y * 3.0f;
            }
            else
            {
                motionSpeed = state.ThumbSticks.Left.Y;
            }
            if(!consoleScript.overridePause)
            {
                if(!startPressed)
                {
                    if(state.Buttons.Start == ButtonState.Pressed)
                    {
                        startPressed = true;
                        consoleScript.HandlePause();
                    }
                }
                if(startPressed)
                {
                    if(state.Buttons.Start == ButtonState.Released)
                    {
                        startPressed = false;
                    }
                }
                if(!backPressed)
                {
                    if(state.Buttons.Back == ButtonState.Pressed)
                    {
                        backPressed = true;
                        observerScript.HandleInstructions();
                    }
                }
                if(backPressed)
                {
                    if(state.Buttons.Back == ButtonState.Released)
                    {
                        backPressed = false;
                    }
                }
            }
            GamePad.SetVibration(playerIndex, motor1, motor2);
        }

    }
}
