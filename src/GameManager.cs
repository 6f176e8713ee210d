/*
 * Holds a static GameManager instance, finds the splash particles and water plane by object name,
 * and sets gameStarted once Messenger broadcasts GameStarted.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager I;
	public ParticleSystem waterParticles;
	public Transform waterPlane;
	
	public bool gameStarted;

	void Start ()
	{
		I = this;

		waterParticles = GameObject.Find("SplashParticles").GetComponent<ParticleSystem>();
		waterPlane = GameObject.Find("Water Plane").transform;

		Messenger.AddListener("GameStarted", OnGameStart);
	}

	void OnGameStart ()
	{
		gameStarted = true;
	}
	
	void OnDestroy ()
	{
		I = null;
	}
	
	void Update ()
	{
	
	}
}
