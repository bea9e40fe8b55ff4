// Small working replacement for Soomla's key-value storage, in memory. The store's balances and LevelUp's progress are
// kept here too, as Soomla keeps them.
using System.Collections.Generic;

namespace Soomla
{
	public static class KeyValueStorage
	{
		static Dictionary<string, string> values = new Dictionary<string, string> ();

		/// <summary>null when the key is unset.</summary>
		public static string GetValue (string key)
		{
			string value;
			return values.TryGetValue (key, out value) ? value : null;
		}

		public static void SetValue (string key, string value)
		{
			values [key] = value;
		}

		/// <summary>Forgets every value, as a fresh install.</summary>
		public static void Purge ()
		{
			values.Clear ();
		}
	}
}
