/*
 * Each frame, while a diver exists, sets this plane's height to the wave height under the diver
 * plus yOffset. It keeps its own x and z.
 */
using UnityEngine;

public class WaterPlane : MonoBehaviour {

	public UltimateToonWaterC waveWater;

	Transform myTransform;
	public float yOffset;
	Vector3 myPosition = Vector3.zero;
	// Use this for initialization
	void Start () {
		// The cached transform is read and written every frame in Update.
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(Diver.I != null){
			myPosition.x = myTransform.position.x;
			myPosition.y = waveWater.getHeightByPos(Diver.I.transform.position) + yOffset;
			myPosition.z = myTransform.position.z;
			
			myTransform.position = myPosition;
		}

	}
}
