using UnityEngine;

/// <summary>
/// The close-up model shown on the character screen. GUIInteraction spawns it in ShowDiverCloseUp
/// and destroys it when the player goes back or chooses a diver.
/// </summary>
public class DiverClose : MonoBehaviour {
}
