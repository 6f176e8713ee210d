using UnityEngine;

/// <summary>
/// The diver on the root of each diver prefab. It stands ready once DiveMananger has sent the
/// performance, jumps, flies and turns by itself, and scores its own entry into the water. With
/// too little jump power it falls back onto the rocks and its ragdoll takes over.
/// </summary>
public class Diver : MonoBehaviour {

	public static Diver I;

	public enum DiverState {
		Ready,
		Diving,
		HitRocks,
		Landed,
		DiveOver
	}

	/// <summary>
	/// diveAccuracy is an error, 0 for exactly the asked turns; entryAngle is in degrees, 0 for a
	/// straight entry; jumpPower runs from 0 to 1.
	/// </summary>
	public class DiveScore {
		public float diveAccuracy;
		public float entryAngle;
		public bool mixedJump;
		public float jumpPower;

		public DiveScore(float diveAccuracy, float entryAngle, bool mixedJump, float jumpPower){
			this.diveAccuracy = diveAccuracy;
			this.entryAngle = entryAngle;
			this.mixedJump = mixedJump;
			this.jumpPower = jumpPower;
		}
	}

	public DiverState state;
	public Transform cameraTarget;
	public Vector3 spawnOffset;
	public RagdollDiver ragdoll;

	// Take-off speed at full power, in units per second forward and up.
	public float forwardSpeed = 3f;
	public float upSpeed = 4f;
	public float gravity = 9.81f;

	// Turning rates in degrees per second.
	public float openRate = 60f;
	public float tuckRate = 540f;
	public float pikeRate = 360f;

	// Expert mode: power gained per second while the jump is held.
	public float powerRate = 1f;
	public float jumpPower = 1f;

	// Height above the water where the diver takes its entry position.
	public float entryHeight = 2f;
	public float completeDelay = 1.5f;

	public float turns;

	DiveMananger.Performance performance;
	bool advancedMode;
	bool charging;
	bool tucked, piked, usedTuck, usedPike;
	bool entryPosition;
	bool completed;
	float takeOffHeight;
	float completeElapsed;
	Vector3 velocity;

	void Awake () {
		I = this;
	}

	// Use this for initialization
	void Start () {
		Messenger.AddListener<DiveMananger.Performance>("DiveReady", OnDiveReady);
		Messenger.AddListener<bool>("AdvancedModeSet", OnAdvancedModeSet);
		Messenger.Broadcast("DiverMessengerSet");
	}

	void OnDestroy () {
		Messenger.RemoveListener<DiveMananger.Performance>("DiveReady", OnDiveReady);
		Messenger.RemoveListener<bool>("AdvancedModeSet", OnAdvancedModeSet);
		// The next diver may already have taken the singleton.
		if (I == this)
			I = null;
	}

	void OnDiveReady (DiveMananger.Performance p) {
		performance = p;
	}

	void OnAdvancedModeSet (bool advanced) {
		advancedMode = advanced;
	}

	/// <summary>
	/// Normal mode jumps at full power on the press. Expert mode raises the power while the press
	/// is held and jumps on the release.
	/// </summary>
	public void StartDivePressed (bool isPressed) {
		if (state != DiverState.Ready || performance == null)
			return;

		if (!advancedMode) {
			if (isPressed) {
				jumpPower = 1f;
				Jump();
			}
		}
		else if (isPressed) {
			charging = true;
			jumpPower = 0f;
		}
		else if (charging) {
			charging = false;
			Messenger.Broadcast("PowerSet");
			Jump();
		}
	}

	public void StartDive () {
		if (state == DiverState.Ready && performance != null)
			Jump();
	}

	public void TuckPressed (bool isPressed) {
		if (!InAir())
			return;
		tucked = isPressed;
		usedTuck |= isPressed;
		Messenger.Broadcast(isPressed ? "TuckStarting" : "TuckEnding");
	}

	public void PikePressed (bool isPressed) {
		if (!InAir())
			return;
		piked = isPressed;
		usedPike |= isPressed;
		Messenger.Broadcast(isPressed ? "PikeStarting" : "PikeEnding");
	}

	bool InAir () {
		return state == DiverState.Diving || state == DiverState.HitRocks;
	}

	void Jump () {
		charging = false;
		// Below the dive's power the diver does not clear the rocks.
		state = jumpPower < performance.divePower ? DiverState.HitRocks : DiverState.Diving;
		takeOffHeight = transform.position.y;
		velocity = (transform.forward * forwardSpeed + Vector3.up * upSpeed) * jumpPower;
		Messenger.Broadcast("DiveStarted");
	}

	// Update is called once per frame
	void Update () {
		if (charging)
			jumpPower = Mathf.Min(1f, jumpPower + powerRate * Time.deltaTime);

		if (InAir()) {
			Fly();
		}
		else if (state == DiverState.DiveOver && !completed) {
			// Whoever scored the dive, it completes once after the delay.
			completeElapsed += Time.deltaTime;
			if (completeElapsed >= completeDelay) {
				completed = true;
				Messenger.Broadcast("DiveCompleted");
			}
		}
	}

	void Fly () {
		velocity += Vector3.down * gravity * Time.deltaTime;
		transform.position += velocity * Time.deltaTime;

		float rate = tucked ? tuckRate : piked ? pikeRate : openRate;
		float step = rate * Time.deltaTime;
		turns += step / 360f;
		// Turns about its side axis; a positive direction turns the head forward.
		transform.Rotate(Vector3.right * step * performance.rotateDirection);

		if (state == DiverState.HitRocks) {
			if (velocity.y < 0 && transform.position.y <= takeOffHeight)
				Crash();
			return;
		}

		float waterHeight = GameManager.I.waterPlane.position.y;

		if (!entryPosition && transform.position.y <= waterHeight + entryHeight) {
			entryPosition = true;
			Messenger.Broadcast(performance.feetFirst ? "FeetFirstStarting" : "DivePositionStarting");
		}

		if (transform.position.y <= waterHeight)
			Enter();
	}

	/// <summary>
	/// Scores the entry: the error in turns as a share of the asked turns, and the angle between the
	/// body and straight down (head first) or straight up (feet first).
	/// </summary>
	void Enter () {
		state = DiverState.Landed;

		float accuracy = Mathf.Abs(turns - performance.targetRotations) / performance.targetRotations;
		float entryAngle = Mathf.Min(90f, Vector3.Angle(transform.up, performance.feetFirst ? Vector3.up : Vector3.down));

		Messenger.Broadcast<DiveScore>("DiveScored", new DiveScore(accuracy, entryAngle, usedTuck && usedPike, jumpPower));
	}

	/// <summary>
	/// The ragdoll takes the diver's place with its velocity, and scores the dive itself.
	/// </summary>
	void Crash () {
		state = DiverState.Landed;
		GetComponent<Collider>().enabled = false;
		transform.GetChild(0).gameObject.SetActive(false);

		ragdoll.diver = this;
		ragdoll.splash = GameManager.I.waterParticles;
		ragdoll.waterPlane = GameManager.I.waterPlane;
		ragdoll.gameObject.SetActive(true);
		ragdoll.GetComponent<Rigidbody>().velocity = velocity;

		Messenger.Broadcast<Transform>("DiveCrashed", ragdoll.transform);
	}
}
