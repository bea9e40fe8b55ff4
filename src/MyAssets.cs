/*
 * Defines the game's whole store catalogue for the Soomla store: two currencies, one coin pack,
 * coin-priced single-use goods, a ten-magnet pack, equippable characters and lifetime unlocks,
 * grouped into categories. Every entry is built once, in static field initializers that run top to
 * bottom, from the string constants declared first. The interface methods at the end put those
 * shared instances into new arrays for the store to read. Item ids are how goods point to
 * currencies and other goods, and how categories point to goods. Separate product ids go only to
 * PurchaseWithMarket for real-money items.
 */
using System.Collections.Generic;
using Soomla;
using Soomla.Store;

/// <summary>
/// This class defines our game's economy, which includes virtual currencies,
/// virtual goods, virtual currency packs and virtual categories.
/// </summary>
public class MyAssets : IStoreAssets {

	/** IDs */

	public const string COIN_CURRENCY_ITEM_ID = "currency_coin";
    public const string STAR_CURRENCY_ITEM_ID = "currency_star";

    /// <summary>
    /// The market product id of the coin pack, not an item id. The pack's own item id is the
    /// literal "coins_100" written directly in HUNDRED_COIN_PACK. Since both are plain strings,
    /// changing one never changes the other.
    /// </summary>
    public const string HUNDRED_COIN_PACK_ID = "0";

	/// <summary>
	/// Used twice: as the item id of the single-use magnet good, and by TEN_MAGNET_PACK to name the
	/// good that the pack adds units of. Renaming it changes both places together, which keeps the
	/// pack pointing at the same good.
	/// </summary>
	public const string MAGNET_ID          = "magnet_vg";
	/// <summary>
	/// Item id of the ten-magnet pack itself. It must differ from MAGNET_ID, because the pack and
	/// the good it grants are separate items in the catalogue.
	/// </summary>
	public const string TEN_MAGNET_PACK_ID = "magnet_10_pack";
    /// <summary>
    /// Market product id for buying the ten-magnet pack with real money. It is paired with
    /// TEN_MAGNET_PACK_ID but used only inside PurchaseWithMarket.
    /// </summary>
    public const string TEN_MAGNET_PACK_PRODUCT_ID = "magnet_10_pack_id";

	public const string SCISSOR_ID         = "scissor_vg";
    public const string SCISSOR_PRODUCT_ID = "scissor_id";

    /// <summary>
    /// Each gate below has two strings: an item id that names the unlock inside the economy, and a
    /// product id that PurchaseWithMarket sends to the market.
    /// </summary>
    public const string PREMIUM_WORLD1_LVLS_GATE_ID = "premium_world1_lvls";
    public const string PREMIUM_WORLD1_LVLS_GATE_PRODUCT_ID = "premium_world1_lvls_id";

    public const string PREMIUM_WORLD2_LVLS_GATE_ID = "premium_world2_lvls";
    /// <summary>
    /// This product id ends in "_levels_id" while its world 1 and world 3 siblings end in
    /// "_lvls_id". The market sees the exact string, so it has to be kept as written rather than
    /// rebuilt from a pattern.
    /// </summary>
    public const string PREMIUM_WORLD2_LVLS_GATE_PRODUCT_ID = "premium_world2_levels_id";

    public const string PREMIUM_WORLD3_LVLS_GATE_ID = "premium_world3_lvls";
    public const string PREMIUM_WORLD3_LVLS_GATE_PRODUCT_ID = "premium_world3_lvls_id";

    public const string PURCHASABLE_WORLD2_WORLD_GATE_ID = "world2_world_gate";
    public const string PURCHASABLE_WORLD2_WORLD_GATE_PRODUCT_ID = "world2_world_gate_id";

    public const string PURCHASABLE_WORLD3_WORLD_GATE_ID = "world3_world_gate";
    public const string PURCHASABLE_WORLD3_WORLD_GATE_PRODUCT_ID = "world3_world_gate_id";

    // Lifetime Virtual Goods
    public const string NO_ADS_LIFETIME_ID = "no_ads";
    /// <summary>
    /// Market product id for the ad-removal unlock. NO_ADS_LVTG uses it, and NO_ADS_LIFETIME_ID is
    /// the item id that GENERAL_CATEGORY lists.
    /// </summary>
    public const string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads_id";


