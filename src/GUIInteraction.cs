using UnityEngine;
using Prime31;

public class GUIInteraction : MonoBehaviour
{
	public enum GameStartState
	{
		None,
		Male,
		Female,
	}

	public enum InstantiatedDiver
	{
		None,
		Male,
		Female,
		Boy,
		Girl,
	}

	public CameraOrbit cameraOrbit;
	public CameraTransistion cameraTransition;
	public Transform startingCameraLocation;
	public DiveMananger diveManager;
	public Transform diverMale, diverFemale;

	public static InstantiatedDiver instantiatedDiver = InstantiatedDiver.None;
	public static GameStartState startState = GameStartState.None;
	private bool soundOn = true, advancedMode = false;

	public UILabel advancedModeText;

	private bool tutorialStartedFromStartButton;

	public static string UserID;

	public UIToggle soundMainMenu, soundPause;

	public static string AppID = "YOUR_APP_ID";
	public static string LeaderboardID = "YOUR_LEADERBOARD_ID";

	public bool simpleWater, simpleSky;

	public GameObject advancedWaterObject, simpleWaterObject;
	public UIToggle simpleWaterToggle;

	public UIToggle toggleTutorial;
	public GameObject panelPurchase;
	public GameObject buttonContinue;
	/// <summary>
	/// The diver instance now in the scene. Every spawn path sets it, and OnGameComplete or
	/// GameCompleteMinusInterstitial destroys it; after destruction Unity's null check treats it as
	/// null. QuitToMainClicked uses it being non-null to tell that a game is in progress.
	/// </summary>
	private Transform spawnedDiver;

	public GameObject tutorialPanel, tuturialOne, tuturialTwo, tuturialThree;

	public static GUIInteraction I;

	public GoogleAnalyticsV4 ga;

	public GameObject ninjaLock;
	public UITexture ninjaTexture;
	public GameObject raptorLock;
	public UITexture raptorTexture;

	/// <summary>
	/// Set by UnlockCharacter, then read and cleared by OnGameComplete, so the unlock notice
	/// appears only on the first game-complete screen after an unlock.
	/// </summary>
	public bool justUnlockedNinja, justUnlockedRaptor;

	public GameObject unlockedNewCharactersLabel, unlockedRaptorFace, unlockedNinjaFace;
	public UIGrid unlockedCharactersGrids;

	public UIToggle checkboxExpertMode;

	/// <summary>
	/// Prefab of the last picked diver, reused by SpawnNewDiver and by DiverChosen when called with
	/// no argument (Continue and Restart). It stays null until StartClicked, StartFemaleClicked or
	/// DiverChosen with a diver has run.
	/// </summary>
	private Transform chosenDiverPrefab;

	public GameObject panelMainMenu,
					panelChooseCharacter,
					panelMoreGames,
					panelOverlay,
					panelDiveAttempt,
					panelDiverResults,
					panelSettings,
					panelGameComplete,
					buttonResume;

	/// <summary>
	/// Close-up preview instance created by ShowDiverCloseUp; BackFromDiverCloseUp and DiverChosen
	/// destroy it if it still exists.
	/// </summary>
	private DiverClose diverClose;

	public GameObject buttonPurchaseAll,
						buttonPurchase,
						buttonRestorePurchases,
						buttonStartFromCloseUp;

