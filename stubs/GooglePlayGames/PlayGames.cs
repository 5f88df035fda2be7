// Stand-in for Google Play Games (GooglePlayGames: PlayGamesPlatform, PlayGamesClientConfiguration, the
// saved-games client and the real-time multiplayer client), a sign-in service and game server: written
// from the game's calls. Its callbacks come back on the next frame, as the service's do. Sign-in
// succeeds as a local player; achievements and scores are recorded in
// memory and logged; saved games are kept as files under the persistent data path; real-time
// multiplayer goes through RealTimeRelay (see that file).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform _instance;
		private readonly PlayGamesLocalUser _localUser = new PlayGamesLocalUser();
		private readonly FileSavedGameClient _savedGame = new FileSavedGameClient();
		private readonly RealTimeRelay _realTime = new RealTimeRelay();

		// What the sign-in service has recorded: achievement ids unlocked and scores reported.
		public readonly List<string> achievements = new List<string>();
		public readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (_instance == null) _instance = new PlayGamesPlatform();
				return _instance;
			}
		}
		/// <summary>
		/// The configuration is dropped, and a fresh platform replaces any earlier one; the real
		/// call keeps the configuration for the client it builds.
		/// </summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { _instance = new PlayGamesPlatform(); }
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return _localUser; } }
		public ISavedGameClient SavedGame { get { return _savedGame; } }
		public IRealTimeMultiplayerClient RealTime { get { return _realTime; } }

		public bool IsAuthenticated() { return _localUser.authenticated; }
		public void SignOut()
		{
			_localUser.authenticated = false;
			StandIn.Engine.onDevice("Google Play Games: signed out");
		}

		/// <summary>
		/// Any progress value, 0 included, records the achievement as unlocked, and the callback
		/// runs at once inside the call; the real platform unlocks only at 100 and answers later.
		/// </summary>
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = _localUser.authenticated;
			if (ok && !achievements.Contains(achievementID)) achievements.Add(achievementID);
			StandIn.Engine.onDevice("Google Play Games: achievement " + achievementID + " " + progress + (ok ? "" : " refused: not signed in"));
			if (callback != null) callback(ok);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = _localUser.authenticated;
			if (ok) scores.Add(new KeyValuePair<string, long>(board, score));
			StandIn.Engine.onDevice("Google Play Games: score " + score + " on " + board + (ok ? "" : " refused: not signed in"));
			if (callback != null) callback(ok);
		}

		public void ShowAchievementsUI() { StandIn.Engine.onDevice("Google Play Games: achievements " + string.Join(", ", achievements.ToArray())); }
		public void ShowLeaderboardUI(string board) { StandIn.Engine.onDevice("Google Play Games: leaderboard " + board); }
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		internal bool authenticated;
		public string userName { get { return Environment.UserName; } }
		public string id { get { return "local:" + Environment.UserName; } }
		/// <summary>
		/// Sign-in always succeeds here, with no account chooser or network, unlike the real
		/// service, which can fail or be cancelled.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			if (callback != null) StandIn.Engine.later(() => callback(true));
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	// Saved games are always on here.
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			/// <summary>
			/// Nothing is recorded here: the built configuration holds no settings.
			/// </summary>
			public Builder EnableSavedGames() { return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}

	public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }
	public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		string Description { get; }
	}

	public interface IConflictResolver
	{
		void ChooseMetadata(ISavedGameMetadata chosenMetadata);
	}

	public struct SavedGameMetadataUpdate
	{
		public class Builder
		{
			public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate(); }
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void Delete(ISavedGameMetadata metadata);
	}

	// Saved games kept as files in the folder saved-games/ under the persistent data path.
	internal class FileSavedGameClient : ISavedGameClient
	{
		private class Metadata : ISavedGameMetadata
		{
			public string Filename { get; set; }
			public string Description { get { return ""; } }
		}

		private static string path(ISavedGameMetadata metadata)
		{
			string folder = Path.Combine(Application.persistentDataPath, "saved-games");
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, metadata.Filename);
		}

		private static bool signedIn { get { return PlayGamesPlatform.Instance.IsAuthenticated(); } }

		/// <summary>
		/// The data source and conflict strategy are ignored here, so no conflict ever arises.
		/// </summary>
		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			Metadata m = new Metadata();
			m.Filename = filename;
			SavedGameRequestStatus status = signedIn ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError;
			StandIn.Engine.later(() => callback(status, m));
		}

		/// <summary>
		/// The metadata update is ignored here, so a saved game's description stays empty.
		/// </summary>
		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			if (metadata == null || !signedIn) { StandIn.Engine.later(() => callback(SavedGameRequestStatus.BadInputError, metadata)); return; }
			File.WriteAllBytes(path(metadata), updatedBinaryData);
			StandIn.Engine.later(() => callback(SavedGameRequestStatus.Success, metadata));
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			if (metadata == null || !signedIn || !File.Exists(path(metadata))) { StandIn.Engine.later(() => completedCallback(SavedGameRequestStatus.BadInputError, null)); return; }
			byte[] data = File.ReadAllBytes(path(metadata));
			StandIn.Engine.later(() => completedCallback(SavedGameRequestStatus.Success, data));
		}

		public void Delete(ISavedGameMetadata metadata)
		{
			if (metadata != null && File.Exists(path(metadata))) File.Delete(path(metadata));
		}
	}
}
