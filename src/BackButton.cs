/*
 * Draws a Back button centred horizontally at y 700 that loads the Title level.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {
	void OnGUI() {
		if (GUI.Button(new Rect(Screen.width / 2 - 50, 700, 100, 50), "Back")) {
			Application.LoadLevel("Title");
		}
	}
}
