/*
 * Watches a ragdoll body and broadcasts one fixed DiveScored result. That happens when the body
 * has been almost still vertically for resetTime seconds. It also happens when the body drops
 * below y 0, where it also plays a splash and removes this component. Collision sounds are rate
 * limited by timeBetweenHitSounds.
 */
using UnityEngine;

public class RagdollDiver : MonoBehaviour {

	public Diver diver;
	public ParticleSystem splash;
	public Transform waterPlane;
	public float resetTime;
	private float timeElapsed;
	private bool timedOut;

	public float timeBetweenHitSounds;
	private float elapsedTimeSinceHit;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		elapsedTimeSinceHit += Time.deltaTime;
	}

	void OnCollisionEnter(Collision c){
		if(elapsedTimeSinceHit >= timeBetweenHitSounds){
			elapsedTimeSinceHit = 0;
			SoundPlayer.PlayHitSound(c.impactForceSum.magnitude);
		}
	}

	void FixedUpdate(){
		// The timer counts only while vertical speed stays under 1. Any faster physics step resets
		// it to 0, so resetTime must pass without a break.
		if(!timedOut && Mathf.Abs( GetComponent<Rigidbody>().velocity.y ) < 1.0f ){
			timeElapsed += Time.fixedDeltaTime;
			if(timeElapsed > resetTime){
				Messenger.Broadcast<Diver.DiveScore>( "DiveScored", new Diver.DiveScore(1,90,false,1) );
				// timedOut prevents a second score, from the timeout or from the water.
				timedOut = true;
			}
		}
		else timeElapsed = 0;

		if(transform.position.y < 0){
			SoundPlayer.PlaySplashSound();
			splash.transform.position = new Vector3( transform.position.x, waterPlane.position.y + 1, transform.position.z);

			splash.Play();
			if(!timedOut)
				Messenger.Broadcast<Diver.DiveScore>( "DiveScored", new Diver.DiveScore(1,90,false,1) );
			// Removing the component stops FixedUpdate, so the splash and sound happen once.
			DestroyImmediate(this);
		}
	}

	void OnTriggerEnter(Collider c){

	}
}