	void Start()
	{
		// Assigned first because SetSound, SetAdvancedMode and SimpleWaterChanged below reach
		// other state through this singleton, and SimpleWaterChanged logs through I.ga.
		I = this;

		// A stored flag of 1 hides the lock overlay and shows the portrait in full colour.
		// DiverChosen later refuses a locked diver by checking whether this lock object is active.
		if (PlayerPrefs.GetInt("NinjaUnlocked", 0) == 1)
		{
			ninjaLock.SetActive(false);
			ninjaTexture.color = Color.white;
		}

		if (PlayerPrefs.GetInt("RaptorUnlocked", 0) == 1)
		{
			raptorLock.SetActive(false);
			raptorTexture.color = Color.white;
		}

		switch (Application.systemLanguage)
		{
			case SystemLanguage.German:
				Localization.language = "German";
				break;
			case SystemLanguage.French:
				Localization.language = "French";
				break;
			case SystemLanguage.Chinese:
				Localization.language = "ChineseSimplified";
				break;
			case SystemLanguage.Swedish:
				Localization.language = "Swedish";
				break;
			case SystemLanguage.Dutch:
				Localization.language = "Dutch";
				break;
			case SystemLanguage.Italian:
				Localization.language = "Italian";
				break;
			case SystemLanguage.Russian:
				Localization.language = "Russian";
				break;
			case SystemLanguage.Japanese:
				Localization.language = "Japanese";
				break;
			case SystemLanguage.Korean:
				Localization.language = "Korean";
				break;
			case SystemLanguage.Spanish:
				Localization.language = "Spanish";
				break;
			case SystemLanguage.Portuguese:
				Localization.language = "Portugese";
				break;
			case SystemLanguage.Turkish:
				Localization.language = "Turkish";
				break;
			case SystemLanguage.Indonesian:
				Localization.language = "Indonesian";
				break;
			// When Unity cannot name the language, the Android default locale's three-letter ISO
			// code is asked for instead. Only "hin" is mapped; any other code leaves
			// Localization.language as it was.
			case SystemLanguage.Unknown:
				string fallBack = string.Empty;
				using (AndroidJavaClass cls_Locale = new AndroidJavaClass ("java.util.Locale")) {
					using (AndroidJavaObject obj_Locale = cls_Locale.CallStatic<AndroidJavaObject> ("getDefault")) {
						fallBack = obj_Locale.Call<string> ("getISO3Language");
						Debug.Log("Language fallback: " + fallBack);
						switch(fallBack)
						{
							case "hin":
								Localization.language = "Hindi";
								break;
						}
					}
				}
				 
				break;
			default:
				Localization.language = "English";
				break;
		}

		string title = Localization.Get("ASK_FOR_REVIEW_TITLE");
		string content = Localization.Get("ASK_FOR_REVIEW");

		Prime31.EtceteraAndroid.askForReview(3, 20, 72, title, content, false);

		// Without a saved key, SoundPlayer.soundOn keeps whatever value it already has.
		if (PlayerPrefs.HasKey("Sound"))
		{
			SoundPlayer.soundOn = PlayerPrefs.GetInt("Sound") == 1;
		}

		if (PlayerPrefs.HasKey("Expert"))
		{
			advancedMode = PlayerPrefs.GetInt("Expert") == 1;
		}

		// The checkbox is set before SetAdvancedMode so the UI matches the value that is then
		// broadcast and saved.
		checkboxExpertMode.value = advancedMode;

		SetSound();
		SetAdvancedMode();

		// Simple water defaults to on (1) on first run, and so does the tutorial below.
		// SimpleWaterChanged then applies the toggle's value to the scene.
		simpleWaterToggle.value = PlayerPrefs.GetInt("SimpleWater", 1) == 1;

		SimpleWaterChanged();

		toggleTutorial.value = PlayerPrefs.GetInt("Tutorial", 1) == 1;

		// DiverMessengerSet triggers a re-broadcast of the expert setting, and GameCompleted
		// triggers end-of-game cleanup in OnGameComplete.
		Messenger.AddListener("DiverMessengerSet", OnDiverMessengerSet);

		Messenger.AddListener("GameCompleted", OnGameComplete);
	}

	public void HowToPlayClicked()
	{
		I.ga.LogEvent("Activity", "Link Followed", "How To Play", 1);
		Application.OpenURL("http://youtu.be/m0tl0wSwgrE");
	}

	public void SetNotification()
	{
		string notifyString = Localization.Get("UI_NOTIFICATION");

		// It uses the same notification id, 42, that OnApplicationFocus cancels, so regaining
		// focus removes the pending notice.
		EtceteraAndroid.scheduleNotification(259200L, "Cliff Diving", notifyString, notifyString, string.Empty, 42);
	}

	/// <summary>
	/// Losing focus schedules the return notification, and regaining focus cancels it, so at most
	/// one is pending at a time.
	/// </summary>
	void OnApplicationFocus(bool focusStatus)
	{
		if (!focusStatus)
		{
			SetNotification();
		}
		else
		{
			EtceteraAndroid.cancelNotification(42);
		}
	}
	
	public void PremiumCharacterClicked()
	{
		panelChooseCharacter.SetActive(false);
		panelPurchase.SetActive(true);
	}

