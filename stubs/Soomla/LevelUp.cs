// Small working replacement for Soomla LevelUp, in memory: worlds and levels, their scores and records, and the gates
// that open them. Progress is kept in KeyValueStorage, as Soomla keeps it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Soomla.Store;

namespace Soomla.Levelup
{
	public static class SoomlaLevelUp
	{
		static Dictionary<string, World> worlds = new Dictionary<string, World> ();
		internal static Dictionary<string, Gate> gates = new Dictionary<string, Gate> ();

		public static void Initialize (World initialWorld)
		{
			worlds [initialWorld.ID] = initialWorld;
			initialWorld.inner.ForEach (Initialize);
		}

		public static World GetWorld (string worldId)
		{
			World world;
			return worldId != null && worlds.TryGetValue (worldId, out world) ? world : null;
		}

		public static Level GetLevel (string levelId)
		{
			return GetWorld (levelId) as Level;
		}

		/// <summary>Any gate made with the id, also one that no world holds.</summary>
		public static Gate GetGate (string gateId)
		{
			Gate gate;
			return gates.TryGetValue (gateId, out gate) ? gate : null;
		}
	}

	public class World
	{
		internal List<World> inner = new List<World> ();
		List<Score> scores = new List<Score> ();

		public string ID { get; private set; }

		public Gate Gate { get; set; }

		/// <summary>
		/// The inner worlds, scores and missions passed here are dropped, so only AddInnerWorld and
		/// AddScore fill the world; Soomla's constructor keeps all three.
		/// </summary>
		public World (string id, Gate gate, Dictionary<string, World> innerWorlds, Dictionary<string, Score> scores, List<object> missions)
		{
			ID = id;
			Gate = gate;
		}

		public void AddInnerWorld (World world)
		{
			inner.Add (world);
		}

		/// <summary>null past the end.</summary>
		public World GetInnerWorldAt (int index)
		{
			return index < inner.Count ? inner [index] : null;
		}

		public bool CanStart ()
		{
			return Gate == null || Gate.IsOpen ();
		}

		public void AddScore (Score score)
		{
			scores.Add (score);
		}

		public Score GetSingleScore ()
		{
			return scores.FirstOrDefault ();
		}

		public void SetSingleScoreValue (double value)
		{
			GetSingleScore ().SetTempScore (value);
		}

		public bool IsCompleted ()
		{
			return KeyValueStorage.GetValue ("completed." + ID) != null;
		}

		/// <summary>A completed world counts for WorldCompletionGate, and its score values become records when better.</summary>
		internal void Finish (bool completed)
		{
			if (completed) {
				KeyValueStorage.SetValue ("completed." + ID, "true");
			}
			scores.ForEach (s => s.Reset (completed));
		}
	}

	public class Level : World
	{
		public enum LevelState
		{
			Idle,
			Running,
			Ended,
			Completed
		}

		public LevelState State;

		public Level (string id) : base (id, null, null, null, null)
		{
		}

		public bool Start ()
		{
			if (!CanStart ()) {
				return false;
			}
			State = LevelState.Running;
			return true;
		}

		public void End (bool completed)
		{
			State = completed ? LevelState.Completed : LevelState.Ended;
			Finish (completed);
		}
	}

	public class Score
	{
		protected double startValue, value;

		public string ID { get; private set; }

		public bool HigherBetter;

		/// <summary>
		/// The name is dropped here; Soomla keeps it on the score.
		/// </summary>
		public Score (string id, string name, bool higherBetter)
		{
			ID = id;
			HigherBetter = higherBetter;
		}

		/// <summary>-1 until one is set.</summary>
		public double Record {
			get { return double.Parse (KeyValueStorage.GetValue ("record." + ID) ?? "-1", CultureInfo.InvariantCulture); }
		}

		public virtual void SetTempScore (double score)
		{
			value = score;
		}

		internal void Reset (bool save)
		{
			if (save && (Record < 0 || (HigherBetter ? value > Record : value < Record))) {
				KeyValueStorage.SetValue ("record." + ID, value.ToString (CultureInfo.InvariantCulture));
			}
			value = startValue;
		}
	}

	/// <summary>Values are kept within the range.</summary>
	public class RangeScore : Score
	{
		public class SRange
		{
			public double Low, High;

			public SRange (double low, double high)
			{
				Low = low;
				High = high;
			}
		}

		public SRange Range;

		public RangeScore (string id, string name, bool higherBetter, SRange range) : base (id, name, higherBetter)
		{
			Range = range;
			startValue = value = range.Low;
		}

		public RangeScore (string id, SRange range) : this (id, "", true, range)
		{
		}

		public override void SetTempScore (double score)
		{
			base.SetTempScore (Math.Clamp (score, Range.Low, Range.High));
		}
	}

	public abstract class Gate
	{
		public string ID { get; private set; }

		public string Name { get; set; }

		public string Description { get; set; }

		protected Gate (string id)
		{
			ID = id;
			SoomlaLevelUp.gates [id] = this;
		}

		public bool IsOpen ()
		{
			return KeyValueStorage.GetValue ("gate." + ID) != null || CanOpen ();
		}

		public void ForceOpen (bool open)
		{
			KeyValueStorage.SetValue ("gate." + ID, open ? "open" : null);
		}

		protected abstract bool CanOpen ();
	}

	/// <summary>Open when the item is owned.</summary>
	public class PurchasableGate : Gate
	{
		string itemId;

		public PurchasableGate (string id, string associatedItemId) : base (id)
		{
			itemId = associatedItemId;
		}

		protected override bool CanOpen ()
		{
			return StoreInventory.GetItemBalance (itemId) > 0;
		}
	}

	/// <summary>Open when the world is completed.</summary>
	public class WorldCompletionGate : Gate
	{
		string worldId;

		public WorldCompletionGate (string id, string associatedWorldId) : base (id)
		{
			worldId = associatedWorldId;
		}

		protected override bool CanOpen ()
		{
			World world = SoomlaLevelUp.GetWorld (worldId);
			return world != null && world.IsCompleted ();
		}
	}

	/// <summary>Open when the item's balance reaches the amount.</summary>
	public class BalanceGate : Gate
	{
		string itemId;
		double amount;

		public BalanceGate (string id, string associatedItemId, double desiredBalance) : base (id)
		{
			itemId = associatedItemId;
			amount = desiredBalance;
		}

		protected override bool CanOpen ()
		{
			return StoreInventory.GetItemBalance (itemId) >= amount;
		}
	}

	/// <summary>Open when any of its gates is.</summary>
	public class GatesListOR : Gate
	{
		List<Gate> gates;

		public GatesListOR (string id, List<Gate> gates) : base (id)
		{
			this.gates = gates;
		}

		protected override bool CanOpen ()
		{
			return gates.Any (g => g.IsOpen ());
		}
	}
}
