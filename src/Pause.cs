/*
 * Toggles a pause with the M key by setting Time.timeScale to 0 or 1. While paused, it draws a
 * Resume button that unpauses.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
	public bool gamePaused;
	public Rect windowRect = new Rect(
		Screen.width / 2 - 50, Screen.width / 2 - 50, 0, 0);

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp (KeyCode.M)) {
			if (gamePaused) {
				gamePaused = false;
				Time.timeScale = 1;
			}
			else {
				gamePaused = true;
				Time.timeScale = 0;
			}
		}
	}
	
	void OnGUI() {
		if (gamePaused) {
			// timeScale is set to 0 again on every GUI pass, so the game stays frozen while the
			// menu shows.
			Time.timeScale = 0;
			PauseMenu (1);
		}
	}
	
	void PauseMenu(int windowPause) {
		if (GUI.Button(new Rect(Screen.width / 2 - 50, Screen.height / 2 - 25, 200, 50), "Resume")) {
			Time.timeScale = 1;
			gamePaused = false;
		}
	}
}
