/*
 * Draws the security console's immediate-mode GUI and keeps the in-world indicator sprites in step
 * with public fields that can be set from outside: requestedCamera, muzakPress, dialog,
 * overridePause and gamePaused. BuildMainGUI compares each request with the value it last applied
 * and, on a change, dims the old indicator, lights the new one and stores the new value. Update
 * recomputes layout sizes from the screen size every frame so that OnGUI can place controls in
 * proportion. HandlePause switches between the console view and the instructions view, and
 * overridePause blocks the switch in both directions.
 */
using UnityEngine;

public class GuiScript : MonoBehaviour {

	public bool overridePause;
	public bool gamePaused = false;
	
	public Texture2D Map;
	public float MapScale;
	/// <summary>
	/// Only TransformToMap reads this rectangle, which runs from y 40 to yMax 450.
	/// </summary>
	private Rect MapRect = new Rect(25, 40, 410, 410);
	public Texture2D Dotup, Dotright, Dotdown, Dotleft;
	
	public Texture2D SpeakerOnIcon;
	public Texture2D SpeakerOffIcon;
	public Texture2D CameraOnIcon;
	public Texture2D CameraOffIcon;
	
	public Camera SecCam;
	public AudioSource[] Speakers;
	public GameObject[] Cameras;
	public AudioClip[] MuzakClips;
	public string[] MuzakNames;
	public Font SecCamFont;
	
	public Texture2D toRoverPostit;
	public Texture2D toRoverPostitNoXbox;
	public Texture2D toObserverPostit;
	
	/// <summary>
	/// These defaults are replaced on the first Update; they equal what Update computes for a 1024
	/// by 768 screen.
	/// </summary>
	private int LEDwidth = 35;
	private int LEDheight = 40;
	private int LEDoutgoingLeft = 460;
	private int LEDincomingTop = 575;
	private int LEDincomingLeft = 750;
	public Texture LEDoff;
	public Texture LEDon;
	
	public Texture Songoff;
	public int muzakPress;
	
	private int muzakLeft = 20;
	private int muzakTop = 500;
	private int muzakHeight = 50;
	private int muzakWidth = 95;
	
	private int legendTop = 450;
	public Light mainLight;
	public Camera BlueprintCam;
	
	public GameObject requestedCamera;
	/// <summary>
	/// 0 draws the console GUI; 1 waits for the instructions viewer to be closed.
	/// </summary>
	private int gameView;
	private GameObject _curCamera;
	private GameObject consoleCamera;
	private GameObject consoleInstructionsViewer;
	private InstructionsViewer instructionsScript;

	private GameObject LEDout1;
	private GameObject LEDout2;
	private GameObject LEDout3;
	private GameObject LEDout4;
	private GameObject LEDout5;
	
	private GameObject LEDin1;
	private GameObject LEDin2;
	private GameObject LEDin3;
	private GameObject LEDin4;
	private GameObject LEDin5;
	
	private int _curMuzak = 0;
	private GameObject Song1;
	private GameObject Song2;
	private GameObject Song3;
	private GameObject Song4;
	
	private GameObject player;
	private Rover roverScript;
	private GameObject observer;
	private Observer observerScript;
	
	private GameObject secCamDetails;
	private GUIText secCamDetailsText;
	
	public string dialog = "";
	/// <summary>
	/// Rebuilt in every Update, so this initial value matters only before the first frame.
	/// </summary>
	private Rect dialogBox = new Rect(Screen.width*.45f, Screen.height*.43f, Screen.width*.53f, Screen.height*.24f);
	
