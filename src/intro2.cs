using UnityEngine;
using XInputDotNetPure; // Required in C#

public class intro2 : MonoBehaviour {
	public AudioSource introClip;
	public bool hasIntroPlayed;
	private float startTime;
	private bool hasUp;
	private bool hasDown;
	private bool hasLeft;
	private bool hasRight;
	private bool hasStop;

	private bool playerIndexSet = false;
	private PlayerIndex playerIndex;
	private GamePadState state;
	private GamePadState prevState;

	// Use this for initialization
	void Start () {
		hasIntroPlayed = false;
		hasUp = false;
		hasDown = false;
		hasLeft = false;
		hasRight = false;
		hasStop = false;
	}

    void Update()
    {
		// Find a PlayerIndex, for a single player game
		// Will find the first controller that is connected ans use it
		if(!playerIndexSet || !prevState.IsConnected)
		{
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
				}
			}
		}

		//Intro cutscene events
		if(!hasIntroPlayed)
		{
			introClip.Play ();
			hasIntroPlayed = true;
			startTime = Time.time;
		}
		else
		{
			//keep track of time to end the intro
			float currTime = Time.time - startTime;

			//from 38.5 seconds to 40 seconds, trigger a pulse of the motor faster and
			//shorter
			if(currTime > 38.5 && currTime < 40 && hasUp == false)
			{
				Debug.Log ("Start forward pulse!");
				//timer for the pulse
				for(int i = 0; i < 1; ++i)
				{
					GamePad.SetVibration (playerIndex, 0.0f, 1.0f);
					System.Threading.Thread.Sleep(300);
					GamePad.SetVibration (playerIndex, 0.0f, 0.0f);
					System.Threading.Thread.Sleep(300);
				}


				hasUp = true;
			}
			//from 41 seconds to 42 seconds, trigger a pulse of the motors backwards
			else if (currTime > 41 && currTime < 42 && hasDown == false)
			{
				Debug.Log ("Start backward pulse!");
				//timer for the pulse
				for(int i = 0;i < 2; ++i)
				{
					switch(i)
					{
					case 0:
						GamePad.SetVibration (playerIndex, 0.0f, 1.0f);
						System.Threading.Thread.Sleep(300);
						break;
					case 1:
						GamePad.SetVibration (playerIndex, 1.0f, 0.0f);
						System.Threading.Thread.Sleep(300);
						break;

					}
				}
				System.Threading.Thread.Sleep(300);
				GamePad.SetVibration (playerIndex, 0.0f, 0.0f);


				hasDown = true;
			}
			//from 43 to 44 seconds, trigger left
			else if(currTime >= 43 && currTime < 44 && hasLeft == false)
			{
				Debug.Log ("Start left pulse!");
				//timer for the pulse
				for(int i = 0;i < 3; ++i)
				{
					GamePad.SetVibration (playerIndex, 0.0f, 1.0f);
					System.Threading.Thread.Sleep(250);
					GamePad.SetVibration (playerIndex, 0.0f, 0.0f);
					System.Threading.Thread.Sleep(250);
				}
				System.Threading.Thread.Sleep(250);
				GamePad.SetVibration (playerIndex, 0.0f, 0.0f);


				hasLeft = true;
			}
			else if(currTime > 44.5 && currTime < 45.5 && hasRight == false)
			{
				Debug.Log ("Start right pulse!");
				//timer for the pulse
				for(int i = 0;i < 2; ++i)
				{
					GamePad.SetVibration (playerIndex, 1.0f, 0.0f);
					System.Threading.Thread.Sleep(250);
					GamePad.SetVibration (playerIndex, 0.0f, 0.0f);
					System.Threading.Thread.Sleep(250);
				}
				System.Threading.Thread.Sleep(250);
				GamePad.SetVibration (playerIndex, 0.0f, 0.0f);


				hasRight = true;
			}
			else if(currTime > 47 && currTime < 48 && hasStop == false)
			{
				Debug.Log ("Start stop pulse!");
				//timer for the pulse

				GamePad.SetVibration (playerIndex, 0.0f, 1.0f);
				System.Threading.Thread.Sleep(1000);
				GamePad.SetVibration (playerIndex, 0.0f, 0.0f);


				hasStop = true;
			}
		}

    }
}
