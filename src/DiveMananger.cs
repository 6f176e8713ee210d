using UnityEngine;
using System.Collections.Generic;

public class DiveMananger : MonoBehaviour
{

	// Parameters
	public List<Dive> dives;
	public Transform platform;
	public Transform cameraLocation;
	public Transform diver;
	public Diver myDiver;
	public Transform diveCamera;
	public Performance currentPerformance;
	public MeshRenderer platformRenderer;

	// Variables
	float lastOverallPercent;
	float lastEntryAngle;

	// GUI
	public UILabel diveDescription;
	public UILabel diveNumber;
	public UILabel diveHeight;
	public UILabel headOrFeetFirst;
	public UILabel diveResult;
	public UILabel diveEntryGrade;
	public UILabel diveAccuracyGrade;
	public UILabel diveAttempt;
	public UILabel diveAccuracyPercent;
	public UILabel diveEntryAngle;
	public UILabel diveGrade;
	public UILabel scoreText;
	public UILabel scoreTextDiveAttempt;
	public UILabel resultsScoreBase;
	public UILabel resultsScoreDiveScore;
	public UILabel resultsScoreBonus1;
	public UILabel resultsScoreBonus2;
	public UILabel resultsScoreFinal;
	public UILabel finalScoreText;
	public UILabel highScoreText;
	int highScore;
	float scoreBase;
	float scoreDive;
	float scoreMixed;
	float scoreDanger;
	float scoreFinal;
	float scoreDivePercentage;
	float scoreJumpPower;
	public CameraTransistion cameraTransition;

	/// <summary>
	/// Index into dives of the dive last placed. PositionPlatformAndDiver and ResetCamera set it,
	/// and inside ResultsClicked it still holds the previous dive until PositionPlatformAndDiver
	/// runs.
	/// </summary>
	int diveIndex;
	/// <summary>
	/// Empty scene object created in Start, moved to each dive's camera spot and given to
	/// cameraTransition as its target.
	/// </summary>
	private Transform transitionTarget;

	public Transform airplane;
	/// <summary>
	/// Airplane instance for dive 25, created at most once in PositionPlatformAndDiver and
	/// destroyed in OnDiveComplete.
	/// </summary>
	private Transform planeClone;

	// Achievements
	int consecutiveFirstAttempts;
	/// <summary>
	/// Current and best streaks of passes on a first attempt, and below, of S or A grades.
	/// OnGameStart zeroes them and GameEnd reports them.
	/// </summary>
	int consecutiveFirstAttemptsBest;
	int consecutiveASDives;
	int consecutiveASDivesBest;

	// Singleton
	public static DiveMananger I;

	// Classes
	public class Performance
	{
		public float targetRotations;
		public float neededRotationAccuracy;

		public int spinDirection;
		public float neededSpinAccuracy;
		public float targetSpins;

		public bool feetFirst;

		public int rotateDirection;


		public float divePower;
	}

	[System.Serializable]
	public class Dive
	{
		public string diveName = string.Empty;
		public Transform spawnLocation;
		public Transform diverLocation;
		public Vector3 platformOffset;
		public Vector3 diverOffset;
		public Vector3 cameraPositionOffset;
		public Vector3 cameraRotationOffset;
		public int difficulty;
		public float divePower;
		/// <summary>
		/// Tries allowed on this dive. SetDiveAttemptString only writes text for the first three.
		/// </summary>
		public int attempts = 3;
		/// <summary>
		/// Copied to the manager's scoreMultiplier when the dive is placed, and it scales both dive
		/// points and danger points.
		/// </summary>
		public int scoreMultiplier = 1;
	}

	// Player
	public MyPlayer player = new MyPlayer();

	// Panels
	public GameObject panelDiveAttempt;
	public GameObject panelDiveResults;
	public GameObject panelOverlay;
	public GameObject panelGameComplete;

	// Score
	int scoreMultiplier = 1;