	public void MainMenuClickedFromPurchase()
	{
		panelPurchase.SetActive(false);
		panelChooseCharacter.SetActive(true);
	}

	public void PurchaseAllClicked()
	{
	}

	public void PurchaseCharacterPack1()
	{
	}

	public void RestorePurchasesClicked()
	{
	}

	void MainMenuClicked()
	{
	}

	/// <summary>
	/// Exactly one of the two water objects is active at any time. The choice is written to
	/// PlayerPrefs at once, so Start restores it on the next launch.
	/// </summary>
	public void SimpleWaterChanged()
	{
		if (simpleWaterToggle.value)
		{
			simpleWaterObject.SetActive(true);
			advancedWaterObject.SetActive(false);
		}
		else
		{
			simpleWaterObject.SetActive(false);
			advancedWaterObject.SetActive(true);
		}

		I.ga.LogEvent("Activity", "Simple Water", "Simple Water Set", simpleWaterToggle.value ? 1 : 0);

		PlayerPrefs.SetInt("SimpleWater", simpleWaterToggle.value ? 1: 0);
		PlayerPrefs.Save();
	}

	void GalaxyBowlClicked()
	{
		OnlineFeatures.UnlockAchievement("cliffDiving_Supporter", 9);
		Application.OpenURL("market://search?q=pub:\"BelraRen\"");
	}

	public void FacebookClicked()
	{
		I.ga.LogEvent("Activity", "Link Followed", "Facebook", 1);

		Application.OpenURL("http://www.facebook.com/velbelixgames");
	}

	public void TwitterClicked()
	{
		Application.OpenURL("http://www.twitter.com/velbelixgame");
	}

	public void LeaderboardsClicked()
	{
		I.ga.LogEvent("Activity", "Stats", "Leaderboards", 1);

		AGSLeaderboardsClient.ShowLeaderboardsOverlay();
	}

	public void AchievementsClicked()
	{
		I.ga.LogEvent("Activity", "Stats", "Achievements", 1);

		AGSAchievementsClient.ShowAchievementsOverlay();
	}
	
	void ScoresClicked()
	{
	}

	void LaunchDashboard()
	{
	}

	/// <summary>
	/// Quick-start path that always uses the male prefab. It records that prefab in
	/// chosenDiverPrefab so SpawnNewDiver and Continue or Restart respawn the same diver.
	/// </summary>
	public void StartClicked()
	{
		chosenDiverPrefab = diverMale;
		spawnedDiver = (Transform)Instantiate(diverMale, Vector3.zero, Quaternion.identity);
		Messenger.Broadcast<Transform>("SpawnedDiver", spawnedDiver);
		instantiatedDiver = InstantiatedDiver.Boy;

		DiveMananger.I.panelDiveAttempt.SetActive(true);
		DiveMananger.I.hiddenJumpButton.SetActive(true);
		DiveMananger.I.panelDiveResults.SetActive(false);

		panelMainMenu.SetActive(false);

		startState = GameStartState.Male;

		cameraOrbit.isEnabled = false;

		
		Messenger.Broadcast("GameStarted");
	}

	/// <summary>
	/// Assumes chosenDiverPrefab was set by an earlier start or choice. Listeners receive the new
	/// instance through SpawnedDiver.
	/// </summary>
	public void SpawnNewDiver()
	{
		spawnedDiver = (Transform)Instantiate(chosenDiverPrefab, Vector3.zero, Quaternion.identity);
		Messenger.Broadcast<Transform>("SpawnedDiver", spawnedDiver);
	}

	public void CheckboxTutorialClicked()
	{
		PlayerPrefs.SetInt("Tutorial", toggleTutorial.value ? 1 : 0);
		PlayerPrefs.Save();
	}
	
	private void TutorialCompleted()
	{
	}

	/// <summary>
	/// Unknown names change no flag but still save and refresh both lock overlays from PlayerPrefs.
	/// </summary>
	public void UnlockCharacter(string name)
	{
		switch(name)
		{
			case "Raptor":
				PlayerPrefs.SetInt("RaptorUnlocked", 1);
				justUnlockedRaptor = true;
				break;
			case "Ninja":
				PlayerPrefs.SetInt("NinjaUnlocked", 1);
				justUnlockedNinja = true;
				break;
		}

		PlayerPrefs.Save();

		if (PlayerPrefs.GetInt("NinjaUnlocked", 0) == 1)
		{
			ninjaLock.SetActive(false);
			ninjaTexture.color = Color.white;
		}
		
		if (PlayerPrefs.GetInt("RaptorUnlocked", 0) == 1)
		{
			raptorLock.SetActive(false);
			raptorTexture.color = Color.white;
		}
	}

