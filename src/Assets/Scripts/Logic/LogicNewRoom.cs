/*
 * Deals the cards of portal rooms. A room is picked at random, then a card type is drawn from that
 * room's list, then a subtype of that type from the same list. Because the drawn type always comes
 * from the room's list, the subtype step always finds at least one match. A subtype that appears
 * several times in a list weights both draws toward it. Card levels use the current dungeon's
 * starting difficulty, with coins raised by half. Each room also gets a text code offset from a
 * fixed base.
 */
using UnityEngine;
using System.Collections.Generic;

// the rooms a portal leads to: each deals its own cards
public class LogicNewRoom : MonoBehaviour
{
    /// <summary>
    /// The order of these values must match the rows of roomCards and the offsets of the
    /// translation codes.
    /// </summary>
    public enum Rooms
    {
        CRYPT,
        GARDEN,
        TREASURY,
        ARMORY,
        ALCHEMY_LAB
    }

    /// <summary>
    /// A room's code is this base plus its index, so ARMORY, at index 3, gets 1704.
    /// </summary>
    const int firstRoomTranslationCode = 1701; // ROOM_CRYPT ..
    const float treasureLevelMultiplier = 1.5f; // coins of a room are worth more than the level's

    // the cards of each room, in Rooms' order; a subtype listed twice comes twice as often
    static readonly CARDS.CardSubType[][] roomCards =
    {
        new[] { CARDS.CardSubType.SKELETON, CARDS.CardSubType.SKELETON_OLD, CARDS.CardSubType.ZOMBIE_WITH_MASK, CARDS.CardSubType.NECROMANCER, CARDS.CardSubType.COIN_1, CARDS.CardSubType.HEALTH_SMALL },
        new[] { CARDS.CardSubType.TREE, CARDS.CardSubType.MUSHROOM, CARDS.CardSubType.CACTUS, CARDS.CardSubType.HEALTH_SMALL, CARDS.CardSubType.HEALTH_LARGE, CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL },
        new[] { CARDS.CardSubType.COIN_1, CARDS.CardSubType.COIN_1, CARDS.CardSubType.COIN_1, CARDS.CardSubType.MIMIC_CHEST, CARDS.CardSubType.GOBLIN },
        new[] { CARDS.CardSubType.SWORD1, CARDS.CardSubType.SWORD2, CARDS.CardSubType.WAND_FIRE, CARDS.CardSubType.KNIGHT_GREY, CARDS.CardSubType.KNIGHT_WITH_THE_SHIELD },
        new[] { CARDS.CardSubType.HEALTH_LARGE, CARDS.CardSubType.POISON_BOTTLE_SMALL, CARDS.CardSubType.BLINDNESS_POTION_SMALL, CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE, CARDS.CardSubType.JELLYFISH }
    };

    CARDS cards;
    LevelControl levelControl;

    void Awake()
    {
        cards = GetComponent<CARDS>();
        levelControl = GetComponent<LevelControl>();
    }

    public Rooms GetRandomRoom()
    {
        // Random.Range's upper bound is exclusive for integers, so the result is always a valid
        // room index.
        return (Rooms)Random.Range(0, roomCards.Length);
    }

    public CARDS.CardType GetRoomRandomCardType(Rooms room)
    {
        CARDS.CardSubType[] subTypes = roomCards[(int)room];
        // In TREASURY, COIN_1 fills three of the five slots, so it is drawn three times in five.
        return cards.GetCardTypeBasedOnSubType(subTypes[Random.Range(0, subTypes.Length)]);
    }

    public CARDS.CardSubType GetRoomRandomCardSubTypeBasedOnType(Rooms room, CARDS.CardType cardType)
    {
        List<CARDS.CardSubType> subTypesOfThisType = new List<CARDS.CardSubType>();
        // Duplicates are kept here as well, so the subtype draw follows the same weights as the
        // type draw.
        foreach (CARDS.CardSubType subType in roomCards[(int)room])
        {
            if (cards.GetCardTypeBasedOnSubType(subType) == cardType)
            {
                subTypesOfThisType.Add(subType);
            }
        }
        return subTypesOfThisType[Random.Range(0, subTypesOfThisType.Count)];
    }

    // the level's starting difficulty; treasure is worth more
    public int GetCardLevelBasedOnSubtype(CARDS.CardSubType cardSubType)
    {
        int level = levelControl.levelsData.GetStartingDifficultyBasedOnGameLevel(levelControl.currentLevel);
        if (cards.GetCardTypeBasedOnSubType(cardSubType) == CARDS.CardType.COIN)
        {
            // For example, a starting difficulty of 4 gives coins a level of 6.
            level = Mathf.RoundToInt(level * treasureLevelMultiplier);
        }
        return level;
    }

    public int GetRoomTranslationCode(Rooms room)
    {
        return firstRoomTranslationCode + (int)room;
    }
}
