/*
 * Runs the title screen as an immediate-mode GUI menu with three views held in gameView: 0 shows
 * the buttons, 1 the instructions and 2 the credits, and each view turns the console camera to its
 * own angle. Start mutes the music and plays the intro clip once, the light dims for each second
 * of the clip, and StartLevel loads once the clip has ended; Demo loads it at once. The viewer
 * scripts close views 1 and 2 by setting their own on-flags back to 0, and OnGUI polls those
 * flags.
 */
using UnityEngine;

public class TitleScript : MonoBehaviour {

	public string StartLevel;
	public string InstructionLevel;
	public string CreditLevel;
	public AudioSource introClip;
	public AudioSource music;
	public Light mainLight;
	private float startTime;
	private int gameView;

	private bool _starting = false;
	private bool _clipStarted = false;

	public void Start(){
		consoleCamera = GameObject.Find ("ConsoleCamera");
		consoleInstructionsViewer = GameObject.Find("ConsoleInstructionsView");
        instructionsScript = consoleInstructionsViewer.GetComponent<InstructionsViewer>();
        consoleCreditViewer = GameObject.Find("ConsoleCreditsView");
        creditsScript = consoleCreditViewer.GetComponent<CreditsViewer>();
	}

	void Update () {
		if(introClip.isPlaying){
			startTime += Time.deltaTime;

			// Each full second of intro scales the intensity by 0.75, so after 3 seconds it is
			// about 0.42 of its starting value.
			if(startTime >= 1.0f){
				startTime = 0.0f;
				//decrease light intensity after each second of music
				mainLight.intensity *= 0.75f;
			}
		}
	}

	//Displays the title screen and switches to the instructions or credits views
	void OnGUI()
	{
		// Button positions scale with the screen, so at a width of 1024 xCenter is 250 and the
		// Instructions button sits about 150 further right.
		int xCenter = (int)((Screen.width)/4.09f);

        switch(gameView){
        case 0:
		if (!_starting) {
			if (GUI.Button (new Rect (xCenter, Screen.height / 4.26f, 100, 50), "Start")) {
				_starting = true;
				music.mute = true;
			}
			if (GUI.Button (new Rect (xCenter + Screen.width / 6.82f, Screen.height / 4.26f, 200, 50), "Instructions")) {
                instructionsScript.instructionsOn = 1;
                gameView = 1;
                
                consoleCamera.transform.localRotation = Quaternion.Euler(0, 0, 0);
			}
			if (GUI.Button (new Rect (xCenter + Screen.width / 2.56f, Screen.height / 4.26f, 100, 50), "Credits")) {
                creditsScript.creditsOn = 1;
                gameView = 2;

                consoleCamera.transform.localRotation = Quaternion.Euler(0, -90, 0);
			}
			if (GUI.Button (new Rect (xCenter, Screen.height / 3.26f, 100, 50), "Demo")) {
				Application.LoadLevel (StartLevel);
			}
		} else {
			// The first call with no clip playing starts it; a later call after it has stopped
			// loads the level, so the scene changes only after the whole clip.
			if(!introClip.isPlaying){
				if(!_clipStarted){
					introClip.Play ();
					_clipStarted = true;
					startTime = 0.0f;
				}else{
					//Loads game and destroys other scripts
					Application.LoadLevel (StartLevel);
				}
			}
		}
            break;
        case 1:
            // The instructions viewer sets instructionsOn back to 0 to close, which returns to the
            // menu and tilts the camera back to 90 degrees.
            if (instructionsScript.instructionsOn == 0) {
                gameView = 0;
                consoleCamera.transform.localRotation = Quaternion.Euler(90, 0, 0);

            }
            break;
        case 2:
            if (creditsScript.creditsOn == 0)
            {
                gameView = 0;
                consoleCamera.transform.localRotation = Quaternion.Euler(90, 0, 0);

            }

            break;
        default:
            break;
        }

	}

	private Rect VecRect(Vector2 pos, Vector2 size)
	{
		return new Rect(pos.x, pos.y, size.x, size.y);
	}
    private GameObject consoleCamera;
    private GameObject consoleInstructionsViewer;
    private InstructionsViewer instructionsScript;
    private GameObject consoleCreditViewer;
    private CreditsViewer creditsScript;



    
}
