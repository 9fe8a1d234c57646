// Stand-in for the Google Play Games plug-in (a sign-in and cloud-save service, not rebuilt): signs
// in as the account named by the environment variable PLAY_GAMES_ACCOUNT, keeps the best
// achievement progress and score per id, and holds the cloud-save slots in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		Dictionary<string, double> achievements = new Dictionary<string, double>();
		Dictionary<string, long> scores = new Dictionary<string, long>();
		Dictionary<int, byte[]> slots = new Dictionary<int, byte[]>();

		/// <summary>Makes the one platform Social.Active.</summary>
		public static void Activate()
		{
			if (!(Social.Active is PlayGamesPlatform))
				Social.Active = new PlayGamesPlatform();
		}

		public ILocalUser localUser => this;
		public bool authenticated => userName != null;
		public string userName { get; private set; }

		/// <summary>Answers false when PLAY_GAMES_ACCOUNT is unset.</summary>
		public void Authenticate(Action<bool> callback)
		{
			userName = Environment.GetEnvironmentVariable("PLAY_GAMES_ACCOUNT");
			callback(authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (authenticated)
				achievements[achievementID] = Math.Max(progress, achievements.GetValueOrDefault(achievementID));
			callback(authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated)
				scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
			callback(authenticated);
		}

		public void ShowAchievementsUI()
		{
			foreach (KeyValuePair<string, double> a in achievements)
				Console.WriteLine("achievement " + a.Key + ": " + a.Value + (a.Value >= 100 ? " unlocked" : ""));
		}

		public void ShowLeaderboardUI()
		{
			foreach (KeyValuePair<string, long> s in scores)
				Console.WriteLine("leaderboard " + s.Key + ": " + s.Value);
		}

		public void LoadState(int slot, OnStateLoadedListener listener)
		{
			if (authenticated && slots.TryGetValue(slot, out byte[] data))
				listener.OnStateLoaded(true, slot, data);
			else
				listener.OnStateLoaded(false, slot, null);
		}

		/// <summary>Onto a slot that holds data, stores what the listener's OnStateConflict
		/// returns.</summary>
		public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
		{
			if (slots.TryGetValue(slot, out byte[] stored))
				data = listener.OnStateConflict(slot, data, stored);
			slots[slot] = data;
			listener.OnStateSaved(true, slot);
		}
	}
}
