// Stand-in for the Google Play Games plug-in: sign-in and achievements, with no Google service behind them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		sealed class Achievement : IAchievement
		{
			readonly string achievementId;

			public Achievement(string id) { achievementId = id; }

			public string id { get { return achievementId; } }
		}

		public static bool DebugLogEnabled;

		// Whether a Google account is there to sign in with; only a test sets it.
		public static bool accountAvailable;

		static PlayGamesPlatform sInstance = new PlayGamesPlatform();

		readonly List<string> unlockedIds = new List<string>();
		readonly Dictionary<string, int> stepsById = new Dictionary<string, int>();
		bool signedIn;

		PlayGamesPlatform() { }

		public static PlayGamesPlatform Instance { get { return sInstance; } }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = sInstance;
			return sInstance;
		}

		public ILocalUser localUser { get { return this; } }

		public bool authenticated { get { return signedIn; } }

		// The ids reported as unlocked while signed in, in the order first reported.
		public ReadOnlyCollection<string> unlocked { get { return unlockedIds.AsReadOnly(); } }

		// A user already signed in stays signed in.
		public void Authenticate(Action<bool> callback)
		{
			if (!signedIn) signedIn = accountAvailable;
			if (callback != null) callback(signedIn);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (signedIn && !unlockedIds.Contains(achievementID)) unlockedIds.Add(achievementID);
			if (callback != null) callback(signedIn);
		}

		// Steps of an incremental achievement add up while signed in.
		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			if (signedIn) stepsById[achievementID] = stepsOf(achievementID) + steps;
			if (callback != null) callback(signedIn);
		}

		public int stepsOf(string achievementID)
		{
			int steps;
			return stepsById.TryGetValue(achievementID, out steps) ? steps : 0;
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			IAchievement[] achievements = unlockedIds.ConvertAll<IAchievement>(id => new Achievement(id)).ToArray();
			if (callback != null) callback(achievements);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("PlayGamesPlatform.ShowAchievementsUI " + (signedIn ? "signed in" : "signed out"));
		}

		internal static void reset()
		{
			sInstance = new PlayGamesPlatform();
			accountAvailable = false;
			DebugLogEnabled = false;
		}
	}
}