	public int continueDiveIndex;
	public bool canContinue;
	public GameObject hiddenJumpButton;

	// Use this for initialization
	void Start()
	{

		I = this;

		Messenger.AddListener("DiveCompleted", OnDiveComplete);
		Messenger.AddListener<Diver.DiveScore>("DiveScored", OnDiveScored);
		Messenger.AddListener("GameStarted", OnGameStart);
		Messenger.AddListener("DiverMessengerSet", OnDiverMessengerSet);
		Messenger.AddListener<Transform>("SpawnedDiver", OnDiverSpawned);
		Messenger.AddListener("DespawnedDiver", OnDiverDespawned);

		transitionTarget = new GameObject().transform;

	}

	void Update()
	{

	}

	void OnDiverMessengerSet()
	{

		// Sends the stored target to a newly ready diver, so currentPerformance must already hold
		// the upcoming dive's target. ResultsClicked sets it before respawning the diver.
		Messenger.Broadcast<Performance>("DiveReady", currentPerformance);

	}

	void OnDiverSpawned(Transform character)
	{

		diver = character;
		// The Diver component may sit on a child of the spawned transform, so it is searched for
		// below it.
		myDiver = character.GetComponentInChildren<Diver>();

	}

	void OnDiverDespawned()
	{

		// PositionPlatformAndDiver dereferences diver, so a SpawnedDiver event must set it again
		// before the next placement.
		diver = null;
		myDiver = null;

	}

	public void StartDive()
	{

		Diver.I.StartDive();

	}
	public void ResetCamera()
	{
		// Stops any camera move in progress, then snaps the camera and the transition object to
		// the base view with the target aimed at the first dive's offset.
		cameraTransition.moving = false;
		diveIndex = 0;

		transitionTarget.position = cameraLocation.position + dives[0].cameraPositionOffset;
		diveCamera.position = cameraLocation.position;
		diveCamera.rotation = cameraLocation.rotation;
		cameraTransition.transform.position = diveCamera.position;
	}
	void OnGameStart()
	{

		ResetCamera();

		// A missing key is seeded with 0, so later reads find it.
		if (PlayerPrefs.HasKey("HighScore"))
		{
			highScore = PlayerPrefs.GetInt("HighScore");

			highScoreText.text = Localization.Get("UI_HIGH_SCORE") + ": " + highScore.ToString();
		}
		else
		{
			highScore = 0;
			PlayerPrefs.SetInt("HighScore", 0);
		}

		Ads.I.CacheInterstitial();

		// Must run before GetPerformance below, because it sets diveIndex, which GetPerformance
		// and SetDiveAttemptString read.
		PositionPlatformAndDiver(continueDiveIndex);

		player.Reset();
		player.currentDive = continueDiveIndex;

		// Difficulty is 1 plus the start index, so a game from dive 0 always gets 0.5 rotations,
		// since Random.Range(1, 2) is 1. Later dives use each Dive's difficulty in ResultsClicked.
		currentPerformance = GetPerformance(1 + continueDiveIndex);
		currentPerformance.divePower = dives[continueDiveIndex].divePower;

		scoreText.text = Localization.Get("UI_SCORE") + ": 0";
		scoreTextDiveAttempt.text = "0";

		consecutiveASDives = 0;
		consecutiveFirstAttempts = 0;
		consecutiveASDivesBest = 0;
		consecutiveFirstAttemptsBest = 0;

		panelOverlay.SetActive(false);
		panelDiveAttempt.SetActive(true);
		panelDiveResults.SetActive(false);

		hiddenJumpButton.SetActive(true);
		// Only a game begun at the first dive can be continued. The index is then cleared, so the
		// next start is dive 0 unless something sets it again.
		if (continueDiveIndex == 0)
		{
			canContinue = true;
		}
		else
		{
			canContinue = false;
		}
		continueDiveIndex = 0;
	}
	public void PositionPlatformAndDiver(int myDiveIndex)
	{

		diveIndex = myDiveIndex;

		// The tutorial opens only on the first dive and only while its toggle is on.
		if (diveIndex == 0 && GUIInteraction.I.toggleTutorial.value)
		{
			GUIInteraction.I.tutorialPanel.SetActive(true);
			GUIInteraction.I.tuturialOne.SetActive(true);
			GUIInteraction.I.tuturialTwo.SetActive(false);
			GUIInteraction.I.tuturialThree.SetActive(false);
			PlayerPrefs.SetInt("Tutorial", 0);
			PlayerPrefs.Save();
		}


		// Dive 25 uses the airplane instead of the visible platform.
		if (diveIndex == 25)
		{
			platformRenderer.enabled = false;
			// Placing the diver runs twice for each new diver; one airplane is enough.
			if (planeClone == null)
				planeClone = (Transform)Instantiate(airplane);
		}

		else
		{
			platformRenderer.enabled = true;
		}
		platform.position = dives[diveIndex].spawnLocation.position;
		platform.rotation = dives[diveIndex].spawnLocation.rotation;
		// The platform offset is added after copying the spawn position, so it shifts in world
		// space.
		platform.position += dives[diveIndex].platformOffset;

		scoreMultiplier = dives[diveIndex].scoreMultiplier;

		diver.position = dives[diveIndex].diverLocation.position + dives[diveIndex].diverOffset;
		diver.rotation = dives[diveIndex].diverLocation.rotation;
		// The push along the diver's forward axis by spawnOffset.x is applied only when a Diver
		// instance exists.
		if (Diver.I != null)
			diver.position += diver.forward * Diver.I.spawnOffset.x;

		// Set camera
		if (diveIndex == 0)
		{
			// The first dive snaps the camera to its base spot. Other dives move transitionTarget
			// to the base spot plus the dive's offset and let cameraTransition travel there.
			diveCamera.position = cameraLocation.position;
			diveCamera.rotation = cameraLocation.rotation;
		}
		else
		{
			transitionTarget.position = cameraLocation.position + dives[diveIndex].cameraPositionOffset;
			transitionTarget.rotation = cameraLocation.rotation;

			cameraTransition.target = transitionTarget;
			cameraTransition.moving = true;
		}

	}

