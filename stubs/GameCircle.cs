// Stand-in for Amazon GameCircle (a sign-in and leaderboard service, not rebuilt): what it is sent
// is kept and logged, and the overlays print it.
using System.Collections.Generic;
using UnityEngine;

public static class AGSClient
{
    /// <summary>
    /// The three flags are ignored and nothing starts here, unlike the real client, which
    /// initializes GameCircle with the chosen features.
    /// </summary>
    public static void Init(bool leaderboards, bool achievements, bool whispersync)
    {
        Debug.Log("GameCircle: started");
    }
}

public static class AGSLeaderboardsClient
{
    public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

    public static void SubmitScore(string leaderboardId, long score, int userData)
    {
        scores[leaderboardId] = score;
        Debug.Log("GameCircle: score " + score + " to " + leaderboardId);
    }

    public static void ShowLeaderboardsOverlay()
    {
        Debug.Log("GameCircle: leaderboards overlay");
        foreach (KeyValuePair<string, long> s in scores) Debug.Log("  " + s.Key + ": " + s.Value);
    }
}

public static class AGSAchievementsClient
{
    public static readonly Dictionary<string, float> progress = new Dictionary<string, float>();

    public static void UpdateAchievementProgress(string achievementId, float percent, int userData)
    {
        progress[achievementId] = percent;
        Debug.Log("GameCircle: achievement " + achievementId + " at " + percent + "%");
    }

    public static void ShowAchievementsOverlay()
    {
        Debug.Log("GameCircle: achievements overlay");
        foreach (KeyValuePair<string, float> a in progress) Debug.Log("  " + a.Key + ": " + a.Value + "%");
    }
}
