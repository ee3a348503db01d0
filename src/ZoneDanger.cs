/*
 * Plays the breaking floor sound when something enters the zone, and plays it again each time it
 * finishes while the rover is still moving inside, judged by Rover.curSpeed.
 */
using UnityEngine;

public class ZoneDanger : MonoBehaviour {

    private AudioSource breakingFloor;
    private GameObject player;
    private Rover roverScript;

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("KopyKat_v5");
        roverScript = player.GetComponent<Rover>();

        breakingFloor = GetComponents<AudioSource>()[0];

    }

    void OnTriggerEnter(Collider other)
    {
        breakingFloor.Play();
    }

    void OnTriggerStay(Collider other)
    {
        // A rover standing still in the zone lets the sound end and stay silent.
        if (!breakingFloor.isPlaying && roverScript.curSpeed != 0)
        {
            breakingFloor.Play();
        }
    }

    void OnTriggerExit(Collider other)
    {
        
    }
}
