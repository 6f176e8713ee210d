using UnityEngine;

public class AirPlane : MonoBehaviour {

    bool diveStarted = false;

	// Use this for initialization
	void Start () {
        Messenger.AddListener("DiveStarted", OnDiveStarted);
	}

    void OnDiveStarted () {
        diveStarted = true;
    }
	
	// Update is called once per frame
	void Update () {
	    if (diveStarted)
        {
            Vector3 pos = transform.position;
            // The extra term is tiny: at 60 fps it adds about 0.00000028 per frame, so the speed
            // is about one unit per second along z.
            pos.z += (1 + 0.001f * Time.deltaTime) * Time.deltaTime;
            transform.position = pos;
        }
	}
}
