using UnityEngine;

/// <summary>
/// Start and Update have empty bodies, so attaching this has no effect at runtime.
/// </summary>
public class MyPlayPhone : MonoBehaviour {
   
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
