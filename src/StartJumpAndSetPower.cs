using UnityEngine;

public class StartJumpAndSetPower : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPress( bool isPressed ){
		if(Diver.I != null){
			// Presses are ignored while the settings panel is open.
			if(GUIInteraction.I.panelSettings.activeSelf) return;
			Diver.I.StartDivePressed( isPressed );
		}
	}


}
