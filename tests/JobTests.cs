/*
 * Scenario tests that go through the host-built scene: launch, choosing a diver, diving, grading,
 * results, game end and continue, settings, ads, remote configuration, online features, links,
 * sound, cameras, scenery, the airplane dive, reminders and keys. Each test drives the game with
 * host commands and timed waits, then checks labels, visible objects, saved preferences, logged
 * screen lines or component state. Most tests use Score or Result to inject a grade directly
 * instead of simulating a whole dive.
 */
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>One test for each job the game offers, through the scene as the host joins it.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Launch should start the music at full volume, show the main menu, animate the bird and orbit
    /// the menu camera; the camera's x position must change within one second.
    /// </summary>
    [Fact]
    public void Launch_StartsMusicServicesCameraAndBird()
    {
        string screen = Launch();
        Assert.Contains("GameCircle: started", screen);
        Assert.Contains("Review prompt: Rate the game", screen);
        Assert.True(SoundPlayer.mySounds[0].audioSource.isPlaying);
        Assert.Equal(1, SoundPlayer.mySounds[0].audioSource.volume);
        Assert.Equal("English", Localization.language);
        Assert.True(Shown("panelMainMenu"));
        Assert.True(Bird.I.GetComponent<Animation>().isPlaying);
        float x = Gui.cameraOrbit.transform.position.x;
        Run("wait 1");
        Assert.NotEqual(x, Gui.cameraOrbit.transform.position.x);
    }

    /// <summary>
    /// Ninja and Raptor start locked, so choosing them spawns no diver. Female spawns on the first
    /// platform at height 10 and z 0.5, on attempt 1 of 3, with the tutorial shown.
    /// </summary>
    [Fact]
    public void StartGame_SpawnsOnFirstPlatform_RefusesLockedDivers()
    {
        Launch();
        Run("GUI.ChangeToChooseCharacter", "GUI.DiverChosen Ninja", "GUI.DiverChosen Raptor");
        Assert.Null(Diver.I);
        Run("GUI.DiverChosen Female");
        Assert.Equal("Female(Clone)", Diver.I.name);
        Assert.Equal(10, Diver.I.transform.position.y, 3);
        Assert.Equal(0.5f, Diver.I.transform.position.z, 3);
        Assert.Equal("Dive 1", Label("diveNumber"));
        Assert.Equal("10 meters", Label("diveHeight"));
        Assert.Equal("1 / 3", Label("diveAttempt"));
        Assert.True(Shown("panelDiveAttempt"));
        Assert.True(Shown("tutorialPanel"));
    }

    /// <summary>
    /// A jump, half a second of flight and a 0.14 s tuck must still be airborne with no score, and
    /// the one score must arrive within the next 3 seconds. The splash sound is any of variants 1
    /// to 3.
    /// </summary>
    [Fact]
    public void Dive_FromTheButtons_EntersTheWaterAndShowsTheResults()
    {
        Launch();
        var scored = Listen<Diver.DiveScore>("DiveScored");
        Run("GUI.StartClicked", "JumpButton.OnPress true", "wait 0.5", "TuckButton.OnPress true", "wait 0.14", "TuckButton.OnPress false");
        Assert.Equal(Diver.DiverState.Diving, Diver.I.state);
        Assert.Empty(scored);
        string screen = Run("wait 3");
        Assert.Single(scored);
        Assert.Matches("Sound: Splash [123]", screen);
        Assert.True(GameManager.I.waterParticles.isPlaying);
        Assert.True(Shown("panelDiveResults"));
        Assert.Equal("Pass", Label("diveResult"));
    }

    /// <summary>
    /// The accuracy argument is a miss fraction: 0.25 shows as 75% and grade C. A 6-degree entry
    /// grades B and the overall is B. The dive score of 82 has no bonus added, so the player's
    /// total is also 82.
    /// </summary>
    [Fact]
    public void GradeAndScore_FillTheResults()
    {
        Launch();
        Run("GUI.StartClicked");
        Score(0.25f, 6);
        Assert.Equal("75%", Label("diveAccuracyPercent"));
        Assert.Equal("(C)", Label("diveAccuracyGrade"));
        Assert.Equal("6 degrees", Label("diveEntryAngle"));
        Assert.Equal("(B)", Label("diveEntryGrade"));
        Assert.Equal("Overall: B", Label("diveGrade"));
        Assert.Equal("Pass", Label("diveResult"));
        Assert.Equal("Dive score 82", Label("resultsScoreDiveScore"));
        Assert.Equal("= 82", Label("resultsScoreBonus1"));
        Assert.Equal(82, Dm.player.score);
    }

    [Fact]
    public void NextTask_IsHalfTurnsUpToHalfTheDifficulty_WithItsDescription()
    {
        Launch();
        Run("GUI.StartClicked");
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        var seen = new System.Collections.Generic.HashSet<float>();
        for (int i = 0; i < 200; i++)
        {
            DiveMananger.Performance p = Dm.GetPerformance(6);
            float t = p.targetRotations;
            bool back = p.rotateDirection < 0;
            seen.Add(t * p.rotateDirection);
            string description = Label("diveDescription"), entry = Label("headOrFeetFirst");
            if (t == 0.5f) Assert.Equal(back ? "Back dive" : "Forward dive", description);
            else if (t == 1) Assert.Equal(back ? "Back flip" : "Front flip", description);
            else Assert.Equal(t + (back ? " back flips" : " front flips"), description);
            Assert.Equal(t % 1 == 0.5f ? "Head first" : "Feet first", entry);
            Assert.Equal(t % 1 == 0, p.feetFirst);
        }
        Assert.Equal(12, seen.Count);
        Assert.Equal(3, seen.Max());
        Assert.Equal("Dive 1", Label("diveNumber"));
        Assert.Equal("1 / 3", Label("diveAttempt"));
    }

    /// <summary>
    /// A perfect result (0, 0) scores 100 and saves it as the high score. The old diver is
    /// destroyed, so its implicit bool is false. The next diver stands 12 m up, 2 m above the first
    /// platform, and the camera starts moving to it.
    /// </summary>
    [Fact]
    public void ResultsAfterAPass_SaveTheHighScore_AndMoveToTheNextDive()
    {
        Launch();
        Run("GUI.StartClicked");
        Diver first = Diver.I;
        Result(0, 0);
        Assert.Equal(100, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal("High score: 100", Label("highScoreText"));
        Assert.False(first);
        Assert.Equal("Male(Clone)", Diver.I.name);
        Assert.Equal(Diver.DiverState.Ready, Diver.I.state);
        Assert.Equal(12, Diver.I.transform.position.y, 3);
        Assert.Equal("Dive 2", Label("diveNumber"));
        Assert.True(Dm.cameraTransition.moving);
        Assert.False(Shown("panelDiveResults"));
    }

    /// <summary>
    /// Starting on dive index 6 with two attempts used and then giving the worst grade ends the
    /// game. Only the Ninja unlocks, three leaderboard scores are submitted, an interstitial shows,
    /// the diver is removed and the menu scenery and music come back.
    /// </summary>
    [Fact]
    public void GameEnd_UnlocksSubmitsShowsThePanelAndTearsDown()
    {
        StartAt(6, 2);
        Run("wait 0.1");
        string screen = Result(1, 90);
        Assert.Equal(1, PlayerPrefs.GetInt("NinjaUnlocked"));
        Assert.Equal(0, PlayerPrefs.GetInt("RaptorUnlocked"));
        Assert.True(Shown("panelGameComplete"));
        Assert.True(Shown("unlockedNinjaFace"));
        Assert.False(Shown("unlockedRaptorFace"));
        Assert.False(Shown("ninjaLock"));
        Assert.Equal(3, AGSLeaderboardsClient.scores.Count);
        Assert.Contains("Ad: interstitial shown", screen);
        Assert.True(Shown("buttonContinue"));
        Assert.False(Diver.I);
        Assert.True(Gui.cameraOrbit.isEnabled);
        Assert.True(Bird.I.gameObject.activeSelf);
        Assert.Equal(1, SoundPlayer.mySounds[0].volumeDestination);
    }

    /// <summary>
    /// Watching the reward video continues on dive 6 at 22 m (10 m plus 2 m for each of the six
    /// dives before it). A second game end no longer offers Continue, so continuing works once per
    /// game. Restart goes back to dive 0 at 10 m.
    /// </summary>
    [Fact]
    public void ContinueOnce_Restart_AndQuit()
    {
        StartAt(6, 2);
        Run("wait 0.1");
        Result(1, 90);
        Run("Ads.ShowRewardVideo", "wait 0.1");
        Assert.Equal(6, Dm.player.currentDive);
        Assert.Equal(22, Diver.I.transform.position.y, 3);
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
        Dm.player.attempt = 2;
        Result(1, 90);
        Assert.False(Shown("buttonContinue"));
        Run("GUI.RestartClicked", "wait 0.1");
        Assert.Equal(0, Dm.player.currentDive);
        Assert.Equal(10, Diver.I.transform.position.y, 3);
        Run("GUI.QuitToMainClicked");
        Assert.True(Shown("panelMainMenu"));
        Assert.False(Diver.I);
    }

    [Fact]
    public void SettingsAndMenus_ToggleSaveAndSwitchPanels()
    {
        // Each toggle is checked through the saved preference. SimpleWater and Tutorial are read
        // with a default of 1, so a 0 proves the value was written. While paused, the jump button
        // leaves the diver Ready, and resuming hides the settings and tutorial panels.
        Launch();
        Run("GUI.ChangeToSettings");
        Assert.True(Shown("panelSettings"));
        Assert.False(Shown("panelMainMenu"));
        Run("toggle checkboxExpertMode");
        Assert.Equal("Expert mode: On", Label("advancedModeText"));
        Assert.Equal(1, PlayerPrefs.GetInt("Expert"));
        Run("toggle simpleWaterToggle");
        Assert.True(Shown("advancedWaterObject"));
        Assert.False(Shown("simpleWaterObject"));
        Assert.Equal(0, PlayerPrefs.GetInt("SimpleWater", 1));
        Run("toggle toggleTutorial");
        Assert.Equal(0, PlayerPrefs.GetInt("Tutorial", 1));
        Run("GUI.ChangeToMainMenu", "GUI.ChangeToChooseCharacter", "GUI.PremiumCharacterClicked");
        Assert.True(Shown("panelPurchase"));
        Run("GUI.MainMenuClickedFromPurchase");
        Assert.True(Shown("panelChooseCharacter"));
        Run("GUI.ChangeToMainMenu", "GUI.ChangeToMoreGames");
        Assert.True(Shown("panelMoreGames"));
        Run("GUI.ChangeToMainMenu", "GUI.StartClicked", "GUI.PauseClicked");
        Assert.True(Shown("buttonResume"));
        Assert.False(Shown("panelDiveAttempt"));
        Run("JumpButton.OnPress true");
        Assert.Equal(Diver.DiverState.Ready, Diver.I.state);
        Run("GUI.ResumeClicked");
        Assert.True(Shown("panelDiveAttempt"));
        Assert.False(Shown("panelSettings"));
        Assert.False(Shown("tutorialPanel"));
    }

    /// <summary>
    /// After a dive, the banner appears within the 2-second wait and hides on pause. With noFill
    /// set, caching the reward video logs a failed-load analytics event.
    /// </summary>
    [Fact]
    public void Ads_BannerAfterADive_HiddenOnPause_FailedLoadLogged()
    {
        Launch();
        Run("GUI.StartClicked");
        Score(0, 0);
        Assert.Contains("Ad: banner shown", Run("wait 2"));
        Assert.Contains("Ad: banner hidden", Run("GUI.PauseClicked"));
        AdRequest.noFill = true;
        Assert.Contains("Analytics: Activity / Reward Video / Failed / 1", Run("Ads.CacheRewardVideo"));
    }

    /// <summary>
    /// With no server answering, the defaults stay at ratio 1, 30 seconds and no first interstitial
    /// shown. The served answer sets these to 0.5, 60 and true, one comma-separated entry per
    /// setting.
    /// </summary>
    [Fact]
    public void RemoteConfiguration_AppliedFromTheServer_KeptWithoutOne()
    {
        Launch();
        Run("wait 0.1");
        Assert.Equal(1, Ads.I.chartboostRatio);
        Assert.Equal(30, Ads.I.timeBetweenInterstitials);
        Assert.False(Ads.I.shownFirstInterstitial);

        Serve("I-0.5,D-60,F-1");
        Assert.Equal(0.5f, Ads.I.chartboostRatio);
        Assert.Equal(60, Ads.I.timeBetweenInterstitials);
        Assert.True(Ads.I.shownFirstInterstitial);
    }

    /// <summary>
    /// An unlocked achievement is reported to analytics, and the two overlays list the submitted
    /// score and the achievement's progress as a percentage.
    /// </summary>
    [Fact]
    public void AchievementsAndLeaderboards_ReachGameCircleAndItsOverlays()
    {
        Launch();
        OnlineFeatures.UnlockAchievement("cliffDiving_Mixed", 5);
        OnlineFeatures.SubmitScore("cliffDiving_Leaderboard", 1, 250);
        string screen = Run("GUI.LeaderboardsClicked", "GUI.AchievementsClicked");
        Assert.Contains("Analytics: Activity / Achievement / cliffDiving_Mixed / 1", screen);
        Assert.Contains("Analytics: Activity / Stats / Leaderboards / 1", screen);
        Assert.Contains("  cliffDiving_Leaderboard: 250", screen);
        Assert.Contains("  cliffDiving_Mixed: 100%", screen);
    }

    /// <summary>
    /// Each link button opens its URL. The Longbow link also logs a followed-link event and unlocks
    /// the supporter achievement.
    /// </summary>
    [Fact]
    public void Links_OpenTheirUrls()
    {
        Launch();
        string screen = Run("GUI.HowToPlayClicked", "GUI.FacebookClicked", "GUI.TwitterClicked", "GUI.GalaxyBowlClicked",
            "GUI.ChangeToMoreGames", "LinkLongbow.OnClick");
        Assert.Contains("OpenURL: http://youtu.be/m0tl0wSwgrE", screen);
        Assert.Contains("OpenURL: http://www.facebook.com/velbelixgames", screen);
        Assert.Contains("OpenURL: http://www.twitter.com/velbelixgame", screen);
        Assert.Contains("OpenURL: market://search?q=pub:\"BelraRen\"", screen);
        Assert.Contains("OpenURL: market://details?id=com.driftwood.longbow.free", screen);
        Assert.Contains("Link Followed / Longbow", screen);
        Assert.Contains("achievement cliffDiving_Supporter at 100%", screen);
    }

    [Fact]
    public void Sound_MusicFades_SplashesAndThrottledHits_EngineMutedWhenOff()
    {
        // One second after starting, the music has faded to between 0.6 and 0.8 of full volume.
        Launch();
        AudioSource music = SoundPlayer.mySounds[0].audioSource;
        Run("GUI.StartClicked", "wait 1");
        Assert.InRange(music.volume, 0.6f, 0.8f);
        SoundPlayer.PlaySplashSound();
        SoundPlayer.PlayHitSound(1);
        SoundPlayer.PlayHitSound(1);
        string screen = Host.Screen();
        Assert.Matches("Sound: Splash [123]", screen);
        // Two hit sounds requested in the same frame print one line, so hits are throttled.
        Assert.Single(screen.Split('\n'), l => l.Contains("Sound: Hit"));
        Run("wait 0.4");
        // After 0.4 s another hit sound gets through.
        SoundPlayer.PlayHitSound(1);
        Assert.Contains("Sound: Hit", Host.Screen());

        // With sound toggled off, the engine source must be silent at the dive 25 setup after one
        // frame.
        Run("GUI.ChangeToSettings", "toggle soundPause");
        Dm.PositionPlatformAndDiver(25);
        Run("wait 0.02");
        Assert.Equal(0, GameObject.Find("EngineSource").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void Cameras_OrbitInTheMenu_FollowTheDive_GlideToTheNextView()
    {
        // Before the jump, the camera's x position stays fixed. During the dive the camera rises,
        // and it stops following once the dive is over, targeting the diver's first child. Moving
        // to dive 5 starts a camera glide that must end within 5 seconds and less than 1 unit from
        // its target.
        Launch();
        Transform camera = Gui.cameraOrbit.transform;
        Run("GUI.StartClicked", "wait 0.1");
        Vector3 still = camera.position;
        Run("wait 0.5");
        Assert.Equal(still.x, camera.position.x);
        Run("JumpButton.OnPress true", "wait 0.5");
        Assert.True(DiveCamera.I.diving);
        Assert.True(camera.position.y > still.y);
        Run("wait 4");
        Assert.False(DiveCamera.I.diving);
        Assert.Equal(Diver.I.transform.GetChild(0), DiveCamera.I.target);

        Dm.PositionPlatformAndDiver(5);
        Assert.True(Dm.cameraTransition.moving);
        Run("wait 5");
        Assert.False(Dm.cameraTransition.moving);
        Assert.True(Vector3.Distance(camera.position, Dm.cameraTransition.target.position) < 1);
    }

    /// <summary>
    /// After 7 seconds the bird is flapping or gliding, and it is hidden once a game starts. The
    /// water plane takes the Toon Water height within one frame.
    /// </summary>
    [Fact]
    public void Scenery_BirdWaterSplashAnimatorAndPowerFollowTheGame()
    {
        Launch();
        Run("wait 7");
        Animation bird = Bird.I.GetComponent<Animation>();
        Assert.True(bird.IsPlaying("Flap") || bird.IsPlaying("Glide"));
        Run("GUI.StartClicked", "wait 0.1");
        Assert.False(Bird.I.gameObject.activeSelf);
        GameObject.Find("Toon Water").transform.position = new Vector3(0, 0.5f, 0);
        Run("wait 0.02");
        Assert.Equal(0.5f, GameManager.I.waterPlane.position.y, 3);

        Animator animator = Diver.I.transform.GetChild(0).GetComponent<Animator>();
        Run("JumpButton.OnPress true", "TuckButton.OnPress true");
        // Pressing sets the Jump and Tuck animator floats to 1. Releasing the tuck sets Tuck to
        // -1.
        Assert.Equal(1, animator.GetFloat("Jump"));
        Assert.Equal(1, animator.GetFloat("Tuck"));
        Run("TuckButton.OnPress false");
        Assert.Equal(-1, animator.GetFloat("Tuck"));
        Transform power = GameObject.Find("DivePower").transform;
        Vector3 home = power.position;
        // The power indicator is moved away on purpose, so that returning to its home x after the
        // dive shows it was reset.
        power.position = new Vector3(5, 5, 5);
        var scored = Listen<Diver.DiveScore>("DiveScored");
        Run("wait 4");
        Assert.Equal(1, animator.GetFloat("HeadFirst"));
        Assert.Equal(1, animator.GetFloat("DiveOver"));
        Assert.Equal(home.x, power.position.x);
        // Splash emission follows the entry angle: an angle of 2 gives 2 × 10 + 100 = 120.
        Assert.Equal(scored[0].entryAngle * 10 + 100, GameManager.I.waterParticles.emissionRate, 1);
        // Destroying the power indicator must also remove its DiveCompleted listener from the
        // messenger.
        UnityEngine.Object.DestroyImmediate(power.gameObject);
        var listeners = (System.Collections.Generic.Dictionary<string, Delegate>)Field(typeof(Messenger), "listeners").GetValue(null);
        Assert.DoesNotContain(listeners["DiveCompleted"].GetInvocationList(), d => d.Target is DivePower);
    }

    [Fact]
    public void AirplaneDive_OnePlaneThatFliesFromTheJump()
    {
        // Dive index 24 is the airplane dive. Exactly one plane replaces the hidden platform. It
        // holds still while its first child, the propeller, spins, flies about one unit per second
        // after the jump, and is gone within 6 more seconds.
        StartAt(24);
        Run("wait 0.1");
        Result(0, 0);
        AirPlane[] planes = UnityEngine.Object.FindObjectsOfType<AirPlane>();
        Assert.Single(planes);
        Assert.False(Dm.platformRenderer.enabled);
        Transform plane = planes[0].transform;
        Quaternion prop = plane.GetChild(0).localRotation;
        float z = plane.position.z;
        Run("wait 1");
        Assert.Equal(z, plane.position.z);
        Assert.NotEqual(prop.z, plane.GetChild(0).localRotation.z);
        Run("JumpButton.OnPress true", "wait 1");
        Assert.InRange(plane.position.z - z, 0.9f, 1.1f);
        Run("wait 6");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<AirPlane>());
    }

    [Fact]
    public void Reminder_ScheduledWhenFocusIsLost_CancelledWhenItReturns()
    {
        Launch();
        // Losing focus schedules reminder 42 for 259200 s, which is 3 days (3 × 86400). Regaining
        // focus cancels it and leaves no scheduled notifications.
        Assert.Contains("Notification 42 scheduled in 259200 s: Cliff Diving: The cliffs are waiting", Run("focus false"));
        Assert.True(Prime31.EtceteraAndroid.scheduled.ContainsKey(42));
        Assert.Contains("Notification 42 cancelled", Run("focus true"));
        Assert.Empty(Prime31.EtceteraAndroid.scheduled);
    }

    [Fact]
    public void Keys_ScreenshotAtFiveTimes_PauseAndResume()
    {
        // The X key takes a screenshot at 5 times the size. Z sets timeScale to 0, which freezes
        // the menu orbit for a full second, and C sets it back to 1.
        Launch();
        Assert.Matches(@"CaptureScreenshot: c:\\cd\\screenshot[0-9.]+\.png at 5x", Run("key X"));
        Run("key Z");
        Assert.Equal(0, Time.timeScale);
        float x = Gui.cameraOrbit.transform.position.x;
        Run("wait 1");
        Assert.Equal(x, Gui.cameraOrbit.transform.position.x);
        Run("key C");
        Assert.Equal(1, Time.timeScale);
    }
}
