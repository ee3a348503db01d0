/*
 * Warning zone sounds: entering starts both a creak and breathing, the creak repeats while the
 * rover moves inside, and the breathing stops on exit or once the rover starts dying.
 */
using UnityEngine;

public class ZoneWarning : MonoBehaviour {

    private AudioSource loudCreak;
    private AudioSource breathing;
    private GameObject player;
    private Rover roverScript;
    private DEATH DEATHscript;

    
    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("KopyKat_v5");
        roverScript = player.GetComponent<Rover>();
        DEATHscript = player.GetComponent<DEATH>();

        // Needs at least two AudioSources on the object, taken in component order: the first is
        // the creak and the second the breathing.
        AudioSource[] sounds = GetComponents<AudioSource>();
        loudCreak = sounds[0];
        breathing = sounds[1];

    }

    void OnTriggerEnter(Collider other)
    {
        loudCreak.Play();
        breathing.Play();
    }

    void OnTriggerStay(Collider other)
    {
        //Play creaking sound while the danger zone is within the player's bounding box. Mute on death.
        if(!loudCreak.isPlaying && roverScript.curSpeed != 0)
        {
            loudCreak.Play();
        }

        // Only death state 1, the fall, cuts the breathing here.
        if(DEATHscript.death == 1)
        {
            breathing.Stop();
        }
    }

    void OnTriggerExit(Collider other)
    {
        breathing.Stop();

    }
}