	void OnDestroy()
	{
		I = null;
	}
	void OnDiveScored(Diver.DiveScore diveScorer)
	{
		// The diver is marked finished before grading begins.
		myDiver.state = Diver.DiverState.DiveOver;

		float scoreAccuracy = 100;
		float scoreEntry = 0;
		float accuracy = diveScorer.diveAccuracy;
		float entryAngle = diveScorer.entryAngle;

		lastEntryAngle = entryAngle;

		// Example: diveAccuracy 0.05 gives 0.95, grade A. Values below 0 are clamped to 0.
		float accuracyPercent = 1 - diveScorer.diveAccuracy;

		if (accuracyPercent < 0)
			accuracyPercent = 0;

		// Errors above 0.4 count as 0%, so a 0.45 error gives nothing rather than 55% toward the
		// overall average.
		if (accuracy > 0.4f)
			accuracyPercent = 0;

		string accuracyGrade = "F";

		if (accuracyPercent >= 0.98f)
			accuracyGrade = "S";
		else if (accuracyPercent >= 0.90f)
			accuracyGrade = "A";
		else if (accuracyPercent >= 0.80f)
			accuracyGrade = "B";
		else if (accuracyPercent >= 0.70f)
			accuracyGrade = "C";
		else if (accuracyPercent >= 0.60f)
			accuracyGrade = "D";

		diveAccuracyPercent.text = ((int)(accuracyPercent * 100)) + "%";
		diveAccuracyGrade.text = "(" + accuracyGrade + ")";

		string entryGrade = "F";

		if (entryAngle <= 1)
			entryGrade = "S";
		else if (entryAngle <= 5)
			entryGrade = "A";
		else if (entryAngle <= 10)
			entryGrade = "B";
		else if (entryAngle <= 20)
			entryGrade = "C";
		else if (entryAngle <= 35)
			entryGrade = "D";

		// Scaled against 60 degrees with no clamp: 12 degrees gives 0.8, and angles above 60 go
		// negative.
		float entryAnglePercent = 1 - (entryAngle / 60);

		// Example: 0.95 and 0.8 average to 0.875, which is grade B and a pass. 0.5 is both the D
		// threshold and the pass line, so any non-F grade is a pass.
		float overallPercent = (accuracyPercent + entryAnglePercent) / 2;

		string overallGrade = "F";

		if (overallPercent >= 0.98f)
		{

			overallGrade = "S";

			OnlineFeatures.UnlockAchievement("cliffDiving_SuperDive", 2);

			// attempt is zero-based, so 2 is the third try, the last one under the default three
			// attempts.
			if (player.attempt == 2 && diveIndex > 9)
			{
				OnlineFeatures.UnlockAchievement("cliffDiving_Last", 8);
			}

		}
		else if (overallPercent >= 0.90f)
			overallGrade = "A";
		else if (overallPercent >= 0.75f)
			overallGrade = "B";
		else if (overallPercent >= 0.60f)
			overallGrade = "C";
		else if (overallPercent >= 0.50f)
			overallGrade = "D";

		if (diveIndex == 25 && overallGrade != "F")
			OnlineFeatures.UnlockAchievement("cliffDiving_AirplaneJump", 10);

		// A grade below A breaks this streak, and the best streak keeps the highest value reached.
		if (overallGrade == "S" || overallGrade == "A")
		{

			consecutiveASDives++;

			if (consecutiveASDives >= consecutiveASDivesBest)
			{
				consecutiveASDivesBest = consecutiveASDives;
			}
		}
		else
		{
			consecutiveASDives = 0;
		}

		// Any F, or any pass on a retry, breaks the first-attempt streak.
		if (overallGrade != "F" && player.attempt == 0)
		{

			consecutiveFirstAttempts++;

			if (consecutiveFirstAttempts >= consecutiveFirstAttemptsBest)
			{
				consecutiveFirstAttemptsBest = consecutiveFirstAttempts;
			}
		}
		else
		{
			consecutiveFirstAttempts = 0;
		}

		diveGrade.text = Localization.Get("UI_OVERALL") + ": " + overallGrade;
		diveResult.text = overallPercent >= 0.5f ? Localization.Get("UI_PASS") : Localization.Get("UI_FAIL");
		diveEntryGrade.text = "(" + entryGrade + ")";
		diveEntryAngle.text = (int)entryAngle + " " + Localization.Get("UI_DEGREES");

		// Score
		if (overallPercent >= 0.5f)
		{

			scoreBase = player.score;
			// scoreAccuracy is fixed at 100, so the dive earns 100 × overall × multiplier. 0.875
			// at ×1 gives 87.5, which is added as 87.
			scoreDive = scoreAccuracy * overallPercent * scoreMultiplier;

			// scoreMixed is only written and read when mixedJump is true.
			if (diveScorer.mixedJump)
				scoreMixed = scoreDive * 0.1f;

			// The danger bonus grows as jumpPower falls below 1: 0.6 gives 25 × 0.4 = 10 at ×1.
			scoreDanger = 25 * (1 - diveScorer.jumpPower) * scoreMultiplier;

			resultsScoreBase.text = Localization.Get("UI_SCORE") + ": " + player.score.ToString();
			resultsScoreDiveScore.text = Localization.Get("UI_DIVE_SCORE") + " " + (int)scoreDive;

			// The total moves up one label for each missing bonus. With two bonuses it goes in
			// resultsScoreFinal, with one in resultsScoreBonus2, and with none in
			// resultsScoreBonus1. Each part is truncated to int before adding.
			if (diveScorer.jumpPower < 1)
			{
				resultsScoreBonus1.text = Localization.Get("UI_DIVE_CRAZY_BONUS") + " " + (int)scoreDanger;
				OnlineFeatures.UnlockAchievement("cliffDiving_Crazy", 6);

				if (diveScorer.mixedJump)
				{
					resultsScoreBonus2.text = Localization.Get("UI_DIVE_MIXED_BONUS") + " " + (int)scoreMixed;
					OnlineFeatures.UnlockAchievement("cliffDiving_Mixed", 5);
					player.score += (int)scoreDive + (int)scoreDanger + (int)scoreMixed;
					resultsScoreFinal.text = "= " + player.score.ToString();
				}
				else
				{
					player.score += (int)scoreDive + (int)scoreDanger;
					resultsScoreBonus2.text = "= " + player.score.ToString();
					resultsScoreFinal.text = string.Empty;
				}
			}
			else if (diveScorer.mixedJump)
			{
				resultsScoreBonus1.text = Localization.Get("UI_DIVE_MIXED_BONUS") + " " + (int)scoreMixed;
				OnlineFeatures.UnlockAchievement("cliffDiving_Mixed", 5);
				player.score += (int)scoreDive + (int)scoreMixed;
				resultsScoreBonus2.text = "= " + player.score.ToString();
				resultsScoreFinal.text = string.Empty;
			}
			else
			{
				player.score += (int)scoreDive;
				resultsScoreBonus1.text = "= " + player.score.ToString();
				resultsScoreBonus2.text = string.Empty;
				resultsScoreFinal.text = string.Empty;
			}

		}
		else
		{
			// A failed dive adds nothing and shows only the existing score.
			resultsScoreBase.text = Localization.Get("UI_SCORE") + ": " + player.score.ToString();
			resultsScoreDiveScore.text = string.Empty;
			resultsScoreBonus1.text = string.Empty;
			resultsScoreBonus2.text = string.Empty;
			resultsScoreFinal.text = string.Empty;
		}

		// ResultsClicked reads this to choose between advancing and retrying.
		lastOverallPercent = overallPercent;

	}

