/*
 * On any trigger contact, moves the shared water particles just above the water plane under this
 * object and plays them with a splash sound. It also broadcasts a fixed DiveScored result if the
 * diver has hit the rocks.
 */
using UnityEngine;

public class Splash : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider c){
		GameManager.I.waterParticles.transform.position = new Vector3(transform.position.x, GameManager.I.waterPlane.position.y + 1, transform.position.z);
		
		GameManager.I.waterParticles.Play();


		SoundPlayer.PlaySplashSound();

		if(Diver.I.state == Diver.DiverState.HitRocks)
			Messenger.Broadcast<Diver.DiveScore>( "DiveScored", new Diver.DiveScore(1,90,false,1) );
	}
}
