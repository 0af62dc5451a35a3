/*
 * Fetches a leaderboard's friends scores and everyone scores through PlayGameServices in two
 * chained requests. It combines them into a CombinedLeaderboard and caches it per ID for 300 s of
 * unscaled time. The pending ID, the callback and the first result are kept in fields, so only one
 * load is tracked at a time and a new call replaces them. Callbacks get an error flag first: true
 * on failure, false with data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class CombinedLeaderboard
{
    public List<GPGScore> FriendsLeaderboard { get; private set; }
    public List<GPGScore> EveryoneLeaderboard { get; private set; }

    private float _creationTime;

    public CombinedLeaderboard(List<GPGScore> friendsLeaderboard, List<GPGScore> everyoneLeaderboard)
    {
        FriendsLeaderboard = friendsLeaderboard;
        EveryoneLeaderboard = everyoneLeaderboard;
        // Unscaled time keeps the cache age independent of Time.timeScale.
        _creationTime = Time.unscaledTime;
    }

    public float TimeSinceCreated => Time.unscaledTime - _creationTime;
}

public class LeaderboardsManager : PersistentSingleton<LeaderboardsManager>
{
    private const float kMaxCacheTime = 300;

    public enum LeaderboardScope
    {
        Friends,
        Everyone
    }

    private Dictionary<string, CombinedLeaderboard> _leaderboards;
    private List<GPGScore> socialScores;
    private string currentLeaderboardLoading;
    Action<bool, string, CombinedLeaderboard> completionCallback;

    void Awake()
    {
        _leaderboards = new Dictionary<string, CombinedLeaderboard>();
    }

    public void Top3ScoresInLeaderboard(string leaderboardID, bool onlyFromCache, Action<bool, string, CombinedLeaderboard> completion)
    {
        CombinedLeaderboard result;
        _leaderboards.TryGetValue(leaderboardID, out result);

        // For example, an entry cached at unscaled time 100 is served until 400. Later calls
        // refetch it, and calls with onlyFromCache set get no callback at all.
        if (result != null && result.TimeSinceCreated <= kMaxCacheTime)
        {
            completion?.Invoke(false, leaderboardID, result);
        }
        else if (!onlyFromCache)
        {
            if (!PlayGameServices.isSignedIn())
            {
                completion?.Invoke(true, leaderboardID, null);
                return;
            }

            // The fail handler stays attached across both requests, while the success handler is
            // swapped after the first one.
            GPGManager.loadScoresFailedEvent += leaderboardFailHandler;
            GPGManager.loadScoresSucceededEvent += leaderboardSucceedSocial;
            completionCallback = completion;
            currentLeaderboardLoading = leaderboardID;
            PlayGameServices.loadScoresForLeaderboard(leaderboardID, GPGLeaderboardTimeScope.AllTime, true, false);
        }
    }

    public void leaderboardFailHandler(string leaderboardID, string error)
    {
        // Removing a handler that isn't attached has no effect, so all three are removed whichever
        // stage failed.
        GPGManager.loadScoresFailedEvent -= leaderboardFailHandler;
        GPGManager.loadScoresSucceededEvent -= leaderboardSucceedSocial;
        GPGManager.loadScoresSucceededEvent -= leaderboardSucceedPublic;
        completionCallback?.Invoke(true, currentLeaderboardLoading, null);
    }

    public void leaderboardSucceedSocial(List<GPGScore> scores)
    {
        socialScores = scores;
        GPGManager.loadScoresSucceededEvent -= leaderboardSucceedSocial;
        GPGManager.loadScoresSucceededEvent += leaderboardSucceedPublic;
        // The second request passes false where the first passed true, and its result becomes
        // EveryoneLeaderboard.
        PlayGameServices.loadScoresForLeaderboard(currentLeaderboardLoading, GPGLeaderboardTimeScope.AllTime, false, false);
    }

    public void leaderboardSucceedPublic(List<GPGScore> scores)
    {
        GPGManager.loadScoresSucceededEvent -= leaderboardSucceedPublic;
        GPGManager.loadScoresFailedEvent -= leaderboardFailHandler;

        // The first branch catches a missing friends list, or a missing second list while a
        // callback is stored. The second branch then only returns quietly when the list is missing
        // and no callback is stored.
        if (socialScores == null || (scores == null && completionCallback != null))
        {
            completionCallback?.Invoke(true, currentLeaderboardLoading, null);
            return;
        }
        else if (socialScores == null || (scores == null && completionCallback == null))
        {
            return;
        }

        var combinedLeaderboard = new CombinedLeaderboard(socialScores, scores);
        _leaderboards[currentLeaderboardLoading] = combinedLeaderboard;

        if (completionCallback != null)
        {
            completionCallback(false, currentLeaderboardLoading, combinedLeaderboard);
            // The friends list is cleared only after a successful callback.
            socialScores = null;
        }
    }

    public void ReportScore(string leaderboardID, int score)
    {
        PlayGameServices.submitScore(leaderboardID, score, string.Empty);
    }
}
