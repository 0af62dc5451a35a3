// Stand-in for Prime31's Play Games plugin: a local player's sign-in, unlocked achievements and best scores, no other players.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Prime31
{
	public enum GPGLeaderboardTimeScope { AllTime }

	public class GPGScore
	{
		public string displayName;
		public string formattedScore;
	}

	// The plugin's events; PlayGameServices raises them at once, during the call that causes them.
	public static class GPGManager
	{
		public static event Action<string> authenticationFailedEvent;
		public static event Action<string> authenticationSucceededEvent;
		public static event Action userSignedOutEvent;
		public static event Action<string, string> loadScoresFailedEvent;
		public static event Action<List<GPGScore>> loadScoresSucceededEvent;

		internal static void RaiseAuthenticationSucceeded(string userId) => authenticationSucceededEvent?.Invoke(userId);
		internal static void RaiseUserSignedOut() => userSignedOutEvent?.Invoke();
		internal static void RaiseLoadScoresFailed(string leaderboardId, string error) => loadScoresFailedEvent?.Invoke(leaderboardId, error);
		internal static void RaiseLoadScoresSucceeded(List<GPGScore> scores) => loadScoresSucceededEvent?.Invoke(scores);
	}

	public static class PlayGameServices
	{
		const string PlayerId = "local-player";
		const string PlayerName = "Player";

		// The service's side, kept in a file of the data folder (one device): signing out does not
		// clear achievements or scores; a new data folder is a new device with a new app.
		static string folder;
		static bool _signedIn;
		static readonly List<string> _unlockedAchievements = new List<string>();
		static readonly Dictionary<string, long> _bestScores = new Dictionary<string, long>();

		static bool signedIn { get { Device(); return _signedIn; } set { Device(); _signedIn = value; } }
		static List<string> unlockedAchievements { get { Device(); return _unlockedAchievements; } }
		static Dictionary<string, long> bestScores { get { Device(); return _bestScores; } }

		static void Device()
		{
			if (folder == UnityEngine.Application.persistentDataPath) return;
			folder = UnityEngine.Application.persistentDataPath;
			_signedIn = false;
			_unlockedAchievements.Clear();
			_bestScores.Clear();
			if (File.Exists(Kept))
				foreach (var line in File.ReadAllLines(Kept).Select(l => l.Split(' ')))
					if (line[0] == "achievement") _unlockedAchievements.Add(line[1]);
					else _bestScores[line[1]] = long.Parse(line[2], CultureInfo.InvariantCulture);
		}

		static string Kept => Path.Combine(folder, "PlayGameServices.txt");

		static void Keep() => File.WriteAllLines(Kept, _unlockedAchievements.Select(a => "achievement " + a)
			.Concat(_bestScores.Select(p => "score " + p.Key + " " + p.Value.ToString(CultureInfo.InvariantCulture))));

		internal static bool SignedIn => signedIn;

		public static bool isSignedIn()
		{
			ServiceLog.Print("PlayGameServices.isSignedIn");
			return signedIn;
		}

		public static void authenticate()
		{
			ServiceLog.Print("PlayGameServices.authenticate");
			signedIn = true;
			GPGManager.RaiseAuthenticationSucceeded(PlayerId);
		}

		public static void signOut()
		{
			ServiceLog.Print("PlayGameServices.signOut");
			signedIn = false;
			GPGManager.RaiseUserSignedOut();
		}

		// Needs a signed-in player, as the service does; otherwise nothing is recorded.
		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			ServiceLog.Print("PlayGameServices.unlockAchievement", achievementId, showsCompletionNotification);
			if (signedIn && !unlockedAchievements.Contains(achievementId))
			{
				unlockedAchievements.Add(achievementId);
				Keep();
			}
		}

		// Keeps the lowest score per leaderboard (the boards hold times in milliseconds, shown as
		// m:ss.fff); needs a signed-in player.
		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			ServiceLog.Print("PlayGameServices.submitScore", leaderboardId, score, scoreTag);
			if (!signedIn)
				return;
			long best;
			if (!bestScores.TryGetValue(leaderboardId, out best) || score < best)
			{
				bestScores[leaderboardId] = score;
				Keep();
			}
		}

		// Answers at once: the kept scores ranked (friends or everyone alike: only the local player has one).
		public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
		{
			ServiceLog.Print("PlayGameServices.loadScoresForLeaderboard", leaderboardId, timeScope, isSocial, personalWindow);
			if (!signedIn)
			{
				GPGManager.RaiseLoadScoresFailed(leaderboardId, "not signed in");
				return;
			}
			GPGManager.RaiseLoadScoresSucceeded(Ranked(leaderboardId).ToList());
		}

		public static void showAchievements()
		{
			ServiceLog.Print("PlayGameServices.showAchievements", unlockedAchievements.ToArray());
		}

		public static void showLeaderboard(string leaderboardId)
		{
			var entries = Ranked(leaderboardId).Select((s, i) => (i + 1) + "." + s.displayName + "=" + s.formattedScore);
			ServiceLog.Print("PlayGameServices.showLeaderboard", new object[] { leaderboardId }.Concat(entries).ToArray());
		}

		static IEnumerable<GPGScore> Ranked(string leaderboardId)
		{
			return bestScores.Where(p => p.Key == leaderboardId).OrderBy(p => p.Value)
				.Select(p => new GPGScore { displayName = PlayerName, formattedScore = TimeSpan.FromMilliseconds(p.Value).ToString(@"m\:ss\.fff", CultureInfo.InvariantCulture) });
		}
	}
}
