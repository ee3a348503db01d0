/*
 * Handles player death and respawn. When death is set to 2, the next Update raises the rover's
 * dies counter. The third death loads the Credits Menu; otherwise the player is put back at this
 * level's start position with zero rotation.
 */
using UnityEngine;

public class DEATH : MonoBehaviour {
	public int death = 0;
	public Vector3 startPosition;

	private GameObject player;
	private Rover roverScript;
	private Vector3 intro1start = new Vector3(2.5f, 0.06f, 7f);
	private Vector3 level1start = new Vector3(7.5f, 0.06f, 0.5f);
	
	// Use this for initialization
	void Start () {
		player = GameObject.Find("KopyKat_v5");
		roverScript = player.GetComponent<Rover>();
		
		// Only Level Intro1 and Level B1 pick a start position; any other level keeps whatever
		// startPosition was given.
		if (Application.loadedLevelName == "Level Intro1") {
			startPosition = intro1start;
		}
		else if (Application.loadedLevelName == "Level B1") {
			startPosition = level1start;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (death == 2) {
			Debug.Log ("Died!");
			roverScript.dies++;
			if (roverScript.dies >= 3)
			{
				Debug.Log ("Game Over!");
				// Setting death to 3 keeps this block from running again while the credits level
				// loads.
				death = 3;
				Application.LoadLevel("Credits Menu");
			}
			else
			{
				death = 0;
				player.transform.position = startPosition;
				player.transform.localRotation = Quaternion.Euler(0, 0, 0);
			}
		}
	}
	
	void OnTriggerEnter(Collider other) {
	}
}
