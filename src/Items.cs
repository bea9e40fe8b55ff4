using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Soomla.Levelup;

namespace Lottery
{
	public enum ItemTypes
	{
		COMMON_ITEM,
		RARE_ITEM,
		EPIC_ITEM
	}

	public enum CommonItems
	{
		SMALL_SCISSOR_PACK,
		MEDIUM_SCISSOR_PACK,
		BIG_SCISSOR_PACK
	}

	public enum RareItems
	{
		CHARACTER
	}

	public enum EpicItems
	{
		PREMIUM_GATE,
		WORLD
	}

	/// <summary>
	/// The draws of the lottery. A premium gate or world is drawn only while it is closed; with none left the draw is
	/// empty.
	/// </summary>
	public static class Items
	{
		/// <summary>
		/// Chances in percent of a common, a rare and an epic item.
		/// </summary>
		private static int[] typeWeights = { 70, 25, 5 };

		public static ItemTypes GetRandomItemType ()
		{
			int roll = Random.Range (0, 100);
			for (int i = 0; i < typeWeights.Length - 1; i++) {
				if (roll < typeWeights [i]) {
					return (ItemTypes)i;
				}
				roll -= typeWeights [i];
			}
			return ItemTypes.EPIC_ITEM;
		}

		public static CommonItems GetRandomCommonItem ()
		{
			return (CommonItems)Random.Range (0, 3);
		}

		public static RareItems GetRandomRareItem ()
		{
			return RareItems.CHARACTER;
		}

		public static EpicItems GetRandomEpicItem ()
		{
			return (EpicItems)Random.Range (0, 2);
		}

		public static string GetRandomCharacterID ()
		{
			return RandomOf (MyAssets.CHARACTERS_LOTTERY_CATEGORY.GoodItemIds);
		}

		public static string GetRandomPremiumGateID ()
		{
			return RandomOf (WorldGenerator.PREMIUM_GATES_IDs.Where (id => !SoomlaLevelUp.GetGate (id).IsOpen ()));
		}

		public static string GetRandomWorldID ()
		{
			return RandomOf (WorldGenerator.WORLDS_IDs.Where (id => {
				Gate gate = SoomlaLevelUp.GetWorld (id).Gate;
				return gate != null && !gate.IsOpen ();
			}));
		}

		private static string RandomOf (IEnumerable<string> ids)
		{
			List<string> list = ids.ToList ();
			return list.Count > 0 ? list [Random.Range (0, list.Count)] : string.Empty;
		}
	}
}
