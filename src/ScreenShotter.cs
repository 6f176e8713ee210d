using UnityEngine;

public class ScreenShotter : MonoBehaviour {

	float delayElapsed;
	public int quality = 5;
	float delayTime = 2.0f;
	bool taken;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// quality is passed as the supersize factor, so 5 saves at five times the screen
		// resolution.
		if(Input.GetKeyUp(KeyCode.X)){
			taken = true;
			delayElapsed = 0;
			// The file name uses unscaled seconds, so repeated shots get different names, paused too.
			Application.CaptureScreenshot("c:\\cd\\screenshot" + Time.unscaledTime + ".png",quality);
		}

		// Z pauses by setting timeScale to 0 and C restores it; Update still runs while paused.
		if(Input.GetKeyDown(KeyCode.Z))
				Time.timeScale = 0;
		if(Input.GetKeyDown(KeyCode.C))
			Time.timeScale = 1;

		delayElapsed += Time.deltaTime;
	}
}
