/*
 * Drives the game through the GameTest helpers and checks the rules it keeps: settings restored at
 * launch, grade and bonus thresholds, what a passed or failed dive leads to, character unlocks, ad
 * pacing, configuration parsing, store links, sound toggles, the character close-up, and how the
 * diver turns, scores and crashes. Most tests call Launch, feed named commands to Run, then read
 * the returned screen text, labels, PlayerPrefs and statics such as Diver.I, Dm and Gui. Prefs and
 * CultureInfo.CurrentCulture are set before Launch so that startup picks them up.
 */
using System;
using System.Globalization;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void Launch_RestoresSavedSettings_InTheSystemLanguage()
    {
        // Each pref is set away from its usual state so the restore can be seen: sound off, expert
        // on, simple water off, tutorial off, ninja unlocked.
        PlayerPrefs.SetInt("Sound", 0);
        PlayerPrefs.SetInt("Expert", 1);
        PlayerPrefs.SetInt("SimpleWater", 0);
        PlayerPrefs.SetInt("Tutorial", 0);
        PlayerPrefs.SetInt("NinjaUnlocked", 1);
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        string screen = Launch();
        Assert.Equal("German", Localization.language);
        Assert.Contains("Review prompt: Bewerte das Spiel", screen);
        Assert.False(SoundPlayer.soundOn);
        Assert.False(Gui.soundMainMenu.value);
        // Sound off reaches the audio sources too, not only the flag and the checkbox.
        Assert.Equal(0, SoundPlayer.mySounds[0].audioSource.volume);
        Assert.True(Gui.checkboxExpertMode.value);
        Assert.Contains("GameCircle: achievement cliffDiving_Expert", screen);
        Assert.False(Gui.simpleWaterToggle.value);
        // SimpleWater at 0 leaves the advanced water object active.
        Assert.True(Gui.advancedWaterObject.activeSelf);
        Assert.False(Gui.toggleTutorial.value);
        // Only the ninja pref was set, so the ninja loses its lock and shows its texture in white
        // while the raptor stays locked.
        Assert.False(Gui.ninjaLock.activeSelf);
        Assert.Equal(Color.white, Gui.ninjaTexture.color);
        Assert.True(Gui.raptorLock.activeSelf);
        // Picking an unlocked character spawns a clone of its prefab as the diver.
        Run("GUI.ChangeToChooseCharacter", "GUI.DiverChosen Ninja");
        Assert.Equal("Ninja(Clone)", Diver.I.name);
    }

    [Fact]
    public void Launch_InAnUnknownLanguage_AsksTheAndroidLocale()
    {
        // Hindi matches none of the game's languages, so the fallback line names the culture's
        // three-letter code and English is used.
        CultureInfo.CurrentCulture = new CultureInfo("hi-IN");
        Assert.Contains("Language fallback: hin", Launch());
        Assert.Equal("English", Localization.language);
    }

    /// <summary>
    /// An accuracy error and an entry angle map to a grade, stepping from S to D as both grow; 0.5
    /// with 36 degrees fails. The percent is 100 minus the error in percent, truncated: 0.0625
    /// gives 93.75, shown as 93%, and 0.375 gives 62.5, shown as 62%. A fail shows 0%.
    /// </summary>
    [Theory]
    [InlineData(0f, 1f, "100%", "(S)", "(S)", "Overall: S", "Pass")]
    [InlineData(0.0625f, 5f, "93%", "(A)", "(A)", "Overall: A", "Pass")]
    [InlineData(0.125f, 10f, "87%", "(B)", "(B)", "Overall: B", "Pass")]
    [InlineData(0.25f, 20f, "75%", "(C)", "(C)", "Overall: C", "Pass")]
    [InlineData(0.375f, 35f, "62%", "(D)", "(D)", "Overall: D", "Pass")]
    [InlineData(0.5f, 36f, "0%", "(F)", "(F)", "Overall: F", "Fail")]
    public void Grades_FollowTheThresholds(float accuracy, float angle, string percent, string accuracyGrade, string entryGrade, string overall, string result)
    {
        Launch();
        Run("GUI.StartClicked");
        // Score is handed the error and angle directly, with no jump played.
        Score(accuracy, angle);
        Assert.Equal(percent, Label("diveAccuracyPercent"));
        Assert.Equal(accuracyGrade, Label("diveAccuracyGrade"));
        Assert.Equal(entryGrade, Label("diveEntryGrade"));
        Assert.Equal(overall, Label("diveGrade"));
        Assert.Equal(result, Label("diveResult"));
        // Only an S overall grade adds the super dive achievement to the screen.
        Assert.Equal(overall == "Overall: S", Host.Screen().Contains("cliffDiving_SuperDive"));
    }

    /// <summary>
    /// The dive score is 100; power below one adds a crazy bonus of 12 and a mixed jump adds 10.
    /// Both give 122, crazy alone 112, mixed alone 110, neither 100. Bonus lines fill from the top,
    /// and unused lines stay empty.
    /// </summary>
    [Theory]
    [InlineData(true, 0.5f, "Crazy bonus 12", "Mixed bonus 10", "= 122")]
    [InlineData(false, 0.5f, "Crazy bonus 12", "= 112", "")]
    [InlineData(true, 1f, "Mixed bonus 10", "= 110", "")]
    [InlineData(false, 1f, "= 100", "", "")]
    public void Score_AddsTheCrazyAndMixedBonuses(bool mixed, float power, string bonus1, string bonus2, string final)
    {
        Launch();
        Run("GUI.StartClicked");
        Score(0, 0, mixed, power);
        Assert.Equal("Dive score 100", Label("resultsScoreDiveScore"));
        Assert.Equal(bonus1, Label("resultsScoreBonus1"));
        Assert.Equal(bonus2, Label("resultsScoreBonus2"));
        Assert.Equal(final, Label("resultsScoreFinal"));
        string screen = Host.Screen();
        // Achievements follow the bonus rules: crazy for any power below one, mixed for a mixed
        // jump.
        Assert.Equal(power < 1, screen.Contains("cliffDiving_Crazy"));
        Assert.Equal(mixed, screen.Contains("cliffDiving_Mixed"));
    }

    [Fact]
    public void Results_AFailRetriesTheSameDive_AndKeepsTheHighScore()
    {
        // A stored high score of 500 must survive the failed dive untouched.
        PlayerPrefs.SetInt("HighScore", 500);
        StartAt(3);
        // Result(1, 90) is a full error with a 90 degree entry, which fails.
        Result(1, 90);
        // With attempts left, a fail keeps the same dive and raises the attempt to 1, shown
        // one-based as 2 / 3. The diver is reset to Ready at height 16.
        Assert.Equal(3, Dm.player.currentDive);
        Assert.Equal(1, Dm.player.attempt);
        Assert.Equal("2 / 3", Label("diveAttempt"));
        Assert.Equal(Diver.DiverState.Ready, Diver.I.state);
        Assert.Equal(16, Diver.I.transform.position.y, 3);
        Assert.Equal(500, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void Results_OutOfAttemptsOnTheFirstDive_MovesOn()
    {
        // With the second argument at 2, the fail uses up the attempts. On dive 0 that moves on to
        // dive 1 with the attempt reset to 0 instead of ending the game, and the diver stands at
        // height 12.
        StartAt(0, 2);
        Result(1, 90);
        Assert.Equal(1, Dm.player.currentDive);
        Assert.Equal(0, Dm.player.attempt);
        Assert.False(Shown("panelGameComplete"));
        Assert.Equal(12, Diver.I.transform.position.y, 3);
    }

    [Fact]
    public void Results_OutOfAttemptsLater_EndsTheGameWithNoDiverLeft()
    {
        // The same fail from dive 3 ends the game. The diver is destroyed, so Diver.I is false
        // under Unity's object check, and no Diver remains.
        StartAt(3, 2);
        Result(1, 90);
        Assert.True(Shown("panelGameComplete"));
        Assert.False(Diver.I);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Diver>());
    }

    [Fact]
    public void Results_PassingTheLastDive_EndsTheGame()
    {
        // Passing dive 25 ends the game without moving currentDive past 25.
        StartAt(25);
        Result(0, 0);
        Assert.True(Shown("panelGameComplete"));
        Assert.Equal(25, Dm.player.currentDive);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Diver>());
    }

    [Theory]
    [InlineData(4, 0, 0)]
    [InlineData(5, 1, 0)]
    [InlineData(10, 1, 1)]
    public void GameEnd_UnlocksNinjaAfterFiveDives_RaptorAfterTen(int dive, int ninja, int raptor)
    {
        // Ending at dive 4 unlocks nothing, at 5 only the ninja, and at 10 both. The
        // unlocked-characters label shows exactly when the ninja pref is 1.
        StartAt(dive, 2);
        Result(1, 90);
        Assert.Equal(ninja, PlayerPrefs.GetInt("NinjaUnlocked"));
        Assert.Equal(raptor, PlayerPrefs.GetInt("RaptorUnlocked"));
        Assert.Equal(ninja == 1, Shown("unlockedNewCharactersLabel"));
    }

    [Fact]
    public void DiveLabels_NameTheAirplaneDive_AndCountTheFirstThreeAttempts()
    {
        StartAt(24);
        Dm.GetPerformance(2);
        // Dive 24 is labelled by name instead of a number.
        Assert.Equal("Airplane Jump", Label("diveNumber"));
        string[] expected = { "1 / 3", "2 / 3", "3 / 3", "" };
        // Attempts 0 to 2 show one-based out of 3; attempt 3 leaves the label empty.
        for (int attempt = 0; attempt < 4; attempt++)
        {
            Dm.player.attempt = attempt;
            Dm.SetDiveAttemptString();
            Assert.Equal(expected[attempt], Label("diveAttempt"));
        }
    }

    [Fact]
    public void Interstitial_OnlyAfterAGameStarted_LoadedAndApart()
    {
        Launch();
        // No interstitial is shown before a game has started.
        Assert.DoesNotContain("interstitial shown", Run("Ads.ShowInterstitial"));
        Run("GUI.StartClicked", "wait 0.1");
        Assert.Contains("Ad: interstitial shown", Run("Ads.ShowInterstitial"));
        // A second request 0.1 seconds later is refused. After 30 more seconds one is shown again,
        // matching the interval of 30 that the configuration test expects by default.
        Assert.DoesNotContain("interstitial shown", Run("Ads.ShowInterstitial", "wait 0.1", "Ads.ShowInterstitial"));
        Run("wait 30");
        Assert.Contains("Ad: interstitial shown", Run("Ads.ShowInterstitial"));
    }

    [Fact]
    public void Banner_BuiltOnceWhileLoading_RetriedAfterAFailure()
    {
        Launch();
        // Hiding before any banner exists prints nothing about a banner.
        Assert.DoesNotContain("banner", Run("Ads.Hide"));
        // noFill makes the load fail. Clearing it lets the next Show build the banner again.
        AdRequest.noFill = true;
        Assert.Contains("banner failed to load", Run("Ads.Show"));
        AdRequest.noFill = false;
        // Two Show calls while the banner is still loading yield a single banner shown line.
        Ads.I.Show();
        Ads.I.Show();
        Assert.Single(Run("wait 0.02").Split('\n'), l => l.Contains("banner shown"));
        Assert.Contains("Ad: banner hidden", Run("Ads.Hide"));
        Assert.Contains("Ad: banner shown", Run("Ads.Show"));
    }

    [Fact]
    public void Configuration_SetsOnlyTheKeysSent_AndFOnlyWhenOne_InAnyCulture()
    {
        // German formats decimals with a comma, yet I-2.5 still reads as 2.5, so this parse does
        // not follow the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Serve("I-2.5,F-0");
        Assert.Equal(2.5f, Ads.I.chartboostRatio);
        // The interval was not sent, so it keeps 30. F-0 leaves shownFirstInterstitial false
        // because F only acts when its value is one.
        Assert.Equal(30, Ads.I.timeBetweenInterstitials);
        Assert.False(Ads.I.shownFirstInterstitial);
    }

    /// <summary>
    /// Each known platform and game pair has its link. Pairs missing from the table, game None and
    /// platform None all give an empty string.
    /// </summary>
    [Theory]
    [InlineData(UILinkToApp.Platform.Amazon, UILinkToApp.MyGame.CliffDiving, "amzn://apps/android?p=com.calnetia.cliffdiving.free")]
    [InlineData(UILinkToApp.Platform.iOS, UILinkToApp.MyGame.GalaxyBowling, "http://itunes.apple.com/app/id446662712")]
    [InlineData(UILinkToApp.Platform.Blackberry, UILinkToApp.MyGame.Football, "")]
    [InlineData(UILinkToApp.Platform.WindowsPhone, UILinkToApp.MyGame.Longbow, "http://www.windowsphone.com/s?appid=8b1bd230-43ff-4ea8-b96f-a0b8bf2b2718")]
    [InlineData(UILinkToApp.Platform.Samsung, UILinkToApp.MyGame.FlightTheory, "")]
    [InlineData(UILinkToApp.Platform.GooglePlay, UILinkToApp.MyGame.None, "")]
    [InlineData(UILinkToApp.Platform.None, UILinkToApp.MyGame.CliffDiving, "")]
    public void StoreLinks_FollowThePlatformAndGameTable(UILinkToApp.Platform platform, UILinkToApp.MyGame game, string url)
    {
        Launch();
        // The component goes on a fresh object and is set by its fields before GetURL is read.
        UILinkToApp link = new GameObject("Link").AddComponent<UILinkToApp>();
        link.platform = platform;
        link.myGame = game;
        Assert.Equal(url, link.GetURL());
    }

    [Fact]
    public void SoundToggles_MirrorEachOther_OnceEach()
    {
        Launch();
        // Toggling the main menu box turns sound off and mirrors the pause box. Only one Set Sound
        // line appears, so the mirrored toggle does not apply sound a second time.
        string screen = Run("toggle soundMainMenu");
        Assert.False(Gui.soundPause.value);
        Assert.False(SoundPlayer.soundOn);
        // GetInt with a default of 1 proves that 0 was stored, not just missing.
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
        Assert.Equal(0, SoundPlayer.mySounds[0].audioSource.volume);
        Assert.Single(screen.Split('\n'), l => l.Contains("Set Sound"));
        // Toggling the pause box turns sound back on and mirrors the main menu box, again with one
        // Set Sound line.
        screen = Run("GUI.ChangeToSettings", "toggle soundPause");
        Assert.True(Gui.soundMainMenu.value);
        Assert.True(SoundPlayer.soundOn);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Single(screen.Split('\n'), l => l.Contains("Set Sound"));
    }

    [Fact]
    public void CloseUp_ShownFromTheCharacterScreen_AndRemovedOnBackOrChoice()
    {
        Launch();
        // While one DiverClose exists, the camera orbit, the bird and the character panel are
        // hidden.
        Run("GUI.ChangeToChooseCharacter", "GUI.ShowDiverCloseUp DiverClose");
        Assert.Single(UnityEngine.Object.FindObjectsOfType<DiverClose>());
        Assert.False(Gui.cameraOrbit.isEnabled);
        Assert.False(Bird.I.gameObject.activeSelf);
        Assert.False(Shown("panelChooseCharacter"));
        Run("GUI.BackFromDiverCloseUp");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<DiverClose>());
        Assert.True(Gui.cameraOrbit.isEnabled);
        Assert.True(Bird.I.gameObject.activeSelf);
        Assert.True(Shown("panelChooseCharacter"));
        // Choosing a diver from the close-up also removes it and spawns the chosen diver.
        Run("GUI.ShowDiverCloseUp DiverClose", "GUI.DiverChosen Male");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<DiverClose>());
        Assert.Equal("Male(Clone)", Diver.I.name);
    }

    [Fact]
    public void Diver_ScoresTurnsAndEntryAngle_AgainstTheAskedDive()
    {
        Launch();
        Run("GUI.StartClicked", "wait 0.1");
        // Sets the asked dive: one rotation, feet first, direction -1, power 0.3.
        Messenger.Broadcast("DiveReady", new DiveMananger.Performance { targetRotations = 1, feetFirst = true, rotateDirection = -1, divePower = 0.3f });
        var scored = Listen<Diver.DiveScore>("DiveScored");
        int feetFirst = 0;
        Messenger.AddListener("FeetFirstStarting", () => feetFirst++);
        Run("JumpButton.OnPress true", "wait 0.3");
        // Shortly after the jump the diver faces upward.
        Assert.True(Diver.I.transform.forward.y > 0.1f);
        Run("TuckButton.OnPress true", "wait 0.4", "TuckButton.OnPress false");
        Run("wait 3");
        float turns = Diver.I.turns;
        // A 0.4 second tuck leaves the diver short of the single turn asked, between 0.7 and 0.95.
        Assert.InRange(turns, 0.7f, 0.95f);
        Assert.Equal(1, feetFirst);
        // Accuracy is the absolute turn error, and the entry angle is that error times 360: 0.8
        // turns gives 0.2 and 72 degrees.
        Assert.Equal(Math.Abs(turns - 1), scored[0].diveAccuracy, 3);
        Assert.Equal(Math.Abs(turns - 1) * 360, scored[0].entryAngle, 1);
        Assert.False(scored[0].mixedJump);
        // jumpPower scores 1 even though the asked dive carried divePower 0.3.
        Assert.Equal(1, scored[0].jumpPower);
    }

    [Fact]
    public void Diver_TurnsFastestTucked_ThenPiked_AndBothMakeAMixedJump()
    {
        Launch();
        var scored = Listen<Diver.DiveScore>("DiveScored");
        Run("GUI.StartClicked", "DiveManager.StartDive");
        float start = Diver.I.turns;
        Run("wait 0.2");
        // Each 0.2 second window's turns are the total since start minus the earlier windows:
        // open, then tucked, then piked.
        float open = Diver.I.turns - start;
        Run("DiveManager.TuckPressed true", "wait 0.2", "DiveManager.TuckPressed false");
        float tucked = Diver.I.turns - start - open;
        Run("DiveManager.PikePressed true", "wait 0.2", "DiveManager.PikePressed false");
        float piked = Diver.I.turns - start - open - tucked;
        Assert.True(tucked > piked && piked > open);
        Run("wait 3");
        Assert.True(scored[0].mixedJump);
        // Using both tuck and pike makes the jump mixed.
        Assert.Equal(90, scored[0].entryAngle);
    }

    [Fact]
    public void Diver_InExpertMode_PowerRisesWhileHeldUpToOne()
    {
        Launch();
        var scored = Listen<Diver.DiveScore>("DiveScored");
        int powerSet = 0;
        Messenger.AddListener("PowerSet", () => powerSet++);
        // Expert mode is switched on first. Holding jump for 0.5 seconds keeps the diver Ready
        // while power builds.
        Run("GUI.ChangeToSettings", "toggle checkboxExpertMode", "GUI.ResumeClicked", "GUI.StartClicked", "JumpButton.OnPress true", "wait 0.5");
        Assert.Equal(Diver.DiverState.Ready, Diver.I.state);
        Run("JumpButton.OnPress false");
        // Release sets the power once and starts the dive. Half a second of holding gives between
        // 0.45 and 0.6.
        Assert.Equal(1, powerSet);
        Assert.InRange(Diver.I.jumpPower, 0.45f, 0.6f);
        Assert.Equal(Diver.DiverState.Diving, Diver.I.state);
        Run("wait 3");
        Assert.Equal(Diver.I.jumpPower, scored[0].jumpPower);
        // A 2 second hold on the next dive caps the power at one.
        Run("DiveManager.ResultsClicked", "JumpButton.OnPress true", "wait 2", "JumpButton.OnPress false");
        Assert.Equal(1, Diver.I.jumpPower);
    }

    [Fact]
    public void Diver_WithTooLittlePower_HitsTheRocks_AndTheRagdollIsScored()
    {
        Launch();
        var scored = Listen<Diver.DiveScore>("DiveScored");
        var crashed = Listen<Transform>("DiveCrashed");
        // Pressing and releasing at once in expert mode gives too little power, and the diver hits
        // the rocks.
        Run("GUI.ChangeToSettings", "toggle checkboxExpertMode", "GUI.ResumeClicked", "GUI.StartClicked", "JumpButton.OnPress true", "JumpButton.OnPress false");
        string screen = Run("wait 3");
        RagdollDiver ragdoll = Diver.I.ragdoll;
        // One crash is broadcast with the ragdoll's transform. The ragdoll turns on, the diver's
        // first child is hidden and the camera follows the ragdoll.
        Assert.Equal(ragdoll.transform, Assert.Single(crashed));
        Assert.True(ragdoll.gameObject.activeSelf);
        Assert.False(Diver.I.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(ragdoll.transform, DiveCamera.I.target);
        // Either of two hit sounds may play.
        Assert.Matches("Sound: Hit [12]", screen);
        // A crash scores as a full error at 90 degrees, which fails and opens the results panel.
        Assert.Equal(1, Assert.Single(scored).diveAccuracy);
        Assert.Equal(90, scored[0].entryAngle);
        Assert.Equal(Diver.DiverState.DiveOver, Diver.I.state);
        Assert.Equal("Fail", Label("diveResult"));
        Assert.True(Shown("panelDiveResults"));
    }

    [Fact]
    public void Ragdoll_SettledAndThenInTheWater_IsScoredOnce()
    {
        Launch();
        var scored = Listen<Diver.DiveScore>("DiveScored");
        Run("GUI.ChangeToSettings", "toggle checkboxExpertMode", "GUI.ResumeClicked", "GUI.StartClicked", "JumpButton.OnPress true", "JumpButton.OnPress false", "wait 0.2");
        Rigidbody body = Diver.I.ragdoll.GetComponent<Rigidbody>();
        // Freezing the ragdoll in mid-air lets it settle, and the dive is scored during the wait.
        body.isKinematic = true;
        body.velocity = Vector3.zero;
        Run("wait 3.2");
        Assert.Single(scored);
        // Moving it below the water plays the splash, but the dive is not scored a second time.
        body.transform.position = new Vector3(0, -1, 0);
        Assert.Contains("Sound: Splash", Run("wait 0.1"));
        Assert.Single(scored);
    }
}