	public Performance GetPerformance(int difficulty)
	{
		Performance performance = new Performance();


		// Random.Range with ints excludes the upper bound, so randomInt runs from 1 to difficulty.
		// Difficulty 3 gives 0.5, 1 or 1.5 rotations.
		int randomInt = Random.Range(1, difficulty + 1);

		performance.targetRotations = 0.5f * randomInt;
		performance.neededRotationAccuracy = 0.85f;
		performance.spinDirection = 1;
		performance.targetSpins = 1.0f;
		performance.neededSpinAccuracy = 0.85f;

		// -1 is described below as a back dive or back flip, and 1 as forward.
		performance.rotateDirection = Random.value > 0.5f ? -1 : 1;

		// In ResultsClicked this runs before PositionPlatformAndDiver, so diveIndex still names
		// the previous dive. A value of 24 means dive 25 is next, and that dive's own name is
		// shown.
		if (diveIndex == 24)
		{
			diveNumber.text = dives[diveIndex + 1].diveName;
		}
		else
		{

			diveNumber.text = Localization.Get("UI_DIVE_TITLE") + " " + (player.currentDive + 1);
		}
		// The height comes from the spawn point of player.currentDive, truncated to whole meters.
		diveHeight.text = ((int)dives[player.currentDive].spawnLocation.position.y) + " " + Localization.Get("UI_METERS");

		// 0.5 times an integer is exact in float, so these equality checks match exactly.
		if (performance.targetRotations == 0.5f)
		{

			if (performance.rotateDirection < 0)
			{
				diveDescription.text = Localization.Get("UI_DIVE_BACK");
				headOrFeetFirst.text = Localization.Get("UI_HEAD_FIRST");
			}

			else
			{
				diveDescription.text = Localization.Get("UI_DIVE_FORWARD");
				headOrFeetFirst.text = Localization.Get("UI_HEAD_FIRST");
			}



		}
		else if (performance.targetRotations == 1)
		{

			if (performance.rotateDirection < 0)
			{
				diveDescription.text = Localization.Get("UI_DIVE_BACK_FLIP");
				headOrFeetFirst.text = Localization.Get("UI_FEET_FIRST");
			}

			else
			{
				diveDescription.text = Localization.Get("UI_DIVE_FRONT_FLIP");
				headOrFeetFirst.text = Localization.Get("UI_FEET_FIRST");
			}

			// feetFirst stays at its default of false for head-first targets.
			performance.feetFirst = true;

		}
		else if (performance.targetRotations > 1)
		{

			if (performance.rotateDirection < 0)
				diveDescription.text = performance.targetRotations + " " + Localization.Get("UI_DIVE_BACK_FLIPS");

			else
				diveDescription.text = performance.targetRotations + " " + Localization.Get("UI_DIVE_FRONT_FLIPS");


			// A whole number of rotations lands feet first, and a half rotation left over lands
			// head first. The float is checked by its invariant text ending in ".5", so 2.5 is head
			// first and 3 is feet first.
			string rs = performance.targetRotations.ToString(System.Globalization.CultureInfo.InvariantCulture);

			if (rs.EndsWith(".5"))
			{
				headOrFeetFirst.text = Localization.Get("UI_HEAD_FIRST");
			}

			else
			{
				headOrFeetFirst.text = Localization.Get("UI_FEET_FIRST");
				performance.feetFirst = true;
			}

		}
		// This may see the previous diveIndex. ResultsClicked calls it again after positioning.
		SetDiveAttemptString();

		return performance;

	}

