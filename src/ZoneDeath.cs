using UnityEngine;
using System.Collections;

public class ZoneDeath : MonoBehaviour {

    private AudioSource breakingFloor;
    private GameObject player;
    private DEATH DEATHscript;

    
    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("KopyKat_v5");
        DEATHscript = player.GetComponent<DEATH>();

        breakingFloor = GetComponents<AudioSource>()[0];

    }

    //Upon touching these walls, rover begins falling and plays audio fade
    IEnumerator OnTriggerEnter(Collider other)
    {
        //coroutine waits for the breaking floor sound to finish before completing the death
        DEATHscript.death = 1;
        breakingFloor.Play();
        yield return new WaitForSeconds(breakingFloor.clip.length);
        DEATHscript.death = 2;

    }

    void OnTriggerStay(Collider other)
    {
        
    }

    void OnTriggerExit(Collider other)
    {
        

    }
}
