/*
 * Holds one player's progress; AdvanceDive clears the attempt count, and Reset zeroes all three
 * fields.
 */
using UnityEngine;

public class MyPlayer {

	public int currentDive;
	public int score;
	public int attempt;

	public void AdvanceDive(){
		attempt = 0;
		currentDive++;
	}

	public void Reset(){
		currentDive = 0;
		attempt = 0;
		score = 0;
	}
}