	void Start () {
		// Cameras must hold at least one element, or this index throws.
		_curCamera = Cameras[0];
		consoleCamera = GameObject.Find("ConsoleCamera");
		// An active camera shows LEDon with Sprites/Default on its UpperIcon child, and an
		// inactive one shows LEDoff with Sprites/Diffuse. BuildMainGUI keeps this pairing when it
		// switches cameras.
		GameObject lens = _curCamera.transform.Find("UpperIcon").gameObject;
		lens.renderer.material.mainTexture = LEDon;
		lens.renderer.material.shader = Shader.Find("Sprites/Default");
		// Setting the request equal to the current camera keeps BuildMainGUI from treating the
		// first frame as a switch.
		requestedCamera = _curCamera;
		
		consoleInstructionsViewer = GameObject.Find("ConsoleInstructionsView");
		instructionsScript = consoleInstructionsViewer.GetComponent<InstructionsViewer>();
		
		LEDout1 = GameObject.Find("LEDs-outgoing/LED1");
		LEDout2 = GameObject.Find("LEDs-outgoing/LED2");
		LEDout3 = GameObject.Find("LEDs-outgoing/LED3");
		LEDout4 = GameObject.Find("LEDs-outgoing/LED4");
		LEDout5 = GameObject.Find("LEDs-outgoing/LED5");
		
		LEDin1 = GameObject.Find("LEDs-incoming/LED1");
		LEDin2 = GameObject.Find("LEDs-incoming/LED2");
		LEDin3 = GameObject.Find("LEDs-incoming/LED3");
		LEDin4 = GameObject.Find("LEDs-incoming/LED4");
		LEDin5 = GameObject.Find("LEDs-incoming/LED5");
		
		// Song index 0 matches Song1, which is lit just below, so the later comparison with
		// muzakPress starts in a consistent state.
		_curMuzak = 0;
		Song1 = GameObject.Find("Muzak-Buttons/Song1");
		Song2 = GameObject.Find("Muzak-Buttons/Song2");
		Song3 = GameObject.Find("Muzak-Buttons/Song3");
		Song4 = GameObject.Find("Muzak-Buttons/Song4");
		Song1.renderer.material.mainTexture = LEDon;
		Song1.renderer.material.shader = Shader.Find("Sprites/Default");
		
		player = GameObject.Find("KopyKat_v5");
		roverScript = player.GetComponent<Rover>();
		observer = GameObject.Find("ConsoleSecurityView");
		observerScript = observer.GetComponent<Observer>();
		secCamDetails = GameObject.Find("SecurityCameraDetails");
		secCamDetailsText = secCamDetails.GetComponent<GUIText>();
		secCamDetailsText.text = _curCamera.name;
	}
	
	void Update() {
		// Worked example at 1024 by 768: legendTop is (int)(768/1.71) = 449, and muzakLeft is
		// 1024/51.2 = 20.
		legendTop = (int)(Screen.height/1.71f);
		muzakLeft = (int)(Screen.width/51.2f);
		muzakTop = (int)(Screen.height/1.38f);
		muzakHeight = (int)(Screen.height/15.36f);
		muzakWidth = (int)(Screen.width/10.77f);
		
		// At 1024 by 768, LEDwidth is (int)35.0 = 35 and LEDheight is 768/19.2 = 40, so each LED
		// row is 40 pixels tall.
		LEDwidth = (int)(Screen.width/29.25f);
		LEDheight =  (int)(Screen.height/19.2f);
		LEDoutgoingLeft = (int)(Screen.width/2.22f);
		LEDincomingTop = (int)(Screen.height/1.33f);
		LEDincomingLeft = (int)(Screen.width/1.36f);
		
		dialogBox = new Rect(Screen.width*.45f, Screen.height*.43f, Screen.width*.53f, Screen.height*.24f);
	}
	
	void OnGUI () {
		// The Instructions button pauses through HandlePause. In view 1 nothing is drawn here, and
		// once the viewer's instructionsOn falls to 0 (its Exit button), HandlePause is called
		// again to resume.
		switch(gameView) {
			case 0:
				BuildMainGUI();
				if(GUI.Button(new Rect(muzakLeft, (int)(Screen.height/1.09f), (int)(Screen.width/5.12f), (int)(Screen.height/15.36f)), "Instructions"))
					HandlePause();
			break;
			
			case 1:
				if(instructionsScript.instructionsOn == 0) HandlePause();
			break;
		}
	}

	public void HandlePause() {
		// While overridePause is set, neither pausing nor resuming takes effect, so gameView and
		// the cameras stay as they are.
		if(!overridePause) {
			// Resuming clears instructionsOn, re-enables both cameras, turns the console camera 90
			// degrees about X and restores the console light colour.
			if(gamePaused) {
				instructionsScript.instructionsOn = 0;
				SecCam.enabled = true;
				gamePaused = false;
				gameView = 0;
				consoleCamera.transform.localRotation = Quaternion.Euler(90, 0, 0);
				mainLight.color = new Color(.037f, .103f, .025f, 1);
				BlueprintCam.enabled = true;
			} else {
				// Pausing raises instructionsOn so the viewer draws its pages, disables both
				// cameras, faces the console camera forward and sets the light to full white.
				instructionsScript.instructionsOn = 1;
				SecCam.enabled = false;
				gamePaused = true;
				gameView = 1;
				consoleCamera.transform.localRotation = Quaternion.Euler(0, 0, 0);
				mainLight.color = new Color(1, 1, 1, 1);
				BlueprintCam.enabled = false;
			}
		}
	}
	