    /// <summary>
    /// Every character has an item id and a product id that are independent strings. For example,
    /// the duck's product id is "char_duck2_id" and the hedgehog's is "char_hedgehog2_id", so a
    /// product id can't be derived from its item id.
    /// </summary>
    public const string CHAR_DOG_ID = "char_dog";
    public const string CHAR_DOG_PRODUCT_ID = "char_dog_id";

    public const string CHAR_DUCK_ID = "char_duck";
    public const string CHAR_DUCK_PRODUCT_ID = "char_duck2_id";

    public const string CHAR_BUNNY_ID = "char_bunny";
    public const string CHAR_BUNNY_PRODUCT_ID = "char_bunny_id";

    public const string CHAR_MOUSE_ID = "char_mouse";
    public const string CHAR_MOUSE_PRODUCT_ID = "char_mouse_id";

    public const string CHAR_CAT_ID = "char_cat";
    public const string CHAR_CAT_PRODUCT_ID = "char_cat_id";

    public const string CHAR_PENGUIN_ID = "char_penguin";
    public const string CHAR_PENGUIN_PRODUCT_ID = "char_penguin_id";

    public const string CHAR_HEDGEHOG_ID = "char_hedgehog";
    public const string CHAR_HEDGEHOG_PRODUCT_ID = "char_hedgehog2_id";

    public const string CHAR_COW_ID = "char_cow";
    public const string CHAR_COW_PRODUCT_ID = "char_cow_id";

    public const string CHAR_SQUIRREL_ID = "char_squirrel";
    public const string CHAR_SQUIRREL_PRODUCT_ID = "char_squirrel_id";

    public const string CHAR_SNAIL_ID = "char_snail";
    public const string CHAR_SNAIL_PRODUCT_ID = "char_snail_id";

    public const string CHAR_TORTOISE_ID = "char_tortoise";
    public const string CHAR_TORTOISE_PRODUCT_ID = "char_tortoise_id";

    public const string CHAR_GIRAFFE_ID = "char_giraffe";
    public const string CHAR_GIRAFFE_PRODUCT_ID = "char_giraffe_id";

    public const string CHAR_BEAR_ID = "char_bear";
    public const string CHAR_BEAR_PRODUCT_ID = "char_bear_id";

    public const string CHAR_BEE_ID = "char_bee";
    public const string CHAR_BEE_PRODUCT_ID = "char_bee_id";

    public const string CHAR_BULL_ID = "char_bull";
    public const string CHAR_BULL_PRODUCT_ID = "char_bull_id";

    public const string CHAR_CHICKEN_ID = "char_chicken";
    public const string CHAR_CHICKEN_PRODUCT_ID = "char_chicken_id";

    public const string CHAR_ELEPHANT_ID = "char_elephant";
    public const string CHAR_ELEPHANT_PRODUCT_ID = "char_elephant_id";

    public const string CHAR_FOX_ID = "char_fox";
    public const string CHAR_FOX_PRODUCT_ID = "char_fox_id";

    public const string CHAR_HIPPO_ID = "char_hippo";
    public const string CHAR_HIPPO_PRODUCT_ID = "char_hippo_id";

    public const string CHAR_LION_ID = "char_lion";
    public const string CHAR_LION_PRODUCT_ID = "char_lion_id";

    public const string CHAR_MONKEY_ID = "char_monkey";
    public const string CHAR_MONKEY_PRODUCT_ID = "char_monkey_id";

    public const string CHAR_PARROT_ID = "char_parrot";
    public const string CHAR_PARROT_PRODUCT_ID = "char_parrot_id";

    public const string CHAR_SEAL_ID = "char_seal";
    public const string CHAR_SEAL_PRODUCT_ID = "char_seal_id";






    /** Virtual Currencies */

