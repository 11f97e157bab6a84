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

    public List<CardSubType> BombsList = new List<CardSubType>();
    public List<CardSubType> listOfAllRotatingTraps = new List<CardSubType>();
    public List<CardSubType> listOfSkeletons = new List<CardSubType>();

    public CardSubType GetCharacterSubTypeBasedOnID(int id)
    {
        throw new System.NotImplementedException();
    }

    public void FillConnections(int level)
    {
        throw new System.NotImplementedException();
    }

    public void ChangeCardDataOnReborn(CardData cardData)
    {
        throw new System.NotImplementedException();
    }
}
