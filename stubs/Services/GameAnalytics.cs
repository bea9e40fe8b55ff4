// Plain stand-in for the GameAnalytics SDK: each event is printed, nothing is sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public class GA_Progression
	{
		public enum GAProgressionStatus
		{
			GAProgressionStatusStart,
			GAProgressionStatusComplete,
			GAProgressionStatusFail
		}
	}

	public class GA_Error
	{
		public enum GAErrorSeverity
		{
			GAErrorSeverityInfo
		}
	}

	public static class GameAnalytics
	{
		public static void NewProgressionEvent (GA_Progression.GAProgressionStatus status, string progression)
		{
			Debug.Log ("GameAnalytics: " + status + " " + progression);
		}

		public static void NewProgressionEvent (GA_Progression.GAProgressionStatus status, string progression, int score)
		{
			Debug.Log ("GameAnalytics: " + status + " " + progression + " score " + score);
		}

		public static void NewErrorEvent (GA_Error.GAErrorSeverity severity, string message)
		{
			Debug.Log ("GameAnalytics: " + severity + " " + message);
		}
	}
}
