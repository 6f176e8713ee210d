/*
 * Holds scene references to HUD labels, buttons, splash particles, the platform and the water in
 * one component. Awake subscribes it to the AdvancedModeSet and DiveReady messages.
 */
using UnityEngine;

public class ReferenceLocker : MonoBehaviour {
	public UILabel divePower;
	public ParticleSystem splash;
	public Transform platform;
	public UILabel altitude;
	public UIButton tuckButton;
	public UIButton pikeButton;
	public UIButton startDiveButton;//NOTE: Deprecated
	public Transform waterPlane;

	void Awake(){
		Messenger.AddListener<bool>( "AdvancedModeSet", OnAdvancedModeSet );
		Messenger.AddListener<DiveMananger.Performance>( "DiveReady", OnDiveReady );
	}

	void OnAdvancedModeSet (bool advanced){
	}

	void OnDiveReady (DiveMananger.Performance p) {
	}

	// Update is called once per frame
	void Update () {

	}
}
