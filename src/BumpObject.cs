/*
 * Detects the player pushing against this trigger without moving. While the player stays inside,
 * the player's x/z position is compared with a snapshot retaken every bumpWait seconds. If the
 * position has not changed and the rover reports a nonzero curSpeed, bump is set, the player's
 * second AudioSource plays and rumble motor1 is switched on. Other scripts read attempting and
 * bump.
 */
using UnityEngine;

public class BumpObject : MonoBehaviour {
	public bool stationary = true; // changed with bump
	private float bumpWait = 0.25f;
	public bool attempting = false;
	public bool bump = false;

	private float bumpTimer = 0;
	private GameObject player;
	private AudioSource [] playerAudio;
	private XInputTest xinputScript;
	private Rover roverScript;
	private Vector3 roverPosition;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("KopyKat_v5");
		playerAudio = player.GetComponents<AudioSource>();
		xinputScript = player.GetComponent<XInputTest>();
		roverScript = player.GetComponent<Rover>();
		roverPosition = player.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other) {
		// Starting the timer 0.05 s short of bumpWait lets the first bump fire about 0.05 s after
		// entry instead of a full 0.25 s later.
		bumpTimer = bumpWait - 0.05f;
		roverPosition = player.transform.position;
	}
	
	void OnTriggerStay(Collider other) {
		bumpTimer += Time.deltaTime;
		// Only x and z are compared, and they must match exactly, so falling or any slide along
		// the wall counts as movement.
		stationary = (player.transform.position.x == roverPosition.x)
						&& (player.transform.position.z == roverPosition.z);
		attempting = stationary && roverScript.curSpeed != 0;
		if (attempting) {
			bump = bumpTimer > bumpWait;
			if (bump) {
				if (!playerAudio[1].isPlaying) {
					playerAudio[1].Play();
				}
				if (xinputScript.motor1 == 0)
					xinputScript.motor1 = 1;
			}
		}
		else {
			xinputScript.motor1 = 0;
		}
		// The snapshot is retaken every 0.25 s whether or not a bump fired, so stationary always
		// measures movement over the last interval.
		if (bumpTimer > bumpWait) {
			bumpTimer = 0f;
			roverPosition = player.transform.position;
		}
	}
}
