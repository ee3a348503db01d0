/*
 * Lets the console player pick a security camera by clicking its icon. A click while the console
 * is not paused sets activate, and the next Update hands the icon's parent object to the console
 * GUI as requestedCamera. Event scripts can also set activate directly.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	public bool activate; // public so it can be activated by event
	private string cameraName;
	private GameObject consoleGUI;
	private GuiScript consoleScript;
	

	// Use this for initialization
	void Start () {
		activate = false;
		cameraName = transform.parent.gameObject.name;
		consoleGUI = GameObject.Find("GUITest");
		consoleScript = consoleGUI.GetComponent<GuiScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if (activate) {
			activate = false;
			ActivateCamera();
		}
	}

	void OnMouseDown() {
		if (!consoleScript.gamePaused) {
			activate = true;
		}
	}

	void ActivateCamera() {
		Debug.Log(cameraName);
		consoleScript.requestedCamera = transform.parent.gameObject;
	}
}
