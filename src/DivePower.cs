/*
 * Records this object's start position and its target's position at Start. On each DiveCompleted
 * it snaps back to the start and zeroes movingElapsed, and it removes both listeners on destroy.
 * The PowerSet handler and Update do nothing.
 */
using UnityEngine;

public class DivePower : MonoBehaviour
{

	public Transform target;
	Vector3 originalPosition;
	Vector3 targetPosition;
	bool moving;
	float movingElapsed;

	// Use this for initialization
	void Start()
	{

		Messenger.AddListener("PowerSet", OnPowerSet);
		Messenger.AddListener("DiveCompleted", OnDiveComplete);

		originalPosition = transform.position;
		targetPosition = target.position;
	}

	void OnDestroy()
	{

		Messenger.RemoveListener("PowerSet", OnPowerSet);
		Messenger.RemoveListener("DiveCompleted", OnDiveComplete);

	}

	void OnDiveComplete()
	{

		transform.position = originalPosition;
		movingElapsed = 0;

	}

	void OnPowerSet()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
