// Stand-in for the Prime31 plugins (Flurry analytics and Google Play game services), which can't
// be had here: no service is reached. Each call prints a line, and what the game tells them is
// kept for a test to read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		/// <summary>
		/// Every event logged, with its parameters (none for the plain form).
		/// </summary>
		public static readonly List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();

		public static void logEvent(string eventName)
		{
			logEvent(eventName, new Dictionary<string, string>(), false);
		}

		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
		{
			events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, parameters));
			Console.WriteLine("Flurry: " + eventName + string.Concat(parameters.Select(p => " " + p.Key + "=" + p.Value)));
		}
	}

	public static class PlayGameServices
	{
		public static bool signedIn;
		public static readonly List<string> achievements = new List<string>();
		public static readonly List<long> scores = new List<long>();
		/// <summary>
		/// What was shown: "achievements" or "leaderboards".
		/// </summary>
		public static readonly List<string> shown = new List<string>();

		public static bool isSignedIn() { return signedIn; }

		public static void authenticate()
		{
			signedIn = true;
			Console.WriteLine("Play Games: signed in");
		}

		public static void showAchievements()
		{
			shown.Add("achievements");
			Console.WriteLine("Play Games: achievements shown");
		}

		public static void showLeaderboards()
		{
			shown.Add("leaderboards");
			Console.WriteLine("Play Games: leaderboards shown");
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			achievements.Add(achievementId);
			Console.WriteLine("Play Games: achievement " + achievementId);
		}

		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			scores.Add(score);
			Console.WriteLine("Play Games: score " + score + " to " + leaderboardId);
		}
	}
}