	/// <summary>
	/// With a diver argument, a locked Raptor or Ninja is ignored and nothing happens. With no
	/// argument (Continue or Restart), the previously chosen prefab is spawned again.
	/// </summary>
	public void DiverChosen(Transform myDiver = null)
	{
		if (myDiver != null)
		{
			if (myDiver.name == "Raptor" && raptorLock.activeInHierarchy)
			{
				return;
			}

			if (myDiver.name == "Ninja" && ninjaLock.activeInHierarchy)
			{
				return;
			}
		}

		if (myDiver != null)
		{
			chosenDiverPrefab = myDiver;
			spawnedDiver = (Transform)Instantiate(myDiver, Vector3.zero, Quaternion.identity);
		}
		else
		{
			spawnedDiver = (Transform)Instantiate(chosenDiverPrefab, Vector3.zero, Quaternion.identity);
		}

		// With no argument, this line and the spawn above depend on chosenDiverPrefab already
		// being set.
		ga.LogEvent("Activity", "Diver Chosen", chosenDiverPrefab.gameObject.name, 1);

		Messenger.Broadcast<Transform>("SpawnedDiver", spawnedDiver);
		instantiatedDiver = InstantiatedDiver.Girl;

		I.panelChooseCharacter.SetActive(false);
		DiveMananger.I.panelDiveAttempt.SetActive(true);
		DiveMananger.I.hiddenJumpButton.SetActive(true);
		DiveMananger.I.panelDiveResults.SetActive(false);

		startState = GameStartState.Female;
		
		cameraOrbit.isEnabled = false;

		// Choosing from the close-up view removes the preview model before play starts.
		if (diverClose != null)
		Destroy(diverClose.gameObject);
		panelPurchase.SetActive(false);
		
		Messenger.Broadcast("GameStarted");
	}

	public void StartFemaleClicked()
	{
		chosenDiverPrefab = diverFemale;
		spawnedDiver = (Transform)Instantiate(diverFemale, Vector3.zero, Quaternion.identity);
		Messenger.Broadcast<Transform>("SpawnedDiver", spawnedDiver);
		instantiatedDiver = InstantiatedDiver.Girl;

		DiveMananger.I.panelDiveAttempt.SetActive(true);
		DiveMananger.I.hiddenJumpButton.SetActive(true);
		DiveMananger.I.panelDiveResults.SetActive(false);

		startState = GameStartState.Female;

		cameraOrbit.isEnabled = false;

		
		Messenger.Broadcast("GameStarted");
	}

	public void QuitGame()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// GameCompleted is broadcast only while a diver exists, so quitting from a menu with no game
	/// running skips the end-of-game cleanup and only switches panels.
	/// </summary>
	public void QuitToMainClicked()
	{
		if (spawnedDiver != null)
		{
			I.ga.LogEvent("Activity", "GamePlay", "Quit", 1);
			Messenger.Broadcast("GameCompleted");
		}

		ChangeToMainMenu();
	}

	/// <summary>
	/// Runs on the GameCompleted message. It shows the faces of any characters unlocked during this
	/// game, then clears the flags.
	/// </summary>
	public void OnGameComplete()
	{
		if (justUnlockedNinja || justUnlockedRaptor)
		{
			unlockedNewCharactersLabel.SetActive(true);

			unlockedNinjaFace.SetActive(justUnlockedNinja);
			unlockedRaptorFace.SetActive(justUnlockedRaptor);

			unlockedCharactersGrids.repositionNow = true;
		}
		else
		{
			unlockedNewCharactersLabel.SetActive(false);
		}

		justUnlockedNinja = false;
		justUnlockedRaptor = false;

		Ads.I.Hide();
		Ads.I.ShowInterstitial();

		// Continue is offered only when DiveMananger allows it and a rewarded video is loaded.
		if (DiveMananger.I.canContinue && Ads.I.rewardBasedVideo != null && Ads.I.rewardBasedVideo.IsLoaded())
		{
			buttonContinue.SetActive(true);
		}
		else
		{
			buttonContinue.SetActive(false);
		}
		
		if (spawnedDiver != null)
		{
			// DestroyImmediate removes the diver within this frame, before DespawnedDiver
			// listeners run.
			DestroyImmediate(spawnedDiver.gameObject);
		}

		Messenger.Broadcast("DespawnedDiver");
	}

