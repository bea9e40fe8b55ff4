using System;
using System.Collections.Generic;
using Soomla;
using Soomla.Levelup;

/// <summary>
/// World creator that hold's the game specific word values.
/// </summary>
public class WorldGenerator {

    //Score ids
    public const String POINT_SCORE_ID  = "point_score_id";
    public const String STAR_SCORE_ID   = "star_score_id";

    //World ids
    public const String MAIN_WORLD_ID   = "world_main";
    public const String WORLD1_ID       = "world1_";
    public const String WORLD2_ID       = "world2_";
    public const String WORLD3_ID       = "world3_";

    //Optional: define more easy to maintain ids
    public const String LEVELUP_GATES_PREFIX        = "levelUP";
    public const String STAR_GATE_POSTFIX           = "star_gate";

    public const String PREMIUM_WORLD1_LVLS_GATE_ID = "premium_world1_lvls_gate";
    public const String PREMIUM_WORLD2_LVLS_GATE_ID = "premium_world2_lvls_gate";
    public const String PREMIUM_WORLD3_LVLS_GATE_ID = "premium_world3_lvls_gate";
    public const String PURCHASABLE_WORLD2_WORLD_GATE_ID    = "world2_world_purchasable_gate";
    public const String PURCHASABLE_WORLD3_WORLD_GATE_ID    = "world3_world_purchasable_gate";

    private Score starScore;
    private Score pointScore;

    public static List<String> PREMIUM_GATES_IDs = new List<String>() { PREMIUM_WORLD1_LVLS_GATE_ID, PREMIUM_WORLD2_LVLS_GATE_ID };
    public static List<String> WORLDS_IDs = new List<String>() { WORLD1_ID, WORLD2_ID };

    /// <summary>
    /// Creates the initial (empty) world structure.
    /// each world structure defined should use the Initialize method on the target object with the returned world structure if constructed with IDs.
    /// </summary>
    public World CreateInitialWorld() {
        pointScore = new Score(POINT_SCORE_ID, "Point Score", true);
        // Stars are kept in the range 1 to 3.
        starScore = new RangeScore(STAR_SCORE_ID, "Star Score", true, new RangeScore.SRange(1, 3));

        World mainWorld = new World(MAIN_WORLD_ID, null, null, null, null);
        {
            World premiumWorld1 = new World(WORLD1_ID, null, null, null, null);
            this.AddLevelsToWorld(premiumWorld1, PREMIUM_WORLD1_LVLS_GATE_ID, "premium_world1_lvls");
            mainWorld.AddInnerWorld(premiumWorld1);

            World premiumWorld2 = new World(WORLD2_ID, null, null, null, null);
            this.AddLevelsToWorld(premiumWorld2, PREMIUM_WORLD2_LVLS_GATE_ID, "premium_world2_lvls");
            mainWorld.AddInnerWorld(premiumWorld2);
        }

        return mainWorld;
    }

    private void AddLevelsToWorld(World world, string premiumGateID, string premiumGateProductID) {
        PurchasableGate premiumGate = new PurchasableGate(premiumGateID, premiumGateProductID);
        premiumGate.Description = world.ID;
        premiumGate.Name = premiumGateProductID;

        string prevWorldID = string.Empty;
        string firstLevelInWorldID = string.Empty;
        for (int j = 0; j < 12; j++) {
            // Level IDs append the index to the world ID, so "world1_" gives "world1_0" through
            // "world1_11".
            Level level = new Level(world.ID + j);

            // Each level gets its own star score, e.g. "star_score_idworld1_0". This overwrites
            // the field, so after the loop it holds the last level's score.
            this.starScore = new RangeScore(STAR_SCORE_ID + level.ID, new RangeScore.SRange(1, 3)); //currently only one star count target per level (if not defined by score instance alon) so using this functionality all over the game.

            level.AddScore(this.starScore);

            // The first level has no gate. Every later level opens only once the previous level is
            // complete.
            if (j >= 1) {
                Gate prevLvlCompleteGate = new WorldCompletionGate(level.ID + "prev_comp", prevWorldID);
                level.Gate = prevLvlCompleteGate;
            }

            world.AddInnerWorld(level);

            firstLevelInWorldID = prevWorldID;
            // This must run after the gate is built, so the gate points at the previous level and
            // not this one.
            prevWorldID = level.ID;
        }
    }

    private void AddStarORPurchasableGate(World world, int amount, string purchasableGateID) {
        Gate starGate = new BalanceGate(world.ID + STAR_GATE_POSTFIX, "currency_star", amount);
        PurchasableGate purchasableGate = new PurchasableGate(LEVELUP_GATES_PREFIX + "_" + purchasableGateID, purchasableGateID);
        // Either gate is enough to open the world: a star balance of at least amount, or the
        // purchase. For "world1_" the IDs are "world1_star_gate" and "world1_gate".
        Gate w3Unlock = new GatesListOR(world.ID + "gate", new List<Gate>() { starGate, purchasableGate }); // This gate is OR since it can be revealed using stars or purchasing "world3Gate".
        world.Gate = w3Unlock;
    }
}
