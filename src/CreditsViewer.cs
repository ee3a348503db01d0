/*
 * Shows an Exit button while creditsOn is 1; clicking it sets creditsOn to 0, which hides the
 * button.
 */
using UnityEngine;

public class CreditsViewer : MonoBehaviour {
	public int creditsOn;
	public Texture2D activeView;
	public Texture2D CreditsPage;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnGUI() {
		if (creditsOn == 1)
		{
			// x = width/2 − width/20.48, which is 512 − 50 = 462 on a 1024-wide screen, so the
			// 100-wide button is centred.
			if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 20.48f, Screen.height / 1.13f, 100, 50), "Exit"))
			{
				creditsOn = 0;
			}
		}
	}
}
