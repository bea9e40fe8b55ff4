/*
 * Fills one lottery card with a random prize and grants it through the Soomla store inventory or
 * LevelUp gates only when the card is the purchased one. Draw asks Lottery.Items for a category,
 * the category method picks a concrete item, and the matching ...Won method sets the card's image
 * and text. A winning draw also sets the shared drawed flag and later notifies LotteryController.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using Soomla.Levelup;
using System.Collections.Generic;

public class CardLottery : MonoBehaviour {

    /// <summary>
    /// Static, so it is shared by every card; this class only ever sets it to true.
    /// </summary>
    public static bool drawed;

    public Image image;
    public Text text;
    private bool won;

    private static Dictionary<string, int> scissorAmounts;
    private static Dictionary<string, int> magnetAmounts;

    void Awake()
    {
    }

    /// <summary>
    /// The won flag must be stored before the item is picked, because the ...Won methods read it to
    /// decide whether to grant anything; the visuals are updated either way.
    /// </summary>
    public void Draw(bool won)
    {
        this.won = won;
        if(won)
        {
            drawed = true;
        }

        Lottery.ItemTypes randomItemType = Lottery.Items.GetRandomItemType();

        switch(randomItemType)
        {
            case Lottery.ItemTypes.COMMON_ITEM:
                GetRandomCommonItem();
                break;
            case Lottery.ItemTypes.RARE_ITEM:
                GetRandomRareItem();
                break;
            case Lottery.ItemTypes.EPIC_ITEM:
                GetRandomEpicItem();
                break;
        }

        if(won)
        {
            // Invoke finds the method by name, so renaming ChangeButtons breaks this silently;
            // only a winning card schedules the call, 1.5 seconds later.
            Invoke("ChangeButtons",1.5f);
        }

    }

    private void ChangeButtons()
    {
        FindObjectOfType<LotteryController>().Drawed();
    }

    public void GetRandomCommonItem()
    {
        Lottery.CommonItems commonItem = Lottery.Items.GetRandomCommonItem();

        // Pack size sets the scissor count: small gives 1, medium 3, big 5.
        switch(commonItem)
        {
            case Lottery.CommonItems.SMALL_SCISSOR_PACK:
                ScissorsWon(1);
                break;
            case Lottery.CommonItems.MEDIUM_SCISSOR_PACK:
                ScissorsWon(3);
                break;
            case Lottery.CommonItems.BIG_SCISSOR_PACK:
                ScissorsWon(5);
                break;
        }
    }

    public void GetRandomRareItem()
    {
        Lottery.RareItems rareItem = Lottery.Items.GetRandomRareItem();
        string characterID;

        switch(rareItem)
        {
            // Only CHARACTER is handled; any other rare value leaves the card's image and text
            // unchanged.
            case Lottery.RareItems.CHARACTER:
                characterID = Lottery.Items.GetRandomCharacterID();
                CharacterWon(characterID);
                break;
        }
    }

    public void GetRandomEpicItem()
    {
        Lottery.EpicItems epicItem = Lottery.Items.GetRandomEpicItem();

        string worldID = string.Empty;
        string gateID = string.Empty;

        // Each epic kind falls back to the other when its ID comes back null or empty, then to a
        // rare item. For example, PREMIUM_GATE with no gate ID and world ID "world2_" ends in
        // WorldWon, showing "Open\nWorld 2".
        switch(epicItem)
        {
            case Lottery.EpicItems.PREMIUM_GATE:
                gateID = Lottery.Items.GetRandomPremiumGateID();
                if(!string.IsNullOrEmpty(gateID))
                {
                    PremiumLvlsWon(gateID);
                }
                else
                {
                    worldID = Lottery.Items.GetRandomWorldID();
                    if(!string.IsNullOrEmpty(worldID))
                    {
                        WorldWon(worldID);
                    }
                    else
                    {
                        GetRandomRareItem();
                    }
                }
                break;

            case Lottery.EpicItems.WORLD:
                worldID = Lottery.Items.GetRandomWorldID();
                if(!string.IsNullOrEmpty(worldID))
                {
                    WorldWon(worldID);
                }
                else
                {
                    gateID = Lottery.Items.GetRandomPremiumGateID();
                    if(!string.IsNullOrEmpty(gateID))
                    {
                        PremiumLvlsWon(gateID);
                    }
                    else
                    {
                        GetRandomRareItem();
                    }
                }
                break;
        }
    }

    public void LoadMenu()
    {
        MainController.SwitchScene("02 Main Menu");
    }

    void MagnetWon(int amount)
    {
        if(won)
        {
            StoreInventory.GiveItem("magnet_vg", amount);
        }

        image.sprite = Resources.Load<Sprite>("Lottery/Common/magnet");
        text.text = amount.ToString();
    }

    /// <summary>
    /// The inventory is credited only for the winning card, but the scissors sprite and count are
    /// shown on every card.
    /// </summary>
    void ScissorsWon(int amount)
    {
        if(won)
        {
            StoreInventory.GiveItem("scissor_vg", amount);
        }

        image.sprite = Resources.Load<Sprite>("Lottery/Common/scissors");
        text.text = amount.ToString();
    }

    void CharacterWon(string characterID)
    {
        if(won)
        {
            StoreInventory.GiveItem(characterID, 1);
            FindObjectOfType<LotteryController>().char_won_id = characterID;
        }

        // The sprite path is built from the ID, as "Characters/" + id + "/img"; if no such
        // resource exists, Resources.Load returns null.
        image.sprite = Resources.Load<Sprite>("Characters/"+characterID+"/img");

    }

    void WorldWon(string worldID)
    {
        if(won)
        {
            SoomlaLevelUp.GetWorld(worldID).Gate.ForceOpen(true);
        }

        var worldName = "World";
        image.sprite = Resources.Load<Sprite>("Worlds/"+worldID+"/img");

        // Unmatched IDs keep the generic label "World"; for example, "world3_" yields "Open\nWorld
        // 3".
        switch(worldID)
        {
            case "world1_":
                worldName = "World 1";
                break;
            case "world2_":
                worldName = "World 2";
                break;
            case "world3_":
                worldName = "World 3";
                break;
        }

        text.fontSize = 24;
        text.text = "Open\n"+worldName;


    }

    void PremiumLvlsWon(string premiumGateID)
    {
        if(won)
        {

            SoomlaLevelUp.GetGate(premiumGateID).ForceOpen(true);

        }

        // The gate's Description is used as the world ID for both the sprite path and the label. A
        // gate described as "world1_" shows the World 1 image and "Premium Levels\n World 1";
        // unmatched descriptions leave the name empty.
        var description = SoomlaLevelUp.GetGate(premiumGateID).Description;
        string worldName=string.Empty;
        image.sprite = Resources.Load<Sprite>("Worlds/"+description+"/img");
        switch(description)
        {
            case "world1_":
                worldName = "World 1";
                break;
            case "world2_":
                worldName = "World 2";
                break;
            case "world3_":
                worldName = "World 3";
                break;
        }

        text.fontSize = 24;
        text.text = "Premium Levels\n "+worldName;

    }
}