	void GameEnd()
	{

		// currentDive is zero-based, so reaching index 5 unlocks Ninja and index 10 Raptor, each
		// only if PlayerPrefs does not already flag it.
		if (player.currentDive + 1 > 5)
		{
			if (PlayerPrefs.GetInt("NinjaUnlocked", 0) == 0)
			{
				GUIInteraction.I.UnlockCharacter("Ninja");
			}
			if (player.currentDive + 1 > 10)
			{
				if (PlayerPrefs.GetInt("RaptorUnlocked", 0) == 0)
				{
					GUIInteraction.I.UnlockCharacter("Raptor");
				}

			}
		}
		if (consecutiveFirstAttempts >= 25)
			OnlineFeatures.UnlockAchievement("cliffDiving_Complete", 3);

		// This leaderboard gets the best first-attempt streak times the final score, for example 4
		// × 300 = 1200.
		OnlineFeatures.SubmitScore("cliffDiving_Consecutive", 3, consecutiveFirstAttemptsBest * player.score);
		OnlineFeatures.SubmitScore("cliffDiving_consecutiveBest", 2, consecutiveASDivesBest);
		OnlineFeatures.SubmitScore("cliffDiving_Leaderboard", 1, player.score);

		// The logged value is the one-based number of the last dive placed.
		GUIInteraction.I.ga.LogEvent("Activity", "GamePlay", "Complete", (long)(diveIndex + 1));

		Messenger.Broadcast("GameCompleted");
		panelOverlay.SetActive(false);
		panelDiveResults.SetActive(false);
		panelGameComplete.SetActive(true);

	}

