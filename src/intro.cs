using UnityEngine;

public class intro : MonoBehaviour {
	
	public AudioSource introClip;
	public bool hasIntroPlayed;
	private float startTime;
	private bool hasUp;
	private bool hasDown;
	private bool hasLeft;
	private bool hasRight;
	private bool hasStop;
	
	// Use this for initialization
	void Start () {
		hasIntroPlayed = false;
		hasUp = false;
		hasDown = false;
		hasLeft = false;
		hasRight = false;
		hasStop = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!hasIntroPlayed) {
			introClip.Play();
			hasIntroPlayed = true;
			startTime = Time.time;
		} else {
			float diffTime = Time.time - startTime;
			// Force Forward pulse
			if(diffTime > 38.5f && diffTime < 40f && !hasUp) {
				Debug.Log("Start forward pulse!");
				hasUp = true;
			// Force Backward pulse
			} else if(diffTime > 41f && diffTime < 42f && !hasDown) {
				Debug.Log("Start backward pulse!");
				hasDown = true;
			// Force Left Slide pulse
			} else if(diffTime >= 43f && diffTime < 44f && !hasLeft) {
				Debug.Log("Start left pulse!");
				hasLeft = true;
			// Force Right Slide pulse
			} else if(diffTime > 44.5f && diffTime < 45.5f && !hasRight) {
				Debug.Log("Start right pulse!");
				hasRight = true;
			// Force Stop pulse
			} else if(diffTime > 47f && diffTime < 48f && !hasStop) {
				Debug.Log("Start stop pulse!");
				hasStop = true;
			}
		}
	}
}
