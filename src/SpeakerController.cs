using UnityEngine;

public class SpeakerController : MonoBehaviour {

    private string speakerName;
    private AudioSource speaker;
    private bool speakerState;
    private GameObject consoleGUI;
    private GuiScript consoleScript;

	// Use this for initialization
	void Start () 
    {
        speakerName = transform.parent.gameObject.name;
        consoleGUI = GameObject.Find("GUITest");
        consoleScript = consoleGUI.GetComponent<GuiScript>();

        speaker = transform.parent.GetComponent<AudioSource>();
        speakerState = speaker.mute;

        UpdateSpeaker();
        
	}

    private void Update()
    {
        //Very important function here.
        // kills all audio when game is paused.
        if (consoleScript.gamePaused)
        {
            //store audio state before muting it
            if (!speaker.mute)
            {
                if (speakerState != speaker.mute)
                {
                    speakerState = speaker.mute;
                }
                speaker.mute = true;
            }

            //Make sure audio isn't playing
            if (speaker.isPlaying)
            {
                speaker.Pause();
            }
        }
        else
        {
            //reset the audio state back to what it was before
            if (speakerState != speaker.mute)
            {
                speaker.mute = speakerState;
            }

            //resume audio play when game is not paused again
            if (!speaker.isPlaying)
            {
                speaker.Play();
            }
        }
    }
    	

    private void OnMouseDown()
    {
        if (consoleScript.gamePaused == false)
        {
            Debug.Log(speakerName);
            speaker.mute ^= true;
            speakerState = speaker.mute;

            UpdateSpeaker();
        }
    }

    private void UpdateSpeaker()
    {
        if (speaker.mute == true)
        {
            renderer.material.mainTexture = consoleScript.Songoff;
            renderer.material.shader = Shader.Find("Sprites/Default");
        }
        else
        {
            renderer.material.mainTexture = consoleScript.LEDon;
            renderer.material.shader = Shader.Find("Sprites/Default");
        }
    }
}