	#region NGUI Event Handlers and Delegate Methods

	/// <summary>
	/// These UI handlers pass straight to the current Diver and need one to exist.
	/// </summary>
	public void TuckPressed(bool isPressed)
	{
		Diver.I.TuckPressed(isPressed);
	}

	public void PikePressed(bool isPressed)
	{
		Diver.I.PikePressed(isPressed);
	}

	public void StartDivePressed(bool isPressed)
	{
		Diver.I.StartDivePressed(isPressed);
	}

	public void ResultsClicked()
	{
		scoreText.text = Localization.Get("UI_SCORE") + ": " + player.score.ToString();
		scoreTextDiveAttempt.text = Localization.Get("UI_SCORE") + ": " + player.score.ToString();
		finalScoreText.text = Localization.Get("UI_SCORE") + ": " + player.score.ToString();

		// The new high score is written to PlayerPrefs at once.
		if (player.score > highScore)
		{

			highScoreText.text = Localization.Get("UI_HIGH_SCORE") + ": " + player.score.ToString();

			highScore = player.score;

			PlayerPrefs.SetInt("HighScore", highScore);
			PlayerPrefs.Save();
		}

		if (lastOverallPercent >= 0.5f)
		{

			// A pass on dive 25 ends the game, and a pass on any earlier dive advances.
			if (player.currentDive < 25)
				player.AdvanceDive();
			else
			{
				GameEnd();
				return;
			}

			player.attempt = 0;

			// The next target is built before positioning, which GetPerformance's diveIndex check
			// relies on.
			currentPerformance = GetPerformance(dives[player.currentDive].difficulty);
			currentPerformance.divePower = dives[player.currentDive].divePower;
			Messenger.Broadcast<Performance>("DiveReady", currentPerformance);

			PositionPlatformAndDiver(player.currentDive);

			panelOverlay.SetActive(false);
			panelDiveAttempt.SetActive(true);
			panelDiveResults.SetActive(false);

			hiddenJumpButton.SetActive(true);
		}
		else
		{
			player.attempt++;

			// Running out of attempts ends the game, except on dive 0, where the player moves on
			// anyway.
			if (player.attempt >= dives[diveIndex].attempts && diveIndex > 0)
			{

				GameEnd();
				return;
			}
			else if (diveIndex == 0 && player.attempt >= dives[diveIndex].attempts)
			{

				player.AdvanceDive();
				player.attempt = 0;

				currentPerformance = GetPerformance(dives[player.currentDive].difficulty);
				currentPerformance.divePower = dives[player.currentDive].divePower;
				Messenger.Broadcast<Performance>("DiveReady", currentPerformance);

				PositionPlatformAndDiver(player.currentDive);

				panelOverlay.SetActive(false);
				panelDiveResults.SetActive(false);
				panelDiveAttempt.SetActive(true);
				hiddenJumpButton.SetActive(true);

			}
			else
			{
				// A retry keeps the same currentPerformance and places the same dive again.
				panelOverlay.SetActive(false);
				panelDiveResults.SetActive(false);
				panelDiveAttempt.SetActive(true);
				hiddenJumpButton.SetActive(true);

				Messenger.Broadcast<Performance>("DiveReady", currentPerformance);

				PositionPlatformAndDiver(player.currentDive);
			}

		}
		// Runs again now that diveIndex matches the dive just placed.
		SetDiveAttemptString();
		// Every path that does not end the game replaces the diver with a fresh spawn.
		if (Diver.I != null)
		{
			Destroy(Diver.I.gameObject);
		}
		GUIInteraction.I.SpawnNewDiver();

	}
	public void SetDiveAttemptString()
	{

		string text = string.Empty;
		string attempts = string.Empty + dives[diveIndex].attempts;

		// Only attempts 0 to 2 produce text, so a fourth or later attempt leaves the label empty.
		if (player.attempt == 0)
			text = "1 / " + attempts;

		if (player.attempt == 1)
			text = "2 / " + attempts;

		if (player.attempt == 2)
			text = "3 / " + attempts;

		diveAttempt.text = text;

	}

	void OnDiveComplete()
	{

		panelOverlay.SetActive(false);
		panelDiveResults.SetActive(true);

		Ads.I.Show();

		// After DestroyImmediate, planeClone compares equal to null at once, so the next dive-25
		// placement creates a new airplane.
		if (planeClone != null)
		{
			DestroyImmediate(planeClone.gameObject);
		}
	}
	#endregion

}
