/*
 * Passes a button's press and release to Diver.I, calling TuckPressed or PikePressed with
 * isPressed according to buttonAction; other action types do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonActions : MonoBehaviour {

    public ButtonActionTypes buttonAction;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnPress (bool isPressed) {
        switch (buttonAction)
        {
            case ButtonActionTypes.Tuck:
                Diver.I.TuckPressed(isPressed);
                break;
            case ButtonActionTypes.Pike:
                Diver.I.PikePressed(isPressed);
                break;
        }
    }
}
