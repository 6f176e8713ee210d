/*
 * Opens a store page for the chosen game when its UI element is clicked. OnClick first unlocks the
 * supporter achievement, then opens whatever GetURL returns. GetURL switches on the platform
 * field, then on myGame, and returns a fixed address string for each pair it knows. Only the
 * GooglePlay branch logs an analytics event, and it logs before looking at the game.
 */
using UnityEngine;

public class UILinkToApp : MonoBehaviour {

	/// <summary>
	/// Both fields are serialized, so the pair picked in the inspector chooses one branch of
	/// GetURL.
	/// </summary>
	public Platform platform;
	public MyGame myGame;

	//NOTE: None of the URL's have been tested.
	public enum Platform{
		/// <summary>
		/// None has no case in GetURL, so it always ends at the final empty-string return.
		/// </summary>
		None,
		GooglePlay, 
		Amazon,
		WindowsPhone,
		WindowsStore,
		iOS,
		Web,
		Blackberry,
		Samsung
	}

	public enum MyGame{
		/// <summary>
		/// None has no inner case on any platform and yields an empty string.
		/// </summary>
		None,
		FlightTheory,
		Longbow,
		CliffDiving,
		GalaxyBowling,
		Football,
		Starley
	}

	public void OnClick(){
		// The achievement is unlocked on every click, before the URL is built, whether or not
		// GetURL finds an address.
		OnlineFeatures.UnlockAchievement("cliffDiving_Supporter",9);
		Application.OpenURL( GetURL() );
	}

	/**
	 * Returns app store URL based on platform and myGame.
	 */
	public string GetURL(){
		// Each inner switch returns directly. A game with no case in its branch breaks out to the
		// empty string at the end. For example, Amazon with Starley returns an address, while
		// Blackberry with Starley returns empty.
		switch( platform ){
			case Platform.GooglePlay:
				// This event is logged for every GooglePlay lookup, including games with no case
				// below.
				GUIInteraction.I.ga.LogEvent("Activity","Link Followed",myGame.ToString(), 1);
				switch( myGame ){
					case MyGame.FlightTheory:
						return "market://details?id=com.calnetia.flightsimulator.free";
					case MyGame.CliffDiving:
						return "market://details?id=com.calnetia.cliffdiving.free";
					case MyGame.GalaxyBowling:
						return "market://details?id=com.driftwood.galaxybowl.free";
					case MyGame.Longbow:
						return "market://details?id=com.driftwood.longbow.free";
					case MyGame.Football:
						return "market://details?id=com.calnetia.leaguestar.football.free";
					case MyGame.Starley:
						return "market://details?id=com.calnetia.starleysworld";
				}
				break;
			case Platform.Amazon:
				// This branch covers the same six games as GooglePlay, with addresses in its own
				// scheme.
				switch( myGame ){//GOOGLE PLAY & Amazon PLAY ARE THE SAME (FOR ANDROID)
					case MyGame.FlightTheory:
						return "amzn://apps/android?p=com.calnetia.flightsimulator.free";
					case MyGame.CliffDiving:
						return "amzn://apps/android?p=com.calnetia.cliffdiving.free";
					case MyGame.GalaxyBowling:
						return "amzn://apps/android?p=com.driftwood.galaxybowl.free";
					case MyGame.Football:
						return "amzn://apps/android?p=com.calnetia.leaguestar.football.free";
					case MyGame.Longbow:
						return "amzn://apps/android?p=com.driftwood.longbow.free";
					case MyGame.Starley:
						return "amzn://apps/android?p=com.calnetia.starleysworld";
				}
				break;
			// This branch, iOS, WindowsPhone and WindowsStore each cover four games; Football and
			// Starley get an empty string from them.
			case Platform.Blackberry:
				switch( myGame ){
					case MyGame.FlightTheory:
						return "http://appworld.blackberry.com/webstore/content/35976888";
					case MyGame.CliffDiving:
						return "http://appworld.blackberry.com/webstore/content/34037888/";
					case MyGame.GalaxyBowling:
						return "http://appworld.blackberry.com/webstore/content/33238892/";
					case MyGame.Longbow:
						return "http://appworld.blackberry.com/webstore/content/34486888/";
				}
				break;
			case Platform.iOS:
				switch( myGame ){
					case MyGame.FlightTheory:
						return "http://itunes.apple.com/app/id670718997";
					case MyGame.CliffDiving:
						return "http://itunes.apple.com/app/id561410769";
					case MyGame.GalaxyBowling:
						return "http://itunes.apple.com/app/id446662712";
					case MyGame.Longbow:
						return "http://itunes.apple.com/app/id515658790";
				}
				break;
			// This branch and Web return an empty string for every game, the same result as
			// falling through.
			case Platform.Samsung:
				switch( myGame ){
					case MyGame.FlightTheory:
						return string.Empty;
					case MyGame.CliffDiving:
						return string.Empty;
					case MyGame.GalaxyBowling:
						return string.Empty;
					case MyGame.Longbow:
						return string.Empty;
				}
				break;
			case Platform.Web:
				switch( myGame ){
					case MyGame.FlightTheory:
						return string.Empty;
					case MyGame.CliffDiving:
						return string.Empty;
					case MyGame.GalaxyBowling:
						return string.Empty;
					case MyGame.Longbow:
						return string.Empty;
				}
				break;
			case Platform.WindowsPhone:
				switch( myGame ){
					case MyGame.FlightTheory:
						return "http://www.windowsphone.com/s?appid=36653ba7-ae7a-4a28-8432-7a39dc58bbba";
					case MyGame.CliffDiving:
						return "http://www.windowsphone.com/s?appid=1c709889-39e4-47cb-b44d-34637da6f673";
					case MyGame.GalaxyBowling:
						return "http://www.windowsphone.com/s?appid=1a3b1243-94e7-4701-9148-bdcd13137fb4";
					case MyGame.Longbow:
						return "http://www.windowsphone.com/s?appid=8b1bd230-43ff-4ea8-b96f-a0b8bf2b2718";
				}
				break;
			case Platform.WindowsStore:
				switch( myGame ){
					case MyGame.FlightTheory:
						return "http://apps.microsoft.com/windows/app/flight-theory/7af5a96d-19d9-49c4-9ba7-2d3673646140";
					case MyGame.CliffDiving:
						return "http://apps.microsoft.com/windows/app/cliff-diving-3d/2e5ca998-2ae1-4684-a9f4-20bb03508e99";
					case MyGame.GalaxyBowling:
						return "http://apps.microsoft.com/windows/app/galaxy-bowling/34240b03-5e49-453d-a969-88019ea6ed6d";
					case MyGame.Longbow:
						return "http://apps.microsoft.com/windows/app/longbow/8e85d17d-b938-49d0-94ac-ca2c1ee15bf2";
				}
				break;
		}

		// Reached for None, for an unlisted platform value, or for a game without a case in its
		// branch. OnClick still passes this result to OpenURL.
		return string.Empty;
	}
}
