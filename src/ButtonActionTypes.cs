/// <summary>
/// What a dive button does while pressed.
/// </summary>
public enum ButtonActionTypes {
	Tuck,
	Pike
}