    public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
        "Coin",                          // name
        "Coin currency",                 // description
		COIN_CURRENCY_ITEM_ID			 // item id
	);

	/// <summary>
	/// The second currency. Like the coin, it is identified everywhere by its item id string, not
	/// by a reference to this field.
	/// </summary>
	public static VirtualCurrency STAR_CURRENCY = new VirtualCurrency(
		"Star",                          // name
		"Star currency",                 // description
		STAR_CURRENCY_ITEM_ID			 // item id
	);
	
	
	/** Virtual Currency Packs */
	
	public static VirtualCurrencyPack HUNDRED_COIN_PACK = new VirtualCurrencyPack(
		"100 Coins",                    // name
		"Test purchase",                // description
		"coins_100",                    // item id
		100,                            // number of currencies in the pack
		COIN_CURRENCY_ITEM_ID,          // the currency associated with this pack
		new PurchaseWithMarket(HUNDRED_COIN_PACK_ID, 1.99)
	);

	
	/** Virtual Goods */

    public static VirtualGood MAGNET_SU = new SingleUseVG (
		"Magnet",                         // name
		"Magnet",                         // description
		MAGNET_ID,		                  // item id
		/* 
		 * Purchase type: PurchaseWithVirtualItem as we're going to purchase
		 * this item with a virtual item. Which item? the one with item
		 * id "currency_coin". How much will it cost? 100 "currency_coin"s.
		 */
		new PurchaseWithVirtualItem (COIN_CURRENCY_ITEM_ID, 100)
	);

	/// <summary>
	/// Declared as SingleUsePackVG rather than VirtualGood. Its first two arguments name the
	/// granted good (MAGNET_ID) and the amount (10). For example, a player holding 3 magnets who
	/// buys this pack for .99 ends with 13 magnets. Buying the same 10 one at a time with coins
	/// would cost 1000 coins instead.
	/// </summary>
	public static SingleUsePackVG TEN_MAGNET_PACK = new SingleUsePackVG(
		MAGNET_ID, 
		10, 
		"Magnet Pack", 
		"A pack of 10 Magnets", 
		TEN_MAGNET_PACK_ID,
		new PurchaseWithMarket(TEN_MAGNET_PACK_PRODUCT_ID, .99)
	);

	/// <summary>
	/// Priced at 50 coins, half the magnet's 100. For example, a player with 120 coins can buy two
	/// scissors (120 → 70 → 20) and then can't afford a third, since 20 is less than 50.
	/// </summary>
	public static VirtualGood SCISSOR_SU = new SingleUseVG (
		"Scissor",                        // name
		"Scissor",                       // description
		SCISSOR_ID,		                  // item id
		/* 
		 * Purchase type: PurchaseWithVirtualItem as we're going to purchase
		 * this item with a virtual item. Which item? the one with item
		 * id "currency_coin". How much will it cost? 50 "currency_coin"s.
		 */
		new PurchaseWithVirtualItem (COIN_CURRENCY_ITEM_ID, 50)
	);

    /// <summary>
    /// Every character uses the CATEGORY equipping model. Under this model, equipping a good
    /// unequips the others in the same category, so the exclusivity depends on each character id
    /// appearing in CHARACTERS_CATEGORY. Each character costs .99 through the market, using its own
    /// product id.
    /// </summary>
    public static VirtualGood CHAR_DOG_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Dog",                        // name
        "Dog",                       // description
        CHAR_DOG_ID,		                  // item id
        new PurchaseWithMarket (CHAR_DOG_PRODUCT_ID, .99)
    );

    /// <summary>
    /// The duck's item id is "char_duck" but its product id is "char_duck2_id". The market purchase
    /// and the in-game balance are matched through this object, not by comparing the two strings.
    /// </summary>
    public static VirtualGood CHAR_DUCK_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Duck",                        // name
        "Duck",                       // description
        CHAR_DUCK_ID,		                  // item id
        new PurchaseWithMarket (CHAR_DUCK_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_BUNNY_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Bunny",                        // name
        "Bunny",                       // description
        CHAR_BUNNY_ID,		                  // item id
        new PurchaseWithMarket (CHAR_BUNNY_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_MOUSE_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Mouse",                        // name
        "Mouse",                       // description
        CHAR_MOUSE_ID,		                  // item id
        new PurchaseWithMarket (CHAR_MOUSE_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_CAT_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Cat",                        // name
        "Cat",                       // description
        CHAR_CAT_ID,		                  // item id
        new PurchaseWithMarket (CHAR_CAT_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_PENGUIN_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Penguin",                        // name
        "Penguin",                       // description
        CHAR_PENGUIN_ID,		                  // item id
        new PurchaseWithMarket (CHAR_PENGUIN_PRODUCT_ID, .99)
    );

    /// <summary>
    /// Like the duck, the hedgehog's product id carries a "2" that its item id does not, so both
    /// constants must be kept exactly as declared.
    /// </summary>
    public static VirtualGood CHAR_HEDGEHOG_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Hedgehog",                        // name
        "Hedgehog",                       // description
        CHAR_HEDGEHOG_ID,		                  // item id
        new PurchaseWithMarket (CHAR_HEDGEHOG_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_COW_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Cow",                        // name
        "Cow",                       // description
        CHAR_COW_ID,		                  // item id
        new PurchaseWithMarket (CHAR_COW_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_SQUIRREL_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Squirrel",                        // name
        "Squirrel",                       // description
        CHAR_SQUIRREL_ID,		                  // item id
        new PurchaseWithMarket (CHAR_SQUIRREL_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_SNAIL_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Snail",                        // name
        "Snail",                       // description
        CHAR_SNAIL_ID,		                  // item id
        new PurchaseWithMarket (CHAR_SNAIL_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_TORTOISE_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Tortoise",                        // name
        "Tortoise",                       // description
        CHAR_TORTOISE_ID,		                  // item id
        new PurchaseWithMarket (CHAR_TORTOISE_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_GIRAFFE_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Giraffe",                        // name
        "Giraffe",                       // description
        CHAR_GIRAFFE_ID,		                  // item id
        new PurchaseWithMarket (CHAR_GIRAFFE_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_BEAR_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Bear",                        // name
        "Bear",                       // description
        CHAR_BEAR_ID,		                  // item id
        new PurchaseWithMarket (CHAR_BEAR_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_BEE_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Bee",                        // name
        "Bee",                       // description
        CHAR_BEE_ID,		                  // item id
        new PurchaseWithMarket (CHAR_BEE_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_BULL_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Bull",                        // name
        "Bull",                       // description
        CHAR_BULL_ID,		                  // item id
        new PurchaseWithMarket (CHAR_BULL_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_CHICKEN_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Chicken",                        // name
        "Chicken",                       // description
        CHAR_CHICKEN_ID,		                  // item id
        new PurchaseWithMarket (CHAR_CHICKEN_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_ELEPHANT_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Elephant",                        // name
        "Elephant",                       // description
        CHAR_ELEPHANT_ID,		                  // item id
        new PurchaseWithMarket (CHAR_ELEPHANT_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_FOX_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Fox",                        // name
        "Fox",                       // description
        CHAR_FOX_ID,		                  // item id
        new PurchaseWithMarket (CHAR_FOX_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_HIPPO_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Hippo",                        // name
        "Hippo",                       // description
        CHAR_HIPPO_ID,		                  // item id
        new PurchaseWithMarket (CHAR_HIPPO_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_LION_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Lion",                        // name
        "Lion",                       // description
        CHAR_LION_ID,		                  // item id
        new PurchaseWithMarket (CHAR_LION_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_MONKEY_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Monkey",                        // name
        "Monkey",                       // description
        CHAR_MONKEY_ID,		                  // item id
        new PurchaseWithMarket (CHAR_MONKEY_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_PARROT_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Parrot",                        // name
        "Parrot",                       // description
        CHAR_PARROT_ID,		                  // item id
        new PurchaseWithMarket (CHAR_PARROT_PRODUCT_ID, .99)
    );

    public static VirtualGood CHAR_SEAL_LF = new EquippableVG (
        EquippableVG.EquippingModel.CATEGORY,             // equipping model
        "Seal",                        // name
        "Seal",                       // description
        CHAR_SEAL_ID,		                  // item id
        new PurchaseWithMarket (CHAR_SEAL_PRODUCT_ID, .99)
    );

    /** Lifetime Virtual Goods */

    public static VirtualGood PREMIUM_WORLD1_LVLS_GATE_LFVG = new LifetimeVG (
        "Premium World 1 Levels",                // name
        "Premium Levels for World 1",                // description
        PREMIUM_WORLD1_LVLS_GATE_ID,  // item id
		new PurchaseWithMarket(PREMIUM_WORLD1_LVLS_GATE_PRODUCT_ID, .99)
    );

    /// <summary>
    /// A lifetime good, so a single real-money purchase at .99 unlocks it for good rather than
    /// adding consumable units. World 1, 2 and 3 premium levels each have their own gate object and
    /// product id.
    /// </summary>
    public static VirtualGood PREMIUM_WORLD2_LVLS_GATE_LFVG = new LifetimeVG (
        "Premium World 2 Levels",                // name
        "Premium Levels for World 2",                // description
        PREMIUM_WORLD2_LVLS_GATE_ID,  // item id
        new PurchaseWithMarket (PREMIUM_WORLD2_LVLS_GATE_PRODUCT_ID, .99)
    );

    public static VirtualGood PREMIUM_WORLD3_LVLS_GATE_LFVG = new LifetimeVG (
        "Premium World 3 Levels",                // name
        "Premium Levels for World 3",                // description
        PREMIUM_WORLD3_LVLS_GATE_ID,  // item id
        new PurchaseWithMarket (PREMIUM_WORLD3_LVLS_GATE_PRODUCT_ID, .99)
    );

    /// <summary>
    /// World-opening gates cost 1.99 each, twice the .99 of the premium-level gates. Each still has
    /// its own item id, so owning the world 2 gate says nothing about world 3.
    /// </summary>
    public static VirtualGood PURCHASABLE_WORLD2_WORLD_GATE_LFVG = new LifetimeVG (
        "Open World 2",                // name
        "",                // description
        PURCHASABLE_WORLD2_WORLD_GATE_ID,  // item id
        new PurchaseWithMarket (PURCHASABLE_WORLD2_WORLD_GATE_PRODUCT_ID, 1.99)
    );

    public static VirtualGood PURCHASABLE_WORLD3_WORLD_GATE_LFVG = new LifetimeVG (
        "Open World 3",                // name
        "",                // description
        PURCHASABLE_WORLD3_WORLD_GATE_ID,  // item id
        new PurchaseWithMarket (PURCHASABLE_WORLD3_WORLD_GATE_PRODUCT_ID, 1.99)
    );

    /// <summary>
    /// Must stay declared above GENERAL_CATEGORY, which reads NO_ADS_LVTG.ItemId and
    /// MAGNET_SU.ItemId in its own static initializer. Static initializers run in textual order, so
    /// moving either good below the category would make that read a still-null field and throw
    /// during type initialization.
    /// </summary>
    public static VirtualGood NO_ADS_LVTG = new LifetimeVG (
		"No Ads",                       // name
		"No more Ads!",		            // description
		NO_ADS_LIFETIME_ID,       		// item id
									    /* 
			 * Purchase type: PurchaseWithMarket as we'll purchase this with
			 * real money.
			 */
		new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, 1.99)
	);

    /** Virtual Categories */

    public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
        "General",
        new List<string>() { MAGNET_SU.ItemId, NO_ADS_LVTG.ItemId }
    );

    /// <summary>
    /// Lists character item ids as string constants rather than through .ItemId. Because constants
    /// are fixed at compile time, this list doesn't depend on where the character fields are
    /// declared.
    /// </summary>
    public static VirtualCategory CHARACTERS_CATEGORY = new VirtualCategory(
        "Characters",
        new List<string>() { CHAR_BUNNY_ID, CHAR_CAT_ID, CHAR_DOG_ID, CHAR_DUCK_ID, CHAR_MOUSE_ID, 
            CHAR_PENGUIN_ID, CHAR_HEDGEHOG_ID, CHAR_COW_ID, CHAR_SQUIRREL_ID, CHAR_SNAIL_ID, 
            CHAR_TORTOISE_ID, CHAR_GIRAFFE_ID, CHAR_BEAR_ID, CHAR_BULL_ID, CHAR_CHICKEN_ID, 
            CHAR_ELEPHANT_ID, CHAR_FOX_ID, CHAR_HIPPO_ID, CHAR_LION_ID, 
            CHAR_MONKEY_ID, CHAR_PARROT_ID, CHAR_SEAL_ID
        }
    );

    /// <summary>
    /// Holds 20 character item ids. It contains the characters in CHARACTERS_CATEGORY except the
    /// bunny and bear ids, and it lists them in a different order.
    /// </summary>
    public static VirtualCategory CHARACTERS_LOTTERY_CATEGORY = new VirtualCategory(
        "Characters Lottery",
        new List<string>() { CHAR_DOG_ID, CHAR_CAT_ID, CHAR_DUCK_ID, CHAR_MOUSE_ID, CHAR_PENGUIN_ID,
            CHAR_HEDGEHOG_ID, CHAR_COW_ID, CHAR_SQUIRREL_ID, CHAR_SNAIL_ID, CHAR_TORTOISE_ID, 
            CHAR_GIRAFFE_ID, CHAR_BULL_ID, CHAR_CHICKEN_ID, CHAR_ELEPHANT_ID, CHAR_FOX_ID, 
            CHAR_HIPPO_ID, CHAR_LION_ID, CHAR_MONKEY_ID, CHAR_PARROT_ID, CHAR_SEAL_ID
        }
    );


    /// <summary>
    /// The Soomla store compares this number to tell whether the saved asset definitions are
    /// current. It has to rise whenever anything returned by the methods below changes, or devices
    /// may keep using the earlier catalogue.
    /// </summary>
    public int GetVersion()
    {
        return 15;
    }

    public VirtualCurrency[] GetCurrencies() {
		// Coins are used by HUNDRED_COIN_PACK and by the PurchaseWithVirtualItem prices of the
		// magnet and scissor. Each call builds a new array, but the elements are the same shared
		// static objects.
		return new VirtualCurrency[]{COIN_CURRENCY, STAR_CURRENCY};
	}

    public VirtualGood[] GetGoods()
    {
		// Defines which goods the store knows about. TEN_MAGNET_PACK is listed next to MAGNET_SU,
		// which it refers to by MAGNET_ID. All the lifetime unlocks and the character goods are
		// listed here too. Order in the array has no effect inside this class.
		return new VirtualGood[] { NO_ADS_LVTG, MAGNET_SU, SCISSOR_SU, PREMIUM_WORLD1_LVLS_GATE_LFVG, PREMIUM_WORLD2_LVLS_GATE_LFVG,
                                    PREMIUM_WORLD3_LVLS_GATE_LFVG, PURCHASABLE_WORLD2_WORLD_GATE_LFVG, PURCHASABLE_WORLD3_WORLD_GATE_LFVG, TEN_MAGNET_PACK,
                                    CHAR_BUNNY_LF, CHAR_CAT_LF, CHAR_DOG_LF, CHAR_DUCK_LF, CHAR_MOUSE_LF, CHAR_PENGUIN_LF,
                                    CHAR_HEDGEHOG_LF, CHAR_COW_LF, CHAR_SQUIRREL_LF, CHAR_SNAIL_LF, CHAR_TORTOISE_LF,
                                    CHAR_GIRAFFE_LF, CHAR_BEAR_LF, CHAR_BULL_LF, CHAR_CHICKEN_LF, CHAR_ELEPHANT_LF,
                                    CHAR_FOX_LF, CHAR_HIPPO_LF, CHAR_LION_LF, CHAR_MONKEY_LF, CHAR_PARROT_LF, CHAR_SEAL_LF };
	}

    public VirtualCurrencyPack[] GetCurrencyPacks()
    {
        // The only currency pack. Buying it for 1.99 adds 100 coins, which is exactly one magnet
        // or two scissors.
        return new VirtualCurrencyPack[] { HUNDRED_COIN_PACK };
    }

    public VirtualCategory[] GetCategories()
    {
        // Returns the general and characters groupings. The CATEGORY equipping model of the
        // character goods works against CHARACTERS_CATEGORY, which this array includes.
        return new VirtualCategory[] { GENERAL_CATEGORY, CHARACTERS_CATEGORY };
    }
}
