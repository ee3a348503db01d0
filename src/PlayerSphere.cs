/*
 * Keeps a marker 5 units above the player, turned the same way, and makes its child renderers
 * blink every half second. While DEATH reports death above 0, the renderers are forced off;
 * blinking resumes after respawn.
 */
using UnityEngine;

public class PlayerSphere : MonoBehaviour {
	public Vector3 spherePosition;
	private float mapIconTime = 0.5f;

	float mapIconTimer;
	Transform sphere;
	Renderer[] childRenderers;
	GameObject player;
	DEATH DEATHscript;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("KopyKat_v5");
		DEATHscript = player.GetComponent<DEATH>();
		sphere = GetComponent<Transform>();
		spherePosition = sphere.position;
		childRenderers = GetComponentsInChildren<Renderer>();
		ToggleRenderers(false);
		mapIconTimer = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		mapIconTimer += Time.deltaTime;
		// The timer keeps running during death. After respawn, the first toggle comes on the first
		// frame where more than 0.5 s has built up, and it turns the renderers back on because
		// they were all off.
		if (DEATHscript.death > 0) {
			ToggleRenderers(false);
		}
		else if (mapIconTimer > mapIconTime) {
			mapIconTimer = 0f;
			ToggleRenderers(true);
		}

		float x = player.transform.position.x;
		float y = player.transform.position.y + 5f;
		float z = player.transform.position.z;
		spherePosition = new Vector3(x, y, z);
		transform.position = spherePosition;
		transform.rotation = player.transform.rotation;
	}
	
	/// <summary>
	/// With true, each renderer flips, so renderers that start together (all hidden in Start) blink
	/// in step. With false, all of them are switched off.
	/// </summary>
	void ToggleRenderers(bool state) {
		foreach(Renderer childRenderer in childRenderers)
		{
			if (state) {
				childRenderer.enabled ^= true;
			}
			else {
				childRenderer.enabled = false;
			}
		}
	}
}
