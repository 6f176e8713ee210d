/*
 * Circles the camera around the world origin at a fixed height and distance, turning it by xSpeed
 * degrees per second. GameCompleted re-enables the orbit.
 */
using UnityEngine;

public class CameraOrbit : MonoBehaviour {

	public float xSpeed;
    public float distance;
    public float height;
	public float x;

    public bool isEnabled = true;

	// Use this for initialization
	void Start () {
        Messenger.AddListener("GameCompleted", OnGameComplete);
	}

    void OnGameComplete () {
        isEnabled = true;
    }
	
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void LateUpdate() {

        if (isEnabled == false)
        {
            return;
        }

		x += xSpeed*Time.deltaTime;
	    Quaternion rotation = Quaternion.Euler(0,x, 0);
	    // For example, x 90, height 2 and distance 10 rotate (0,2,-10) to (-10,2,0), and the
	    // camera faces the same yaw.
	    Vector3 position = rotation * new Vector3(0, height, -distance);
	    
	    transform.rotation = rotation;
	    transform.position = position;
	}
	
	
}
