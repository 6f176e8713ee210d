/*
 * Eases the camera toward target's position and rotation while moving is true, and records its
 * starting position in Start.
 */
using UnityEngine;

public class CameraTransistion : MonoBehaviour {

    public Transform target;
    public Vector3 initialPosition = Vector3.zero;
    public float speed;
    public bool moving = false;

    public static CameraTransistion I;
    // Use this for initialization
    void Start () {
        I = this;
        initialPosition = transform.position;
    }
	
	/// <summary>
	/// This script only ever sets moving to false, so whoever starts a transition must set target
	/// and moving.
	/// </summary>
	void FixedUpdate () {

        if (moving)
        {
            if (Vector3.Distance(transform.position, target.position) < 1f)
            {
                moving = false;
                return;
            }

	        // Each step covers speed*deltaTime of the remaining gap, for example 2*0.02 = 4%, so
	        // the camera slows near the target and never quite reaches it; the 1-unit check ends
	        // the transition.
	        transform.position = Vector3.Lerp(transform.position , target.position , speed * Time.deltaTime);
	        transform.rotation = Quaternion.Lerp(transform.rotation , target.rotation, speed * Time.deltaTime);

            if (Vector3.Distance(transform.position, target.position) < 1f)
            {
                moving = false;
            }
        }
	}

    public void OnDestroy () {
        I = null;
    }
}