	/// <summary>
	/// Does the same cleanup as OnGameComplete without showing an interstitial, unlock notice or
	/// Continue button. Continue and Restart call it so the old diver is gone before DiverChosen
	/// spawns a new one.
	/// </summary>
	public void GameCompleteMinusInterstitial()
	{
		Ads.I.Hide();

		if (spawnedDiver != null)
		{
			DestroyImmediate(spawnedDiver.gameObject);
		}

		Messenger.Broadcast("DespawnedDiver");
	}

	public void ResumeClicked()
	{
		panelDiveAttempt.SetActive(true);
		panelSettings.SetActive(false);
		buttonResume.SetActive(false);
	}

	public void PauseClicked()
	{
		panelDiveAttempt.SetActive(false);
		buttonResume.SetActive(true);
		panelSettings.SetActive(true);

		Ads.I.Hide();
	}

	/// <summary>
	/// When sound is off, both toggles are cleared and 0 is stored. When it is on, the toggles and
	/// the stored value are left as they are.
	/// </summary>
	public void SetSound()
	{
		SoundPlayer.PlaySounds(SoundPlayer.soundOn);

		if (!SoundPlayer.soundOn)
		{
			soundMainMenu.value = false;
			soundPause.value = false;

			PlayerPrefs.SetInt("Sound", 0);
		}

		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// The inequality check makes this a no-op when the value already matches. If setting
	/// soundPause.value fires the pause toggle's handler, that second call therefore does nothing.
	/// SoundClickedPause mirrors this logic.
	/// </summary>
	public void SoundClickedMain()
	{
		if (SoundPlayer.soundOn != soundMainMenu.value)
		{
			SoundPlayer.soundOn = soundMainMenu.value;
			
			SoundPlayer.PlaySounds(SoundPlayer.soundOn);

			soundPause.value = soundMainMenu.value;
			
			I.ga.LogEvent("Activity", "Sound", "Set Sound", soundMainMenu.value ? 1 : 0);

			PlayerPrefs.SetInt("Sound", soundMainMenu.value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public void SoundClickedPause()
	{
		if (SoundPlayer.soundOn != soundPause.value)
		{
			SoundPlayer.soundOn = soundPause.value;

			SoundPlayer.PlaySounds(SoundPlayer.soundOn);
			
			soundMainMenu.value = soundPause.value;

			I.ga.LogEvent("Activity", "Sound", "Set Sound", soundMainMenu.value ? 1 : 0);

			PlayerPrefs.SetInt("Sound", soundMainMenu.value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public void AdvancedModeClicked()
	{
		advancedMode = checkboxExpertMode.value;

		I.ga.LogEvent("Activity", "Expert Mode", "Expert Mode Set", advancedMode ? 1 : 0);

		SetAdvancedMode();
	}

	/// <summary>
	/// Re-broadcasts the current expert setting for listeners that became available later, then
	/// places the platform and diver for the player's current dive.
	/// </summary>
	private void OnDiverMessengerSet()
	{
		Messenger.Broadcast("AdvancedModeSet", advancedMode);
		DiveMananger.I.PositionPlatformAndDiver(DiveMananger.I.player.currentDive);
	}
	

	private void SetAdvancedMode()
	{
		if (advancedMode)
		{
			// This runs every time expert mode is applied while on, including at Start.
			OnlineFeatures.UnlockAchievement("cliffDiving_Expert", 7);
			advancedModeText.text = Localization.Get("MENU_EXPERT") + ": " + Localization.Get("OPTION_ON");
			PlayerPrefs.SetInt("Expert", 1);
		}
		else
		{
			advancedModeText.text = Localization.Get("MENU_EXPERT") + ": " + Localization.Get("OPTION_OFF");
			PlayerPrefs.SetInt("Expert", 0);
		}

		Messenger.Broadcast("AdvancedModeSet", advancedMode);
		PlayerPrefs.Save();
	}

	public void ContinueClicked()
	{
		panelGameComplete.SetActive(false);
		GameCompleteMinusInterstitial();
		I.ga.LogEvent("Activity", "GamePlay", "Continued", 1);
		// The current dive is recorded before DiverChosen respawns, so it is already set when
		// SpawnedDiver and GameStarted are broadcast.
		DiveMananger.I.continueDiveIndex = DiveMananger.I.player.currentDive;
		DiverChosen();
	}

	public void RestartClicked()
	{
		panelGameComplete.SetActive(false);
		GameCompleteMinusInterstitial();
		I.ga.LogEvent("Activity", "GamePlay", "Restarted", 1);
		DiverChosen();
	}

	void Update()
	{
	}
	
	private void OnDestroy()
	{
		I = null;
	}

	public void ChangeToMoreGames()
	{
		panelMainMenu.SetActive(false);
		panelMoreGames.SetActive(true);
	}

	/// <summary>
	/// Entered from the main menu, so Resume stays hidden; ChangeToSettingsFromDiveAttempt shows it
	/// instead.
	/// </summary>
	public void ChangeToSettings()
	{
		buttonResume.SetActive(false);
		panelDiveAttempt.SetActive(false);
		panelMainMenu.SetActive(false);
		panelSettings.SetActive(true);
	}

	public void ChangeToSettingsFromDiveAttempt()
	{
		buttonResume.SetActive(true);
		panelDiveAttempt.SetActive(false);
		panelMainMenu.SetActive(false);
		panelSettings.SetActive(true);
	}

	public void ChangeToChooseCharacter()
	{
		panelMainMenu.SetActive(false);
		panelChooseCharacter.SetActive(true);
	}

	public void ChangeToMainMenu()
	{
		// Every return to the main menu requests an interstitial, including through
		// QuitToMainClicked after OnGameComplete has already requested one.
		Ads.I.ShowInterstitial();

		panelMoreGames.SetActive(false);
		panelChooseCharacter.SetActive(false);
		panelMainMenu.SetActive(true);
		panelSettings.SetActive(false);
		panelGameComplete.SetActive(false);
	}

	/// <summary>
	/// The orbit camera and the Bird singleton stay off until BackFromDiverCloseUp or DiverChosen
	/// takes the player out of the close-up.
	/// </summary>
	public void ShowDiverCloseUp(DiverClose diverPrefab)
	{
		diverClose = (DiverClose)Instantiate(diverPrefab);
		cameraOrbit.isEnabled = false;
		Bird.I.gameObject.SetActive(false);
		panelChooseCharacter.SetActive(false);
	}

	public void BackFromDiverCloseUp()
	{
		if (diverClose != null)
		Destroy(diverClose.gameObject);
		cameraOrbit.isEnabled = true;
		Bird.I.gameObject.SetActive(true);
		panelChooseCharacter.SetActive(true);
		panelPurchase.SetActive(false);
	}
	
	private void SetLanguageAttributes(TextAsset font, Material fontMaterial)
	{
	}

	/// <summary>
	/// Each Choose method only stores a language name under the Language key; Start does not read
	/// that key.
	/// </summary>
	private void ChooseChineseTraditional()
	{
		PlayerPrefs.SetString("Language", "ChineseTraditional");
	}

	private void ChooseChineseSimplified()
	{
		PlayerPrefs.SetString("Language", "ChineseSimplified");
	}

	private void ChooseFrench()
	{
		PlayerPrefs.SetString("Language", "French");
	}
	
	private void ChooseGerman()
	{
		PlayerPrefs.SetString("Language", "German");
	}
	
	private void ChooseEnglish()
	{
		PlayerPrefs.SetString("Language", "English");
	}
	
	private void ChooseSpanish()
	{
		PlayerPrefs.SetString("Language", "Spanish");
	}
	
	private void ChooseItalian()
	{
		PlayerPrefs.SetString("Language", "Italian");
	}
	
	private void ChooseJapanese()
	{
		PlayerPrefs.SetString("Language", "Japanese");
	}
	
	private void ChooseRussian()
	{
		PlayerPrefs.SetString("Language", "Russian");
	}
	
	private void ChooseKorean()
	{
		PlayerPrefs.SetString("Language", "Korean");
	}
	
	private void ChooseArabic()
	{
		PlayerPrefs.SetString("Language", "Arabic");
	}
}
