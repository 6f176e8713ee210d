using UnityEngine;

public class SplashParticles : MonoBehaviour {

	ParticleSystem ps;

	// Use this for initialization
	void Start () {
		ps = GetComponent<ParticleSystem>();
		Messenger.AddListener<Diver.DiveScore>("DiveScored",OnDiveScored);
	}

	void OnDiveScored(Diver.DiveScore score){
		// Linear in entry angle: 90 gives 1000 particles/s and 0 gives 100.
		ps.emissionRate = score.entryAngle / 90 * 900 + 100;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