	void BuildMainGUI () {
		GUI.skin.font = SecCamFont;
		GUI.Label(new Rect(muzakLeft, 10, 200, 25), Application.loadedLevelName);
		// The status text appears only without override; with override, the dialog box below is
		// shown instead.
		if(!overridePause) {
			if(gamePaused) {
				GUI.Box(new Rect(muzakLeft, 10, Screen.width-20, Screen.height-20), "PAUSED (Press P to Resume)");
			} else {
				GUI.Label(new Rect(Screen.width/2-150, 10, 300, 25), "ACTIVE (Press P to Pause)");
			}
		}
		
		// The dialog is shown while the pause is overridden or while an instruction sequence is
		// active, so messages from the exit and the instructions viewer become visible.
		if(overridePause || instructionsScript.activateInstructions > 0) {
			GUI.Box(dialogBox, "");
			GUI.Label(dialogBox, dialog);
		}
		
		// Switching camera moves the single SecCam to the requested camera's pose, swaps which
		// lens is lit and renames the details text. Because _curCamera is updated, this runs once
		// per request.
		if(requestedCamera != _curCamera) {
			SecCam.transform.position = requestedCamera.transform.position;
			SecCam.transform.rotation = requestedCamera.transform.rotation;
			
			GameObject lens = _curCamera.transform.Find("UpperIcon").gameObject;
			lens.renderer.material.mainTexture = LEDoff;
			lens.renderer.material.shader = Shader.Find("Sprites/Diffuse");
			_curCamera = requestedCamera;
			lens = _curCamera.transform.Find("UpperIcon").gameObject;
			lens.renderer.material.mainTexture = LEDon;
			lens.renderer.material.shader = Shader.Find("Sprites/Default");
			
			secCamDetailsText.text = _curCamera.name;
		}
		
		GUI.Label(new Rect(Screen.width*.45f, Screen.height*.67f, 200, 25), "NIGHTVISION MODE");
		
		GUI.Label(new Rect(muzakLeft, legendTop, 200, 25), "LEGEND");
		
		GUI.Label(new Rect(muzakLeft+(int)(Screen.width/25.6f), legendTop+(int)(Screen.height/30.72f), 200, 25), "Person");
		GUI.Label(new Rect(muzakLeft+(int)(Screen.width/25.6f), legendTop+(int)(Screen.height/15.36f), 200, 25), "POI");
		
		GUI.Label(new Rect(muzakLeft+(int)(Screen.width/7.87f), legendTop, 200, 25), "Camera(s)");
		GUI.Label(new Rect(muzakLeft+(int)(Screen.width/5.54f), legendTop+(int)(Screen.height/30.72f), 200, 25), "Off");
		GUI.Label(new Rect(muzakLeft+(int)(Screen.width/5.54f), legendTop+(int)(Screen.height/15.36f), 200, 25), "On");
		
		GUI.Label(new Rect(muzakLeft+(int)(Screen.width/4.07f), legendTop, 200, 25), "Speaker(s)");
		GUI.Label(new Rect(muzakLeft+(int)(Screen.width/3.47f), legendTop+(int)(Screen.height/30.72f), 200, 25), "Off");
		GUI.Label(new Rect(muzakLeft+(int)(Screen.width/3.47f), legendTop+(int)(Screen.height/15.36f), 200, 25), "On");
		
		GUI.Label(new Rect(muzakLeft, muzakTop-(int)(Screen.height/25.6f), 200, 25), "PA MUSIC SELECTION");
		// At most three names are listed. Worked example at a height of 768: muzakTop is 556, the
		// row step is 50 - 3 = 47 and the offset is 7, so row 1 sits at y 610.
		for (var i = 0; i < MuzakNames.Length && i < 3; i++) {
			GUI.Label(new Rect(muzakLeft+muzakWidth, muzakTop+((muzakHeight-(int)(Screen.height/204.8f))*i)+(int)(Screen.height/102.4f), 200, 25), MuzakNames[i]);
		}
		// A new selection makes every speaker loop that clip. Indices above 3 change the audio but
		// light no button; the new value is stored either way.
		if(muzakPress != _curMuzak && muzakPress < MuzakClips.Length) {
			foreach(AudioSource sound in Speakers) {
				sound.clip = MuzakClips[muzakPress];
				sound.Play();
				sound.loop = true;
			}
			switch(_curMuzak) {
				case 0: Song1.renderer.material.mainTexture = Songoff; Song1.renderer.material.shader = Shader.Find("Sprites/Default"); break;
				case 1: Song2.renderer.material.mainTexture = Songoff; Song2.renderer.material.shader = Shader.Find("Sprites/Default"); break;
				case 2: Song3.renderer.material.mainTexture = Songoff; Song3.renderer.material.shader = Shader.Find("Sprites/Default"); break;
				case 3: Song4.renderer.material.mainTexture = Songoff; Song4.renderer.material.shader = Shader.Find("Sprites/Default"); break;
			}
			switch(muzakPress) {
				case 0: Song1.renderer.material.mainTexture = LEDon; Song1.renderer.material.shader = Shader.Find("Sprites/Default"); break;
				case 1: Song2.renderer.material.mainTexture = LEDon; Song2.renderer.material.shader = Shader.Find("Sprites/Default"); break;
				case 2: Song3.renderer.material.mainTexture = LEDon; Song3.renderer.material.shader = Shader.Find("Sprites/Default"); break;
				case 3: Song4.renderer.material.mainTexture = LEDon; Song4.renderer.material.shader = Shader.Find("Sprites/Default"); break;
			}
			_curMuzak = muzakPress;
		}
		
		GUI.Label(new Rect(LEDoutgoingLeft, LEDincomingTop-(int)(Screen.height/25.6f), 200, 25), "OUTGOING PAGES");
		
		// Change detection relies on pageStatePrev, so resetting it to 0 from elsewhere forces the
		// LEDs to be redrawn. Writing it back afterwards means the swap runs once per change.
		if(observerScript.pageStatePrev != observerScript.pageState) {
			switch(observerScript.pageStatePrev) {
				case 1: LEDout1.renderer.material.mainTexture = LEDoff; LEDout1.renderer.material.shader = Shader.Find("Sprites/Diffuse"); break;
				case 2: LEDout2.renderer.material.mainTexture = LEDoff; LEDout2.renderer.material.shader = Shader.Find("Sprites/Diffuse"); break;
				case 3: LEDout3.renderer.material.mainTexture = LEDoff; LEDout3.renderer.material.shader = Shader.Find("Sprites/Diffuse"); break;
				case 4: LEDout4.renderer.material.mainTexture = LEDoff; LEDout4.renderer.material.shader = Shader.Find("Sprites/Diffuse"); break;
				case 5: LEDout5.renderer.material.mainTexture = LEDoff; LEDout5.renderer.material.shader = Shader.Find("Sprites/Diffuse"); break;
			}
			switch(observerScript.pageState) {
				case 1: LEDout1.renderer.material.mainTexture = LEDon; LEDout1.renderer.material.shader = Shader.Find("Sprites/Default"); break;
				case 2: LEDout2.renderer.material.mainTexture = LEDon; LEDout2.renderer.material.shader = Shader.Find("Sprites/Default"); break;
				case 3: LEDout3.renderer.material.mainTexture = LEDon; LEDout3.renderer.material.shader = Shader.Find("Sprites/Default"); break;
				case 4: LEDout4.renderer.material.mainTexture = LEDon; LEDout4.renderer.material.shader = Shader.Find("Sprites/Default"); break;
				case 5: LEDout5.renderer.material.mainTexture = LEDon; LEDout5.renderer.material.shader = Shader.Find("Sprites/Default"); break;
			}
			observerScript.pageStatePrev = observerScript.pageState;
		}
		// The count label sits beside the row of the current page: y is LEDincomingTop +
		// LEDheight*(pageState-1). With pageState 3 and pagesSent 1, it shows 2 beside the third
		// LED.
		if(observerScript.pageState > 0) {
			Rect pagesCountBox = new Rect(LEDoutgoingLeft+LEDwidth, LEDincomingTop+(LEDheight*(observerScript.pageState-1)), 50, LEDheight);
			int numpages = observerScript.pageState - observerScript.pagesSent;
			GUI.Label(pagesCountBox, numpages.ToString());
		}
		// userInput 0 picks the first note texture; any other value picks the alternative one.
		if(instructionsScript.userInput == 0) {
			GUI.Label(new Rect(LEDoutgoingLeft+(int)(Screen.width/17f), (int)(Screen.height/1.45f), (int)(Screen.width/4.65f), (int)(Screen.height/3.49f)), toRoverPostit);
		} else {
			GUI.Label(new Rect(LEDoutgoingLeft+(int)(Screen.width/17f), (int)(Screen.height/1.45f), (int)(Screen.width/4.65f), (int)(Screen.height/3.49f)), toRoverPostitNoXbox);
		}
		
		GUI.Label(new Rect(LEDincomingLeft, LEDincomingTop-(int)(Screen.height/25.6f), 200, 25), "INCOMING PAGES");
		
		// The incoming LEDs are reset every frame from the rover's flags, and only the value 1
		// lights them.
		LEDin1.renderer.material.mainTexture = roverScript.pageState1 == 1 ? LEDon : LEDoff;
		LEDin1.renderer.material.shader = roverScript.pageState1 == 1 ? Shader.Find("Sprites/Default") : Shader.Find("Sprites/Diffuse");
		LEDin2.renderer.material.mainTexture = roverScript.pageState2 == 1 ? LEDon : LEDoff;
		LEDin2.renderer.material.shader = roverScript.pageState2 == 1 ? Shader.Find("Sprites/Default") : Shader.Find("Sprites/Diffuse");
		
		GUI.Label(new Rect(LEDincomingLeft+(int)(Screen.width/17f), (int)(Screen.height/1.45f), (int)(Screen.width/4.65f), (int)(Screen.height/3.49f)), toObserverPostit);
	}
	
