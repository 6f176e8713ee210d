/*
 * Follows the diver with Messenger events. SpawnedDiver sets mainTarget to the diver's first child
 * and target to its Diver.cameraTarget, DespawnedDiver clears both, DiveCrashed switches to a
 * ragdoll transform, and DiveCompleted returns to mainTarget.
 */
using UnityEngine;

public class DiveCamera : MonoBehaviour {

    public Transform mainTarget;
    public Transform target;
    Transform newTarget;
    public bool diving;

    public static DiveCamera I;
    // Use this for initialization
    void Start () {

        I = this;

        Messenger.AddListener("DiveStarted", OnDiveStart);
        Messenger.AddListener("DiveCompleted", OnDiveComplete);
        Messenger.AddListener<Transform>("DiveCrashed", OnDiveCrash);

        Messenger.AddListener<Transform>("SpawnedDiver", OnCharacterSet);
        Messenger.AddListener("DespawnedDiver", OnDiverDespawned);
    }

    void OnCharacterSet (Transform character) {
        mainTarget = character.GetChild(0);
        target = character.GetComponent<Diver>().cameraTarget;
    }

    void OnDiverDespawned () {
        mainTarget = null;
        target = null;
    }

    void OnDiveCrash (Transform ragdollTarget) {
        target = ragdollTarget;
    }
    void OnDiveStart () {
        diving = true;
        // Turns to face the diver immediately, so the dive starts in view before FixedUpdate takes
        // over.
        transform.LookAt(target);

    }

	void OnDiveComplete () {
		diving = false;
		target = mainTarget;
	}

	void FixedUpdate () {

        if (target == null)
        {
            return;
        }

        // While diving and above height 3, the camera eases its own height toward the target's at
        // 3*deltaTime per step and keeps looking at it; outside a dive it only looks. Below 3 the
        // camera stays as it is.
        if (target.position.y > 3f && diving == true)
        {
            Vector3 pos = new Vector3(transform.position.x , target.position.y , transform.position.z);
            transform.position = Vector3.Lerp(transform.position , pos , Time.deltaTime * 3f);
            transform.LookAt(target);
        }
        else if (target.position.y > 3)
        {
            transform.LookAt(target);
        }

	}

    void OnDestroy () {
        I = null;
    }
}
