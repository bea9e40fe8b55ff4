// Plain stand-in for the brainCloud service; no server is reached. Facebook sign-in is accepted for any signed-in
// user, and social leaderboards are kept in memory: each player's best score per leaderboard, read back as the JSON
// that brainCloud answers, best first.
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrainCloud
{
	public delegate void SuccessCallback (string jsonResponse, object cbObject);

	public delegate void FailureCallback (int status, int reasonCode, string jsonError, object cbObject);

	public class BrainCloudWrapper
	{
		static BrainCloudWrapper instance = new BrainCloudWrapper ();
		static BrainCloudClient client = new BrainCloudClient ();

		public static BrainCloudWrapper GetInstance () { return instance; }

		public static BrainCloudClient GetBC () { return client; }

		public void AuthenticateFacebook (string facebookId, string facebookToken, bool forceCreate, SuccessCallback success, FailureCallback failure)
		{
			// Any non-empty id and token are accepted without checking the token, whereas
			// brainCloud has the Facebook token verified before it signs the user in.
			if (string.IsNullOrEmpty (facebookId) || string.IsNullOrEmpty (facebookToken)) {
				failure (403, 40307, "{\"status\":403,\"reason_code\":40307}", null);
				return;
			}
			client.playerId = facebookId;
			// The profileId answered is the Facebook id itself, unlike brainCloud, which answers
			// with its own profile id.
			success ("{\"status\":200,\"data\":{\"profileId\":\"" + facebookId + "\"}}", null);
		}
	}

	public class BrainCloudClient
	{
		internal string playerId;

		public SocialLeaderboardService SocialLeaderboardService { get; } = new SocialLeaderboardService ();

		public bool IsAuthenticated () { return playerId != null; }
	}

	public class SocialLeaderboardService
	{
		class Entry
		{
			public string player, data;
			public long score, at;
		}

		Dictionary<string, List<Entry>> boards = new Dictionary<string, List<Entry>> ();

		List<Entry> Board (string id)
		{
			if (!boards.ContainsKey (id)) {
				boards [id] = new List<Entry> ();
			}
			return boards [id];
		}

		public void PostScoreToLeaderboard (string leaderboardId, long score, string jsonData, SuccessCallback success, FailureCallback failure)
		{
			string player = BrainCloudWrapper.GetBC ().playerId;
			if (player == null) {
				failure (403, 40304, "{\"status\":403,\"reason_code\":40304}", null);
				return;
			}
			List<Entry> board = Board (leaderboardId);
			Entry entry = board.Find (e => e.player == player);
			if (entry == null || score > entry.score) {
				board.Remove (entry);
				board.Add (new Entry { player = player, score = score, data = jsonData, at = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds () });
			}
			success ("{\"status\":200,\"data\":null}", null);
		}

		/// <summary>replaceName names the signed-in player "You".</summary>
		public void GetLeaderboard (string leaderboardId, bool replaceName, SuccessCallback success, FailureCallback failure)
		{
			string player = BrainCloudWrapper.GetBC ().playerId;
			if (player == null) {
				failure (403, 40304, "{\"status\":403,\"reason_code\":40304}", null);
				return;
			}
			IEnumerable<string> rows = Board (leaderboardId).OrderByDescending (e => e.score).Select (e =>
				"{\"externalId\":\"" + e.player + "\",\"name\":\"" + (replaceName && e.player == player ? "You" : e.player) +
				"\",\"pictureUrl\":null,\"playerId\":\"" + e.player + "\",\"score\":" + e.score + ",\"data\":" + (e.data ?? "null") +
				",\"createdAt\":" + e.at + ",\"updatedAt\":" + e.at + "}");
			success ("{\"status\":200,\"data\":{\"leaderboardId\":\"" + leaderboardId + "\",\"social_leaderboard\":[" + string.Join (",", rows) +
				"],\"timeBeforeReset\":0,\"server_time\":" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds () + "}}", null);
		}
	}
}
