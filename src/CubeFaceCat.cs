/*
 * Plays a meow from this object's first AudioSource when the player enters the trigger. While the
 * player stays inside, it plays again whenever the BumpObject on the same object reports a bump
 * and the previous meow has finished.
 */
using UnityEngine;

public class CubeFaceCat : MonoBehaviour {
	private BumpObject bumpScript;
	private AudioSource catMeow;
	
	// Use this for initialization
	void Start () {
		bumpScript = GetComponent<BumpObject>();
		catMeow = GetComponents<AudioSource>()[0];
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		catMeow.Play();
	}
	
	void OnTriggerStay(Collider other) {
		if (bumpScript.bump && !catMeow.isPlaying) {
			catMeow.Play();
		}
	}
}