	/// <summary>
	/// Scales world x and z by MapRect size over MapScale, and flips z because GUI y grows
	/// downward. With MapScale 100 and position (50, 0, 50), the result is x = 205 + 7 = 212 and y
	/// = 450 - 205 - 10 = 235. A MapScale of 0 gives infinite coordinates.
	/// </summary>
	Vector2 TransformToMap(Vector3 pos) {
		return new Vector2(pos.x * MapRect.width / MapScale + 7, MapRect.yMax - pos.z * MapRect.height / MapScale - 10);
	}
	
	Rect VecRect(Vector2 pos, Vector2 size) {
		return new Rect(pos.x, pos.y, size.x, size.y);
	}

	/// <summary>
	/// Draws four lines of the given width just outside the rectangle. The horizontal lines extend
	/// by the full width at each end so the corners are covered. width/2 is integer division, so a
	/// width of 3 offsets by 1.
	/// </summary>
	void DrawBorder(Rect rect, Color color, int width) {
		Drawing.DrawLine(new Vector2(rect.x - width, rect.y - width / 2), new Vector2(rect.xMax + width, rect.y - width / 2), color, width, false);
		Drawing.DrawLine(new Vector2(rect.x - width, rect.yMax + width / 2), new Vector2(rect.xMax + width, rect.yMax + width / 2), color, width, false);
		Drawing.DrawLine(new Vector2(rect.x - width / 2, rect.y - width / 2), new Vector2(rect.x - width / 2, rect.yMax + width / 2), color, width, false);
		Drawing.DrawLine(new Vector2(rect.xMax + width / 2, rect.y - width / 2), new Vector2(rect.xMax + width / 2, rect.yMax + width / 2), color, width, false);
	}
	
	/// <summary>
	/// Maps the arrow keys to 0 to 3 and Return to 4; any other key gives -1.
	/// </summary>
	int GetArrow(KeyCode k) {
		int pad = -1;
		switch(k) {
			case KeyCode.LeftArrow: pad = 0; break;
			case KeyCode.UpArrow: pad = 1; break;
			case KeyCode.DownArrow: pad = 2; break;
			case KeyCode.RightArrow: pad = 3; break;
			case KeyCode.Return: pad = 4; break;
		}
		return pad;
	}
}
