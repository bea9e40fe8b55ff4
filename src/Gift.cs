using System;
using System.Globalization;
using Soomla;

/// <summary>
/// A gift falls due a number of days after it is scheduled; the due time is kept in KeyValueStorage.
/// </summary>
public static class Gift
{
	private const string GIFT_TIME_KEY = "gift_time";

	public static void SheduleGift (double days)
	{
		KeyValueStorage.SetValue (GIFT_TIME_KEY, DateTime.Now.AddDays (days).ToString ("o"));
	}

	public static bool IsTimeForGift ()
	{
		string due = KeyValueStorage.GetValue (GIFT_TIME_KEY);
		return !string.IsNullOrEmpty (due) && DateTime.Now >= DateTime.Parse (due, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
	}
}
