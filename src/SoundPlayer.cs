/*
 * Plays game audio from an inspector-set list of Sound entries, which Awake publishes through
 * static fields so any script can play a sound by index. An entry loops on its own AudioSource if
 * it has one, and otherwise plays one-shot through the shared player source. Volume and pitch are
 * picked at random from each entry's ranges. Update advances cooldown timers and fades volumes
 * toward targets set by SetVolume. SetVolumeNow changes a volume at once. soundOn gates both
 * playback and fades.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SoundPlayer : MonoBehaviour {

	public static AudioSource player;
	public static List<Sound> mySounds = new List<Sound>();
	public static bool soundOn = true;
	
	public List<Sound> sounds = new List<Sound>();
	private static float currentThemeVolume = 0.3f;
	private float currentThemeTime;
	public float themeRepeatTime = 360.0f;

	[Serializable]
	public class Sound{
		public AudioClip clip;
		public Vector2 volumeRange;
		public Vector2 pitchRange;

		public float delayBetweenSounds;
		public float timeSinceLastPlay;

		public bool changingVolume;
		public float volumeDestination = 0.3f;

		public AudioSource audioSource;

		public int priority = 128;
	}

	private void Awake(){
		// Static calls index into this list, so they work only after Awake. One-shot plays also
		// need player, which Start sets.
		mySounds = sounds;
	}

	// Use this for initialization
	void Start () {
		player = GetComponent<AudioSource>();
		Messenger.AddListener("GameStarted",OnGameStart);
		Messenger.AddListener("GameCompleted",OnGameComplete);

		if(soundOn){
			Play(0);
			Play(1);
		}
	}

	void OnGameStart(){
		if(soundOn)
			SetVolume(0,0.01f);
	}

	void OnGameComplete(){
		if(soundOn)
			SetVolume(0,1);
	}

	public static void PlaySounds(bool sounds)
	{
		soundOn = sounds;
		if (soundOn) {
			Play (0);
			Play (1);
			SetVolumeNow (0, 1.0f);
			SetVolumeNow (1, 0.2f);
		} else {
			SetVolumeNow( 0, 0 );
			SetVolumeNow( 1, 0 );
		}
	}

	public static void PlaySplashSound(){
		// Integer Random.Range excludes its upper bound, so this picks entry 2, 3 or 4.
		int splashIndex = UnityEngine.Random.Range(2,5);
		Play(splashIndex);//Splash Sounds
	}

	public static void PlayHitSound( float magnitude ){
		// By the same rule this picks entry 8 or 9.
		int hitIndex = UnityEngine.Random.Range(8,10);//Hits Sounds
		Play(hitIndex);
	}

	void Update(){
		foreach(Sound s in sounds){

			AudioSource targetSource = player;
			if(s.audioSource != null)
				targetSource = s.audioSource;
	
			if(s.delayBetweenSounds > 0)
				s.timeSinceLastPlay += Time.deltaTime;

			if(s.changingVolume && soundOn){
				if(s.volumeDestination > targetSource.volume){
					// Fades move 0.3 volume units per second, so going from 1 to 0.01 takes about
					// 3.3 seconds. The volume is clamped to the target and the flag cleared on
					// arrival.
					targetSource.volume += 0.3f * Time.deltaTime;
					if(targetSource.volume >= s.volumeDestination){
						targetSource.volume = s.volumeDestination;
						s.changingVolume = false;
					}
				}	
				else if(s.volumeDestination < targetSource.volume){
					targetSource.volume -= 0.3f * Time.deltaTime;
					if(targetSource.volume <= s.volumeDestination){
						targetSource.volume = s.volumeDestination;
						s.changingVolume = false;
					}
				}
			}
			
		}
	}

	public static void SetVolumeNow( int soundIndex, float volume ){
		Sound s = mySounds[soundIndex];
		// Unlike Play, this ignores soundOn and writes straight to the entry's own AudioSource.
		s.audioSource.volume = volume;
	}

	public static void SetVolume( int soundIndex, float volume ){
		Sound s = mySounds[soundIndex];
		s.changingVolume = true;
		s.volumeDestination = volume;
	}

	public static void Play( int soundIndex ){
		if(!soundOn)return;
			
		Sound s = mySounds[soundIndex];

		// With a delay set, a play is dropped unless more than delayBetweenSounds seconds have
		// passed since the last accepted one. Update advances this timer only for entries with a
		// positive delay.
		if(s.delayBetweenSounds > 0){
			if(s.timeSinceLastPlay> s.delayBetweenSounds)
				s.timeSinceLastPlay = 0;
			else
				return;
		}
		
			
		float volume = UnityEngine.Random.Range(s.volumeRange.x, s.volumeRange.y);
		float pitch = UnityEngine.Random.Range(s.pitchRange.x, s.pitchRange.y);
		
		if(s.audioSource != null ){
			s.audioSource.priority = s.priority;
			s.audioSource.volume = volume;
			s.audioSource.pitch = pitch;
			s.audioSource.Play();
			s.audioSource.loop = true;
		}
		else{
			player.priority = s.priority;
			player.volume = volume;
			player.pitch = pitch;
			player.PlayOneShot(s.clip);
		}
	}
}
