/*
 * Sorts card subtypes into card types, groups the current level's subtypes by type, and turns a
 * finished card into what it leaves behind. FillConnections asks LevelsData for the level's
 * subtypes and runs each through GetCardTypeBasedOnSubType into subTypesOfThisLevel, which is
 * cleared first so that only the latest level remains. ChangeCardDataOnReborn uses the same
 * sorting to pick the new card's type and hands the result to LevelControl's logicNewCard, which
 * places it at the card's cell. LevelsData and LevelControl are fetched in Awake from the same
 * object, so these methods depend on Awake having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class CARDS : MonoBehaviour
{
    public enum CardType
    {
        NULL,
        CHARACTER,
        ENEMY,
        WEAPON,
        HEALTH,
        COIN,
        RARE_BONUS,
        TRAP
    }

    /// <summary>
    /// Names are used as strings elsewhere: CardGraphics loads "Textures/Cards/" plus the name and
    /// looks up the card's translation by it, so renaming a member changes both lookups.
    /// </summary>
    public enum CardSubType
    {
        NULL,
        EMPTY,
        CHARACTER_KNIGHT,
        CHARACTER_MAGE,
        CHARACTER_VIKING,
        CHARACTER_ROGUE,
        CHARACTER_VAMPIRE,
        CHARACTER_CACTUS,
        CHARACTER_THIEF,
        CHARACTER_BLACKSMITH,
        CHARACTER_ALCHEMIST,
        SKELETON,
        BAT_WITH_HEALING,
        PIG,
        MUSHROOM,
        BLUE_MONSTER,
        SPIDER,
        ZOMBIE_WITH_MASK,
        FLY,
        JELLYFISH,
        TREE,
        CACTUS,
        GOBLIN,
        CTHULHU,
        HEALTH_SMALL,
        HEALTH_LARGE,
        GRADUAL_HEALTH_INCREASE_SMALL,
        GRADUAL_HEALTH_INCREASE_LARGE,
        SWORD1,
        SWORD2,
        WAND_FIRE,
        WAND_ICE,
        BOMB,
        ROTATING_CANNON_1,
        ROTATING_CANNON_2_1,
        ROTATING_CANNON_2_2,
        POISON_BOTTLE_SMALL,
        POISON_BOTTLE_BIG,
        COIN_1,
        SHUFFLE,
        ORE,
        SKELETON_2,
        BAT_WITH_BOMB,
        HEADCRAB,
        MAGE_HEALING_SELF,
        SNAKE,
        STORM_BIG,
        FIRE_1,
        ICE_1,
        SMALL_ONE,
        SCAR_ZOMBIE,
        MOUSE,
        DYNAMITE,
        ROTATING_SPIKES_1,
        ROTATING_SPIKES_2_1,
        ROTATING_SPIKES_2_2,
        ROTATING_CANNON_3,
        MAGE_HEALING_OTHERS,
        ZOMBIE_BIG_AND_DECAYING,
        MOUTH,
        TREE2,
        CRYING_MAN,
        EVIL_POTION_TO_1_HP,
        NARROW_MOUTH,
        ZOMBIE_WITH_HEADCRAB,
        ZOMBIE_WITHOUT_HEADCRAB,
        KNIGHT_GREY,
        MOUTH_CORROSION,
        PHOENIX,
        PHOENIX_EGG,
        SKELETON_ZOMBIE,
        NINJA,
        FOLDING_SPIKES,
        ROTATING_SPIKES_3,
        EVIL_POTION_TO_HALF_HP,
        EVIL_POTION_MINUS_MAX,
        BAT_WITH_BLUE_POTION,
        KNIGHT_WITH_THE_SHIELD,
        OCTOSPHERE,
        BOMB_POISON,
        BOMB_GOOD,
        HURRICANE,
        PORTAL,
        EVIL_KNIGHT,
        EVIL_MAGE,
        EVIL_VIKING,
        EVIL_ROGUE,
        EVIL_VAMPIRE,
        EVIL_CACTUS,
        EVIL_THIEF,
        EVIL_BLACKSMITH,
        EVIL_ALCHEMIST,
        SKELETON_OLD,
        SKELETON_OLD_HORNS,
        NECROMANCER,
        JELLYFISH_2,
        PIG_DARK,
        MIMIC_CHEST,
        EYE_BIG,
        EYE_SMALL,
        HEALTH_OVER_LIMIT,
        TREE3,
        TREE4,
        TREE5,
        TREE6,
        WOODEN_TOTEM,
        JELLYFISH_WATER,
        BAT_ALBINO,
        BAT_WITH_BLINDNESS_POTION,
        FOLDING_SPIKES_POISONED,
        BLINDNESS_POTION_SMALL,
        BLINDNESS_POTION_BIG,
        FIRE_STORM_SPELL,
        SWORD_HEALING,
        SWORD_HURRICANE,
        WAND_FIRE_SPECIAL,
        SKELETON_OLD_2,
        SKELETON_OLD_HORNS_2,
        RUBY,
        SAPPHIRE,
    }

    /// <summary>
    /// Each of these four is classed as TRAP, and CardGraphics draws it with the bomb's timer
    /// appended, as in BOMB_2.
    /// </summary>
    public List<CardSubType> BombsList = new List<CardSubType>
    {
        CardSubType.BOMB, CardSubType.DYNAMITE, CardSubType.BOMB_POISON, CardSubType.BOMB_GOOD
    };
    /// <summary>
    /// GetCardTypeBasedOnSubType classes each of these as TRAP before its switch is reached.
    /// </summary>
    public List<CardSubType> listOfAllRotatingTraps = new List<CardSubType>
    {
        CardSubType.ROTATING_CANNON_1, CardSubType.ROTATING_CANNON_2_1, CardSubType.ROTATING_CANNON_2_2, CardSubType.ROTATING_CANNON_3,
        CardSubType.ROTATING_SPIKES_1, CardSubType.ROTATING_SPIKES_2_1, CardSubType.ROTATING_SPIKES_2_2, CardSubType.ROTATING_SPIKES_3
    };
    public List<CardSubType> listOfSkeletons = new List<CardSubType>
    {
        CardSubType.SKELETON, CardSubType.SKELETON_2, CardSubType.SKELETON_ZOMBIE, CardSubType.SKELETON_OLD,
        CardSubType.SKELETON_OLD_2, CardSubType.SKELETON_OLD_HORNS, CardSubType.SKELETON_OLD_HORNS_2
    };

    // the deck of this level, sorted by card type
    public Dictionary<CardType, List<CardSubType>> subTypesOfThisLevel = new Dictionary<CardType, List<CardSubType>>();

    /// <summary>
    /// The index is the character ID: 0 is the knight and 8 the alchemist.
    /// </summary>
    static readonly CardSubType[] characterSubTypes =
    {
        CardSubType.CHARACTER_KNIGHT, CardSubType.CHARACTER_MAGE, CardSubType.CHARACTER_VIKING,
        CardSubType.CHARACTER_ROGUE, CardSubType.CHARACTER_VAMPIRE, CardSubType.CHARACTER_CACTUS,
        CardSubType.CHARACTER_THIEF, CardSubType.CHARACTER_BLACKSMITH, CardSubType.CHARACTER_ALCHEMIST
    };

    LevelsData levelsData;
    LevelControl levelControl;

    void Awake()
    {
        levelsData = GetComponent<LevelsData>();
        levelControl = GetComponent<LevelControl>();
    }

    /// <summary>
    /// An id outside 0 to 8 throws IndexOutOfRangeException.
    /// </summary>
    public CardSubType GetCharacterSubTypeBasedOnID(int id)
    {
        return characterSubTypes[id];
    }

    /// <summary>
    /// Duplicates are kept: SKELETON, SWORD1, SKELETON gives ENEMY: [SKELETON, SKELETON] and
    /// WEAPON: [SWORD1]. A type the level lacks gets no key, so indexing the dictionary with it
    /// throws KeyNotFoundException.
    /// </summary>
    public void FillConnections(int level)
    {
        subTypesOfThisLevel.Clear();
        foreach (CardSubType subType in levelsData.GetAnArrayOfAvailableCardSubtypesForThisLevel(level))
        {
            CardType cardType = GetCardTypeBasedOnSubType(subType);
            if (!subTypesOfThisLevel.ContainsKey(cardType))
            {
                subTypesOfThisLevel[cardType] = new List<CardSubType>();
            }
            subTypesOfThisLevel[cardType].Add(subType);
        }
    }

    public CardType GetCardTypeBasedOnSubType(CardSubType subType)
    {
        // Checks run in order: the nine characters, then the bomb and rotating-trap lists, then
        // the switch, and anything unmatched becomes ENEMY. BOMB_GOOD is thus a TRAP, and a new
        // subtype that is listed nowhere becomes an enemy.
        if (System.Array.IndexOf(characterSubTypes, subType) >= 0)
        {
            return CardType.CHARACTER;
        }
        if (BombsList.Contains(subType) || listOfAllRotatingTraps.Contains(subType))
        {
            return CardType.TRAP;
        }

        switch (subType)
        {
            case CardSubType.NULL:
                return CardType.NULL;
            case CardSubType.HEALTH_SMALL:
            case CardSubType.HEALTH_LARGE:
            case CardSubType.HEALTH_OVER_LIMIT:
            case CardSubType.GRADUAL_HEALTH_INCREASE_SMALL:
            case CardSubType.GRADUAL_HEALTH_INCREASE_LARGE:
                return CardType.HEALTH;
            case CardSubType.SWORD1:
            case CardSubType.SWORD2:
            case CardSubType.SWORD_HEALING:
            case CardSubType.SWORD_HURRICANE:
            case CardSubType.WAND_FIRE:
            case CardSubType.WAND_ICE:
            case CardSubType.WAND_FIRE_SPECIAL:
                return CardType.WEAPON;
            case CardSubType.COIN_1:
                return CardType.COIN;
            // EMPTY, the blank that a used-up item leaves, also counts as a rare bonus.
            case CardSubType.EMPTY:
            case CardSubType.ORE:
            case CardSubType.RUBY:
            case CardSubType.SAPPHIRE:
                return CardType.RARE_BONUS;
            // what hurts or bewitches the one who steps on it
            case CardSubType.FOLDING_SPIKES:
            case CardSubType.FOLDING_SPIKES_POISONED:
            case CardSubType.POISON_BOTTLE_SMALL:
            case CardSubType.POISON_BOTTLE_BIG:
            case CardSubType.EVIL_POTION_TO_1_HP:
            case CardSubType.EVIL_POTION_TO_HALF_HP:
            case CardSubType.EVIL_POTION_MINUS_MAX:
            case CardSubType.BLINDNESS_POTION_SMALL:
            case CardSubType.BLINDNESS_POTION_BIG:
            case CardSubType.FIRE_STORM_SPELL:
            case CardSubType.HURRICANE:
            case CardSubType.PORTAL:
            case CardSubType.SHUFFLE:
                return CardType.TRAP;
        }
        return CardType.ENEMY; // every other subtype is an enemy
    }

    // what an enemy leaves when it is killed, besides gold
    CardSubType GetSubTypeThisEnemyCarries(CardSubType enemySubType)
    {
        switch (enemySubType)
        {
            case CardSubType.BAT_WITH_HEALING: return CardSubType.HEALTH_SMALL;
            case CardSubType.BAT_WITH_BOMB: return CardSubType.BOMB;
            case CardSubType.BAT_WITH_BLUE_POTION: return CardSubType.GRADUAL_HEALTH_INCREASE_SMALL;
            case CardSubType.BAT_WITH_BLINDNESS_POTION: return CardSubType.BLINDNESS_POTION_SMALL;
            case CardSubType.ZOMBIE_WITH_HEADCRAB: return CardSubType.HEADCRAB;
        }
        return CardSubType.NULL;
    }

    // a killed enemy or a used-up item turns in place into what it leaves
    public void ChangeCardDataOnReborn(CardData cardData)
    {
        CardType newType = CardType.RARE_BONUS;
        CardSubType newSubType = CardSubType.EMPTY;
        int newLevel = 0;

        if (cardData.cardType == CardType.ENEMY)
        {
            newSubType = GetSubTypeThisEnemyCarries(cardData.cardSubType);
            if (newSubType == CardSubType.NULL)
            {
                newSubType = CardSubType.COIN_1;
            }
            newType = GetCardTypeBasedOnSubType(newSubType);
            newLevel = cardData.cardLevel;
        }

        // Read before the change, which rebuilds the card at this cell, and added to the same
        // cardData's bonus after it.
        int goblinsGold = cardData.goblinsGold;
        levelControl.logicNewCard.ChangeCardAtThisLocation(cardData.row, cardData.column, newType, newSubType, newLevel, true);
        // Only an enemy that carries nothing becomes a coin, so the stolen gold is added only
        // then.
        if (newType == CardType.COIN)
        {
            cardData.bonus += goblinsGold; // a goblin leaves the gold it stole too
        }
    }
}
