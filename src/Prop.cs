using UnityEngine;

public class Prop : MonoBehaviour {

	public float speed;

	// Use this for initialization
	void Start () {
		AudioSource engineSound = GameObject.Find("EngineSource").GetComponent<AudioSource>();
		// Muted only at start; turning sound on or off later does not change it.
		if(!SoundPlayer.soundOn)
			engineSound.volume = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about local Z at speed degrees per second, independent of frame rate.
		transform.Rotate( new Vector3(0,0,speed * Time.deltaTime) );
	}
}
