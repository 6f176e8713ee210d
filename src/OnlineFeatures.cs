/*
 * Sets up the online game services client, fills a static map from group keys to achievement
 * records, and fetches ad settings from a configuration server. Start initialises the client,
 * fills the map, sets the domain and starts GetConfiguration. That coroutine posts a game id and
 * applies the returned settings to the Ads singleton. SubmitScore and UnlockAchievement are static
 * calls into the leaderboard and achievement clients. Unlocking also logs an analytics event
 * first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;

public class OnlineFeatures : MonoBehaviour {

	private string domain = System.String.Empty;
	
	/**
	 * Initialize the game circle client .
	 */

	void Start()
	{
		
		AGSClient.Init( true, true, false );

		Achievement ach = new Achievement();
		ach.name = "cliffDiving_Supporter";
		ach.id = "Supporter";
		// The achievements map is static and shared, so each key is set, not added: a second
		// start replaces the entries.
		achievements["grp.supporter"] = ach;

		Achievement ach2 = new Achievement();
		ach2.name = "cliffDiving_Expert";
		ach2.id = "Expert";
		achievements["grp.expert"] = ach2;

		Achievement ach3 = new Achievement();
		ach3.name = "cliffDiving_PerfectEntry";
		ach3.id = System.String.Empty;
		achievements["grp.perfectentry"] = ach3;

		Achievement ach4 = new Achievement();
		ach4.name = "cliffDiving_SuperDive";
		ach4.id = System.String.Empty;
		achievements["grp.superdive"] = ach4;

		Achievement ach5 = new Achievement();
		ach5.name = "cliffDiving_AirplaneJump";
		ach5.id = System.String.Empty;
		achievements["grp.airplanejump"] = ach5;

		Achievement ach6 = new Achievement();
		ach6.name = "cliffDiving_HitRocks";
		ach6.id = System.String.Empty;
		achievements["grp.hitrocks"] = ach6;

		Achievement ach7 = new Achievement();
		ach7.name = "cliffDiving_Mixed";
		ach7.id = System.String.Empty;
		achievements["grp.mixed"] = ach7;

		Achievement ach8 = new Achievement();
		ach8.name = "cliffDiving_Crazy";
		ach8.id = System.String.Empty;
		achievements["grp.crazy"] = ach8;

		Achievement ach9 = new Achievement();
		ach9.name = "cliffDiving_Last";
		ach9.id = System.String.Empty;
		achievements["last"] = ach9;

		Achievement ach10 = new Achievement();
		ach10.name = "cliffDiving_Complete";
		ach10.id = System.String.Empty;
		achievements["grp.conquered"] = ach10;

		// The domain must be set before the coroutine starts, because GetConfiguration builds its
		// request URL on its first step, before the first yield.
		domain = "https://www.divegame-config.example/";
		StartCoroutine(GetConfiguration());

	}

	public IEnumerator GetConfiguration(){
		WWWForm form = new WWWForm();
		form.AddField("gameid",2); //Second Generation
		WWW www = new WWW(domain + "getconfiguration.php",form);
		
		yield return www;
		
		// On a network or HTTP error the coroutine ends quietly, and the Ads fields keep their
		// current values.
		if(!System.String.IsNullOrEmpty(www.error)) yield break;
		try{
			// The reply is a JSON object whose data value is a comma-separated list of
			// key-dash-value pairs. For example, data "I-0.5,D-60,F-1" sets the ratio to 0.5 and
			// the gap between interstitials to 60. It also marks the first interstitial as shown.
			Dictionary<string,string> ids = JsonConvert.DeserializeObject<Dictionary<string,string>>(www.text);
			string[] configurations = ids["data"].Split(',');
			foreach(string c in configurations){
				string[] myConfiguration = c.Split('-');
				// Keys other than I, D and F match none of the checks and are skipped.
				if(myConfiguration[0] == "I"){
					// The server sends dot decimals, whatever the device's culture.
					Ads.I.chartboostRatio = float.Parse( myConfiguration[1], System.Globalization.CultureInfo.InvariantCulture);
				}
				if(myConfiguration[0] == "D"){
					Ads.I.timeBetweenInterstitials = float.Parse( myConfiguration[1], System.Globalization.CultureInfo.InvariantCulture);
				}
				// F can only set the flag to true; any value other than 1 leaves it as it was.
				if(myConfiguration[0] == "F" && float.Parse(myConfiguration[1], System.Globalization.CultureInfo.InvariantCulture) == 1){
					Ads.I.shownFirstInterstitial = true;
				}
			}
		}
		catch(JsonReaderException jex){
			Debug.Log (jex.Message);
		}
		
	}

	void Update () {
	
	}

	static Dictionary<string,Achievement> achievements = new Dictionary<string, Achievement>();

	public class Achievement{
		public string name = System.String.Empty;
		public string id = System.String.Empty;
	}

	public static void SubmitScore(string name, int id, int myScore){

		AGSLeaderboardsClient.SubmitScore( name, myScore, 0 );

	}
	
	public static void UnlockAchievement(string name, int id){

		// The analytics event is logged before the progress update is sent.
		GUIInteraction.I.ga.LogEvent("Activity","Achievement",name, 1);
		AGSAchievementsClient.UpdateAchievementProgress( name, 100.0f, 0 );
	}

}
