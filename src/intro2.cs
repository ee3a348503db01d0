using System.Collections;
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
				StartCoroutine(ForwardPulse());
				hasUp = true;
			}
			//from 41 seconds to 42 seconds, trigger a pulse of the motors backwards
			else if (currTime > 41 && currTime < 42 && hasDown == false)
			{
				Debug.Log ("Start backward pulse!");
				StartCoroutine(BackwardPulse());
				hasDown = true;
			}
			//from 43 to 44 seconds, trigger left
			else if(currTime >= 43 && currTime < 44 && hasLeft == false)
			{
				Debug.Log ("Start left pulse!");
				StartCoroutine(LeftPulse());
				hasLeft = true;
			}
			else if(currTime > 44.5 && currTime < 45.5 && hasRight == false)
			{
				Debug.Log ("Start right pulse!");
				StartCoroutine(RightPulse());
				hasRight = true;
			}
			else if(currTime > 47 && currTime < 48 && hasStop == false)
			{
				Debug.Log ("Start stop pulse!");
				StartCoroutine(StopPulse());
				hasStop = true;
			}
		}

    }

	//timer for the forward pulse
	IEnumerator ForwardPulse()
	{
		for(int i = 0; i < 1; ++i)
		{
			GamePad.SetVibration (playerIndex, 0.0f, 1.0f);
			yield return new WaitForSeconds(0.3f);
			GamePad.SetVibration (playerIndex, 0.0f, 0.0f);
			yield return new WaitForSeconds(0.3f);
		}
	}

	//timer for the backward pulse
	IEnumerator BackwardPulse()
	{
		for(int i = 0;i < 2; ++i)
		{
			switch(i)
			{
			case 0:
				GamePad.SetVibration (playerIndex, 0.0f, 1.0f);
				yield return new WaitForSeconds(0.3f);
				break;
			case 1:
				GamePad.SetVibration (playerIndex, 1.0f, 0.0f);
				yield return new WaitForSeconds(0.3f);
				break;
			}
		}
		yield return new WaitForSeconds(0.3f);
		GamePad.SetVibration (playerIndex, 0.0f, 0.0f);
	}

	//timer for the left pulse
	IEnumerator LeftPulse()
	{
		for(int i = 0;i < 3; ++i)
		{
			GamePad.SetVibration (playerIndex, 0.0f, 1.0f);
			yield return new WaitForSeconds(0.25f);
			GamePad.SetVibration (playerIndex, 0.0f, 0.0f);
			yield return new WaitForSeconds(0.25f);
		}
		yield return new WaitForSeconds(0.25f);
		GamePad.SetVibration (playerIndex, 0.0f, 0.0f);
	}

	//timer for the right pulse
	IEnumerator RightPulse()
	{
		for(int i = 0;i < 2; ++i)
		{
			GamePad.SetVibration (playerIndex, 1.0f, 0.0f);
			yield return new WaitForSeconds(0.25f);
			GamePad.SetVibration (playerIndex, 0.0f, 0.0f);
			yield return new WaitForSeconds(0.25f);
		}
		yield return new WaitForSeconds(0.25f);
		GamePad.SetVibration (playerIndex, 0.0f, 0.0f);
	}

	//timer for the stop pulse
	IEnumerator StopPulse()
	{
		GamePad.SetVibration (playerIndex, 0.0f, 1.0f);
		yield return new WaitForSeconds(1.0f);
		GamePad.SetVibration (playerIndex, 0.0f, 0.0f);
	}
}
