/*
 * Sets up level B1 by hiding the map marker, giving the rover player the pager and taking the PA
 * away from the observer. It then blinks the marker on and off every half second for as long as
 * the level runs.
 */
using UnityEngine;

public class B1_Events : MonoBehaviour {
	private float mapIconTime = 0.5f;

	private GameObject mapIcon;
	private float mapIconTimer;
	private GameObject player;
	private Rover roverScript;
	private GameObject observer;
	private Observer observerScript;

	// Use this for initialization
	void Start () {
		mapIcon = GameObject.Find("MapIcon");
		mapIcon.renderer.enabled = false;

		player = GameObject.Find("KopyKat_v5");
		roverScript = player.GetComponent<Rover>();

		observer = GameObject.Find("ConsoleSecurityView");
		observerScript = observer.GetComponent<Observer>();

		mapIconTimer = 0f;
		roverScript.havePager = true;
		observerScript.havePA = false;
	}

	// Update is called once per frame
	void Update () {
		mapIconTimer += Time.deltaTime;
		// XOR with true flips the renderer. The timer is reset to zero rather than reduced by the
		// overshoot, so each visible or hidden phase lasts a little over 0.5 s.
		if (mapIconTimer > mapIconTime) {
			mapIconTimer = 0f;
			mapIcon.renderer.enabled ^= true;
		}
	}
}
