/*
 * Drives the diver's Animator from broadcast dive events. Start turns on root motion and
 * subscribes one handler per event name, and OnDestroy removes the same ten pairs. Pose handlers
 * write an animator float: 1 enters the pose and -1 leaves it. Dive start and completion swap the
 * Jump and DiveOver values. ExitJump, called from elsewhere, turns root motion off, levels the
 * diver, then broadcasts PerformanceReady.
 */
using UnityEngine;

public class EventControls : MonoBehaviour {

	Animator anim;

	float totalFrontDiveTime;

	bool jumpAnimationCompleted;

	public void Start(){
		anim = GetComponent<Animator>();
		// With root motion on, the jump clips move the transform; ExitJump switches it back off
		// before setting the pose by hand.
		anim.applyRootMotion = true;
		Messenger.AddListener( "DiveStarted", OnDiveStart );
		Messenger.AddListener( "DiveCompleted", OnDiveComplete );
		Messenger.AddListener( "TuckStarting", OnTuck );
		Messenger.AddListener( "TuckEnding", OnTuckEnd );
		Messenger.AddListener( "TwistStarting", OnTwist );
		Messenger.AddListener( "TwistEnding", OnTwistEnd );
		Messenger.AddListener( "PikeStarting", OnPike );
		Messenger.AddListener( "PikeEnding", OnPikeEnd );
		Messenger.AddListener( "FeetFirstStarting", OnFeetFirst );
		Messenger.AddListener( "DivePositionStarting", OnDivePositionStarted );
	}

	void OnDestroy(){
		Messenger.RemoveListener( "DiveStarted", OnDiveStart );
		Messenger.RemoveListener( "DiveCompleted", OnDiveComplete );
		Messenger.RemoveListener( "TuckStarting", OnTuck );
		Messenger.RemoveListener( "TuckEnding", OnTuckEnd );
		Messenger.RemoveListener( "TwistStarting", OnTwist );
		Messenger.RemoveListener( "TwistEnding", OnTwistEnd );
		Messenger.RemoveListener( "PikeStarting", OnPike );
		Messenger.RemoveListener( "PikeEnding", OnPikeEnd );
		Messenger.RemoveListener( "FeetFirstStarting", OnFeetFirst );
		Messenger.RemoveListener( "DivePositionStarting", OnDivePositionStarted );
	}

	void OnFeetFirst(){
		anim.SetFloat("FeetFirst",1);
	}

	void OnDivePositionStarted(){
		anim.SetFloat("HeadFirst",1);
	}

	void OnFeetFirstEnd(){
		anim.SetFloat("FeetFirst",-1);
	}

	void OnTwist(){
	}

	void OnTwistEnd(){
	}

	void OnPike(){
		anim.SetFloat("Pike",1);
	}

	public void ExitJump(){
		anim.applyRootMotion = false;
		// Only local z is reset to 0; x and y keep wherever root motion left the diver.
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
		transform.localRotation = Quaternion.identity;
		Messenger.Broadcast("PerformanceReady");
	}

	void OnPikeEnd(){
		anim.SetFloat("Pike",-1);
	}

	void OnTuck(){
		anim.SetFloat("Tuck",1);
	}

	void OnTuckEnd(){
		anim.SetFloat("Tuck",-1);
	}

	void OnDiveStart(){
		jumpAnimationCompleted = false;

		anim.SetFloat("DiveOver",0);
		anim.SetFloat("Jump",1);
	}


	void OnDiveComplete(){

		anim.SetFloat("Jump",0);
		// FeetFirst goes to 0 here, a neutral value rather than the 1 or -1 the pose handlers use.
		anim.SetFloat("FeetFirst",0);
		anim.SetFloat("DiveOver",1);
		anim.StopPlayback();
	}

}
