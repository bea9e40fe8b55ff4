// Plain stand-in for the Facebook SDK; no network is reached. Login signs in one local user; AppRequest is printed.
using System.Collections.Generic;
using UnityEngine;

public delegate void FacebookDelegate (FBResult result);

public class FBResult
{
	public string Error { get; internal set; }

	public string Text { get; internal set; }
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }

	public static string UserId { get; private set; }

	public static string AccessToken { get; private set; }

	public static void Login (string scope, FacebookDelegate callback)
	{
		// Signs in at once and grants every scope, calling back before returning; the SDK asks the
		// user first.
		IsLoggedIn = true;
		UserId = "local_user";
		AccessToken = "local_token";
		callback (new FBResult { Text = "{\"user_id\":\"" + UserId + "\",\"granted_scopes\":\"" + scope + "\"}" });
	}

	public static void Logout ()
	{
		IsLoggedIn = false;
		UserId = AccessToken = null;
	}

	public static void AppRequest (string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients,
		string data, string title, FacebookDelegate callback)
	{
		Debug.Log ("Facebook app request \"" + title + "\": " + message);
		if (callback != null) {
			callback (new FBResult { Text = "{\"request\":\"1\"}" });
		}
	}
}
