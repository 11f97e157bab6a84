/*
 * Maps an integer game level to that level's tuning values: a maximum multiplier, a starting
 * difficulty, a starting weapon strength, a difficulty step and the set of card subtypes that may
 * appear. Each method is an independent switch over the level with no shared state, so the methods
 * can be called in any order and any number of times. Levels 1 to 9 have explicit entries, and
 * anything else, including 0 or negative numbers, falls to a per-method default. Adding a level
 * means adding a case to every method, because a level missing from one switch silently gets that
 * method's default.
 */
using UnityEngine;

/// <summary>
/// A MonoBehaviour with no fields, so each lookup depends only on its argument. Every method except
/// the static weapon-strength lookup needs a reference to a LevelsData component to be called.
/// </summary>
public class LevelsData : MonoBehaviour {

    /// <summary>
    /// Returns the highest multiplier allowed at the given level. The values do not only rise: they
    /// climb 1, 2, 3, 4 over levels 1 to 4, hold at 4 for level 5, then go 3, 4, 2, 2 for levels 6
    /// to 9. A later level can therefore allow less than an earlier one; for example, level 8 gives
    /// 2 while level 7 gives 4.
    /// </summary>
    public int GetMaxMultiplierBasedOnGameLevel(int gameLevel) {
        switch(gameLevel) {

            case 1: return 1;
            case 2: return 2;
            case 3: return 3;
            case 4: return 4;
            case 5: return 4;
            case 6: return 3;
            case 7: return 4;
            case 8: return 2;
            case 9: return 2;

            // Levels outside 1 to 9 get 1, the same as level 1, so this value alone cannot tell an
            // unknown level from level 1.
            default: return 1;

        }
    }


    /// <summary>
    /// Returns the difficulty a level starts at. Values run 5, 8, 14, 17, 18 for levels 1 to 5,
    /// drop back to 17 at level 6, return to 18 at level 7 and reach 21 at levels 8 and 9. Level 6
    /// therefore starts one point easier than level 5, even though its starting weapon strength is
    /// higher (14 against 12).
    /// </summary>
    public int GetStartingDifficultyBasedOnGameLevel(int gameLevel) {
        switch (gameLevel) {

            case 1: return 5;
            case 2: return 8;
            case 3: return 14;
            case 4: return 17;
            case 5: return 18;
            case 6: return 17;
            case 7: return 18;
            case 8: return 21;
            case 9: return 21;

            // Unlisted levels get 999, far outside the 5 to 21 range of levels 1 to 9.
            default: return 999;

        }
    }


    /// <summary>
    /// Static, unlike the other lookups here, so it can be called on the class without a component
    /// instance. Strength never drops from one listed level to the next: 3, 7, 10, 12, 12, 14, 14,
    /// 15, 15 for levels 1 to 9. Levels 4 and 5, 6 and 7, and 8 and 9 share their values.
    /// </summary>
    public static int GetStartingWeaponStrengthBasedOnGameLevel(int gameLevel) {
        switch (gameLevel) {

            case 1: return 3;
            case 2: return 7;
            case 3: return 10;
            case 4: return 12;
            case 5: return 12;
            case 6: return 14;
            case 7: return 14;
            case 8: return 15;
            case 9: return 15;

            // Levels outside 1 to 9 get 1, which is lower than level 1's 3.
            default: return 1;

        }
    }


    /// <summary>
    /// Returns a float step, while the starting difficulty above is an int. Both the single case
    /// and the fall-through return 2f, so every input currently yields 2f. To give a level its own
    /// step, add a case for it; without one, that level takes the 2f after the switch.
    /// </summary>
    public float GetDifficultyIncreaseStepBasedOnLevel(int gameLevel) {
        switch (gameLevel) {
            // Level 1's case returns the same 2f as the line after the switch, so removing it
            // would change nothing today. It is the place to change if level 1 alone should get a
            // different step.
            case 1: return 2f;
        }
        // Reached for every level except 1, including 0, negative numbers and levels above 9.
        return 2f;
    }


    /// <summary>
    /// Returns the card subtypes allowed at a level, with enemies first and items after. Each call
    /// allocates a fresh array, so a caller may reorder or change it without affecting other
    /// callers or later calls. The enemy/item split exists only as source comments, and the array
    /// holds no marker of where one group ends. Levels outside 1 to 9 return null rather than an
    /// empty array, so callers must check for null before reading Length or iterating. Every list
    /// here includes COIN_1, SWORD1, SWORD2, WAND_FIRE and WAND_ICE, and ends with ORE.
    /// </summary>
    public CARDS.CardSubType[] GetAnArrayOfAvailableCardSubtypesForThisLevel(int gameLevel) {

        switch (gameLevel) {
            // Level 1 has 13 enemy subtypes and 17 item subtypes, 30 in all. Later lists are
            // written out in full rather than built from this one, so a subtype added here does
            // not reach any other level.
            case 1: return (new CARDS.CardSubType[] {
                
                //ENEMY

                CARDS.CardSubType.SKELETON,
                CARDS.CardSubType.BAT_WITH_HEALING,
                CARDS.CardSubType.PIG,
                CARDS.CardSubType.MUSHROOM,
                CARDS.CardSubType.BLUE_MONSTER,
                CARDS.CardSubType.SPIDER,
                CARDS.CardSubType.ZOMBIE_WITH_MASK,
                CARDS.CardSubType.FLY,
                CARDS.CardSubType.JELLYFISH,
                CARDS.CardSubType.TREE,
                CARDS.CardSubType.CACTUS,
                CARDS.CardSubType.GOBLIN,
                CARDS.CardSubType.CTHULHU,

                //ITEMS

                CARDS.CardSubType.HEALTH_SMALL,
                CARDS.CardSubType.HEALTH_LARGE,
                CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL,
                CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE,
                CARDS.CardSubType.SWORD1,
                CARDS.CardSubType.SWORD2,
                CARDS.CardSubType.WAND_FIRE,
                CARDS.CardSubType.WAND_ICE,
                CARDS.CardSubType.BOMB,
                CARDS.CardSubType.ROTATING_CANNON_1,
                CARDS.CardSubType.ROTATING_CANNON_2_1,
                CARDS.CardSubType.ROTATING_CANNON_2_2,
                CARDS.CardSubType.POISON_BOTTLE_SMALL,
                CARDS.CardSubType.POISON_BOTTLE_BIG,
                CARDS.CardSubType.COIN_1,
                CARDS.CardSubType.SHUFFLE,
                CARDS.CardSubType.ORE,

            });
            // Level 2 keeps every level 1 subtype. It adds enemies such as SKELETON_2,
            // BAT_WITH_BOMB, SNAKE, STORM_BIG, FIRE_1 and ICE_1, plus the items DYNAMITE, the
            // three ROTATING_SPIKES variants and ROTATING_CANNON_3.
            case 2: return (new CARDS.CardSubType[] {

                //ENEMY

                CARDS.CardSubType.SKELETON,
                CARDS.CardSubType.SKELETON_2,
                CARDS.CardSubType.BAT_WITH_HEALING,
                CARDS.CardSubType.BAT_WITH_BOMB,
                CARDS.CardSubType.PIG,
                CARDS.CardSubType.MUSHROOM,
                CARDS.CardSubType.BLUE_MONSTER,
                CARDS.CardSubType.HEADCRAB,
                CARDS.CardSubType.MAGE_HEALING_SELF,
                CARDS.CardSubType.SNAKE,
                CARDS.CardSubType.SPIDER,
                CARDS.CardSubType.STORM_BIG,
                CARDS.CardSubType.ZOMBIE_WITH_MASK,
                CARDS.CardSubType.FLY,
                CARDS.CardSubType.JELLYFISH,
                CARDS.CardSubType.TREE,
                CARDS.CardSubType.FIRE_1,
                CARDS.CardSubType.ICE_1,
                CARDS.CardSubType.CACTUS,
                CARDS.CardSubType.SMALL_ONE,
                CARDS.CardSubType.SCAR_ZOMBIE,
                CARDS.CardSubType.MOUSE,
                CARDS.CardSubType.GOBLIN,
                CARDS.CardSubType.CTHULHU,

                //ITEMS

                CARDS.CardSubType.HEALTH_SMALL,
                CARDS.CardSubType.HEALTH_LARGE,
                CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL,
                CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE,
                CARDS.CardSubType.SWORD1,
                CARDS.CardSubType.SWORD2,
                CARDS.CardSubType.WAND_FIRE,
                CARDS.CardSubType.WAND_ICE,
                CARDS.CardSubType.BOMB,
                CARDS.CardSubType.DYNAMITE,
                CARDS.CardSubType.ROTATING_SPIKES_1,
                CARDS.CardSubType.ROTATING_SPIKES_2_1,
                CARDS.CardSubType.ROTATING_SPIKES_2_2,
                CARDS.CardSubType.ROTATING_CANNON_1,
                CARDS.CardSubType.ROTATING_CANNON_2_1,
                CARDS.CardSubType.ROTATING_CANNON_2_2,
                CARDS.CardSubType.ROTATING_CANNON_3,
                CARDS.CardSubType.POISON_BOTTLE_SMALL,
                CARDS.CardSubType.POISON_BOTTLE_BIG,
                CARDS.CardSubType.COIN_1,
                CARDS.CardSubType.SHUFFLE,
                CARDS.CardSubType.ORE,
            });
            // Level 3 keeps all of level 2. It adds MAGE_HEALING_OTHERS, ZOMBIE_BIG_AND_DECAYING,
            // MOUTH, TREE2 and CRYING_MAN as enemies, and EVIL_POTION_TO_1_HP as an item.
            case 3: return (new CARDS.CardSubType[] {

                //ENEMY

                CARDS.CardSubType.SKELETON,
                CARDS.CardSubType.SKELETON_2,
                CARDS.CardSubType.BAT_WITH_HEALING,
                CARDS.CardSubType.BAT_WITH_BOMB,
                CARDS.CardSubType.PIG,
                CARDS.CardSubType.MUSHROOM,
                CARDS.CardSubType.BLUE_MONSTER,
                CARDS.CardSubType.HEADCRAB,
                CARDS.CardSubType.MAGE_HEALING_OTHERS,
                CARDS.CardSubType.MAGE_HEALING_SELF,
                CARDS.CardSubType.SNAKE,
                CARDS.CardSubType.SPIDER,
                CARDS.CardSubType.STORM_BIG,
                CARDS.CardSubType.ZOMBIE_BIG_AND_DECAYING,
                CARDS.CardSubType.ZOMBIE_WITH_MASK,
                CARDS.CardSubType.FLY,
                CARDS.CardSubType.MOUTH,
                CARDS.CardSubType.JELLYFISH,
                CARDS.CardSubType.TREE,
                CARDS.CardSubType.TREE2,
                CARDS.CardSubType.FIRE_1,
                CARDS.CardSubType.ICE_1,
                CARDS.CardSubType.CRYING_MAN,
                CARDS.CardSubType.CACTUS,
                CARDS.CardSubType.SMALL_ONE,
                CARDS.CardSubType.SCAR_ZOMBIE,
                CARDS.CardSubType.MOUSE,
                CARDS.CardSubType.GOBLIN,
                CARDS.CardSubType.CTHULHU,

                //ITEMS

                CARDS.CardSubType.HEALTH_SMALL,
                CARDS.CardSubType.HEALTH_LARGE,
                CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL,
                CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE,
                CARDS.CardSubType.SWORD1,
                CARDS.CardSubType.SWORD2,
                CARDS.CardSubType.WAND_FIRE,
                CARDS.CardSubType.WAND_ICE,
                CARDS.CardSubType.BOMB,
                CARDS.CardSubType.DYNAMITE,
                CARDS.CardSubType.ROTATING_SPIKES_1,
                CARDS.CardSubType.ROTATING_SPIKES_2_1,
                CARDS.CardSubType.ROTATING_SPIKES_2_2,
                CARDS.CardSubType.ROTATING_CANNON_1,
                CARDS.CardSubType.ROTATING_CANNON_2_1,
                CARDS.CardSubType.ROTATING_CANNON_2_2,
                CARDS.CardSubType.ROTATING_CANNON_3,
                CARDS.CardSubType.POISON_BOTTLE_SMALL,
                CARDS.CardSubType.POISON_BOTTLE_BIG,
                CARDS.CardSubType.EVIL_POTION_TO_1_HP,
                CARDS.CardSubType.COIN_1,
                CARDS.CardSubType.SHUFFLE,
                CARDS.CardSubType.ORE,
            });
            // Level 4 is the first list that removes subtypes: SKELETON, STORM_BIG and MOUTH are
            // gone. It adds NARROW_MOUTH, ZOMBIE_WITH_HEADCRAB, ZOMBIE_WITHOUT_HEADCRAB,
            // KNIGHT_GREY, MOUTH_CORROSION, PHOENIX, PHOENIX_EGG, SKELETON_ZOMBIE and NINJA. It
            // also adds the items FOLDING_SPIKES, ROTATING_SPIKES_3, EVIL_POTION_TO_HALF_HP and
            // EVIL_POTION_MINUS_MAX.
            case 4: return (new CARDS.CardSubType[] {

                //ENEMY

                CARDS.CardSubType.SKELETON_2,
                CARDS.CardSubType.BAT_WITH_HEALING,
                CARDS.CardSubType.BAT_WITH_BOMB,
                CARDS.CardSubType.PIG,
                CARDS.CardSubType.MUSHROOM,
                CARDS.CardSubType.BLUE_MONSTER,
                CARDS.CardSubType.HEADCRAB,
                CARDS.CardSubType.MAGE_HEALING_OTHERS,
                CARDS.CardSubType.MAGE_HEALING_SELF,
                CARDS.CardSubType.SNAKE,
                CARDS.CardSubType.SPIDER,
                CARDS.CardSubType.NARROW_MOUTH,
                CARDS.CardSubType.ZOMBIE_BIG_AND_DECAYING,
                CARDS.CardSubType.ZOMBIE_WITH_HEADCRAB,
                CARDS.CardSubType.ZOMBIE_WITHOUT_HEADCRAB,
                CARDS.CardSubType.ZOMBIE_WITH_MASK,
                CARDS.CardSubType.KNIGHT_GREY,
                CARDS.CardSubType.FLY,
                CARDS.CardSubType.MOUTH_CORROSION,
                CARDS.CardSubType.JELLYFISH,
                CARDS.CardSubType.PHOENIX,
                CARDS.CardSubType.PHOENIX_EGG,
                CARDS.CardSubType.TREE,
                CARDS.CardSubType.TREE2,
                CARDS.CardSubType.FIRE_1,
                CARDS.CardSubType.ICE_1,
                CARDS.CardSubType.CRYING_MAN,
                CARDS.CardSubType.CACTUS,
                CARDS.CardSubType.SMALL_ONE,
                CARDS.CardSubType.SCAR_ZOMBIE,
                CARDS.CardSubType.MOUSE,
                CARDS.CardSubType.GOBLIN,
                CARDS.CardSubType.CTHULHU,
                CARDS.CardSubType.SKELETON_ZOMBIE,
                CARDS.CardSubType.NINJA,

                //ITEMS

                CARDS.CardSubType.HEALTH_SMALL,
                CARDS.CardSubType.HEALTH_LARGE,
                CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL,
                CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE,
                CARDS.CardSubType.SWORD1,
                CARDS.CardSubType.SWORD2,
                CARDS.CardSubType.WAND_FIRE,
                CARDS.CardSubType.WAND_ICE,
                CARDS.CardSubType.BOMB,
                CARDS.CardSubType.DYNAMITE,
                CARDS.CardSubType.FOLDING_SPIKES,
                CARDS.CardSubType.ROTATING_SPIKES_1,
                CARDS.CardSubType.ROTATING_SPIKES_2_1,
                CARDS.CardSubType.ROTATING_SPIKES_2_2,
                CARDS.CardSubType.ROTATING_SPIKES_3,
                CARDS.CardSubType.ROTATING_CANNON_1,
                CARDS.CardSubType.ROTATING_CANNON_2_1,
                CARDS.CardSubType.ROTATING_CANNON_2_2,
                CARDS.CardSubType.ROTATING_CANNON_3,
                CARDS.CardSubType.POISON_BOTTLE_SMALL,
                CARDS.CardSubType.POISON_BOTTLE_BIG,
                CARDS.CardSubType.EVIL_POTION_TO_1_HP,
                CARDS.CardSubType.EVIL_POTION_TO_HALF_HP,
                CARDS.CardSubType.EVIL_POTION_MINUS_MAX,
                CARDS.CardSubType.COIN_1,
                CARDS.CardSubType.SHUFFLE,
                CARDS.CardSubType.ORE,
            });
            // Compared with level 4, level 5 has BAT_WITH_BLUE_POTION instead of BAT_WITH_HEALING
            // and KNIGHT_WITH_THE_SHIELD instead of KNIGHT_GREY. It drops BLUE_MONSTER and
            // CRYING_MAN and adds OCTOSPHERE. Among items, BOMB and DYNAMITE give way to
            // BOMB_POISON and BOMB_GOOD, SHUFFLE and EVIL_POTION_MINUS_MAX are dropped, and
            // HURRICANE and PORTAL appear.
            case 5: return (new CARDS.CardSubType[] {

                //ENEMY

                CARDS.CardSubType.SKELETON_2,
                CARDS.CardSubType.BAT_WITH_BLUE_POTION,
                CARDS.CardSubType.BAT_WITH_BOMB,
                CARDS.CardSubType.PIG,
                CARDS.CardSubType.MUSHROOM,
                CARDS.CardSubType.HEADCRAB,
                CARDS.CardSubType.MAGE_HEALING_OTHERS,
                CARDS.CardSubType.MAGE_HEALING_SELF,
                CARDS.CardSubType.SNAKE,
                CARDS.CardSubType.SPIDER,
                CARDS.CardSubType.NARROW_MOUTH,
                CARDS.CardSubType.ZOMBIE_BIG_AND_DECAYING,
                CARDS.CardSubType.ZOMBIE_WITH_HEADCRAB,
                CARDS.CardSubType.ZOMBIE_WITHOUT_HEADCRAB,
                CARDS.CardSubType.ZOMBIE_WITH_MASK,
                CARDS.CardSubType.KNIGHT_WITH_THE_SHIELD,
                CARDS.CardSubType.OCTOSPHERE,
                CARDS.CardSubType.FLY,
                CARDS.CardSubType.MOUTH_CORROSION,
                CARDS.CardSubType.JELLYFISH,
                CARDS.CardSubType.PHOENIX,
                CARDS.CardSubType.PHOENIX_EGG,
                CARDS.CardSubType.TREE,
                CARDS.CardSubType.TREE2,
                CARDS.CardSubType.FIRE_1,
                CARDS.CardSubType.ICE_1,
                CARDS.CardSubType.CACTUS,
                CARDS.CardSubType.SMALL_ONE,
                CARDS.CardSubType.SCAR_ZOMBIE,
                CARDS.CardSubType.MOUSE,
                CARDS.CardSubType.GOBLIN,
                CARDS.CardSubType.CTHULHU,
                CARDS.CardSubType.SKELETON_ZOMBIE,
                CARDS.CardSubType.NINJA,

                //ITEMS

                CARDS.CardSubType.HEALTH_SMALL,
                CARDS.CardSubType.HEALTH_LARGE,
                CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL,
                CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE,
                CARDS.CardSubType.SWORD1,
                CARDS.CardSubType.SWORD2,
                CARDS.CardSubType.WAND_FIRE,
                CARDS.CardSubType.WAND_ICE,
                CARDS.CardSubType.BOMB_POISON,
                CARDS.CardSubType.BOMB_GOOD,
                CARDS.CardSubType.FOLDING_SPIKES,
                CARDS.CardSubType.ROTATING_SPIKES_1,
                CARDS.CardSubType.ROTATING_SPIKES_2_1,
                CARDS.CardSubType.ROTATING_SPIKES_2_2,
                CARDS.CardSubType.ROTATING_SPIKES_3,
                CARDS.CardSubType.ROTATING_CANNON_1,
                CARDS.CardSubType.ROTATING_CANNON_2_1,
                CARDS.CardSubType.ROTATING_CANNON_2_2,
                CARDS.CardSubType.ROTATING_CANNON_3,
                CARDS.CardSubType.POISON_BOTTLE_SMALL,
                CARDS.CardSubType.POISON_BOTTLE_BIG,
                CARDS.CardSubType.EVIL_POTION_TO_1_HP,
                CARDS.CardSubType.EVIL_POTION_TO_HALF_HP,
                CARDS.CardSubType.COIN_1,
                CARDS.CardSubType.HURRICANE,
                CARDS.CardSubType.PORTAL,
                CARDS.CardSubType.ORE,
            });
            // Level 6 lists exactly the same subtypes, in the same order, as level 5. Between
            // these two levels only the multiplier (4 to 3), the starting difficulty (18 to 17)
            // and the starting weapon strength (12 to 14) change. Editing one of the two lists
            // does not update the other.
            case 6: return (new CARDS.CardSubType[] {

                //ENEMY

                CARDS.CardSubType.SKELETON_2,
                CARDS.CardSubType.BAT_WITH_BLUE_POTION,
                CARDS.CardSubType.BAT_WITH_BOMB,
                CARDS.CardSubType.PIG,
                CARDS.CardSubType.MUSHROOM,
                CARDS.CardSubType.HEADCRAB,
                CARDS.CardSubType.MAGE_HEALING_OTHERS,
                CARDS.CardSubType.MAGE_HEALING_SELF,
                CARDS.CardSubType.SNAKE,
                CARDS.CardSubType.SPIDER,
                CARDS.CardSubType.NARROW_MOUTH,
                CARDS.CardSubType.ZOMBIE_BIG_AND_DECAYING,
                CARDS.CardSubType.ZOMBIE_WITH_HEADCRAB,
                CARDS.CardSubType.ZOMBIE_WITHOUT_HEADCRAB,
                CARDS.CardSubType.ZOMBIE_WITH_MASK,
                CARDS.CardSubType.KNIGHT_WITH_THE_SHIELD,
                CARDS.CardSubType.OCTOSPHERE,
                CARDS.CardSubType.FLY,
                CARDS.CardSubType.MOUTH_CORROSION,
                CARDS.CardSubType.JELLYFISH,
                CARDS.CardSubType.PHOENIX,
                CARDS.CardSubType.PHOENIX_EGG,
                CARDS.CardSubType.TREE,
                CARDS.CardSubType.TREE2,
                CARDS.CardSubType.FIRE_1,
                CARDS.CardSubType.ICE_1,
                CARDS.CardSubType.CACTUS,
                CARDS.CardSubType.SMALL_ONE,
                CARDS.CardSubType.SCAR_ZOMBIE,
                CARDS.CardSubType.MOUSE,
                CARDS.CardSubType.GOBLIN,
                CARDS.CardSubType.CTHULHU,
                CARDS.CardSubType.SKELETON_ZOMBIE,
                CARDS.CardSubType.NINJA,

                //ITEMS

                CARDS.CardSubType.HEALTH_SMALL,
                CARDS.CardSubType.HEALTH_LARGE,
                CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL,
                CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE,
                CARDS.CardSubType.SWORD1,
                CARDS.CardSubType.SWORD2,
                CARDS.CardSubType.WAND_FIRE,
                CARDS.CardSubType.WAND_ICE,
                CARDS.CardSubType.BOMB_POISON,
                CARDS.CardSubType.BOMB_GOOD,
                CARDS.CardSubType.FOLDING_SPIKES,
                CARDS.CardSubType.ROTATING_SPIKES_1,
                CARDS.CardSubType.ROTATING_SPIKES_2_1,
                CARDS.CardSubType.ROTATING_SPIKES_2_2,
                CARDS.CardSubType.ROTATING_SPIKES_3,
                CARDS.CardSubType.ROTATING_CANNON_1,
                CARDS.CardSubType.ROTATING_CANNON_2_1,
                CARDS.CardSubType.ROTATING_CANNON_2_2,
                CARDS.CardSubType.ROTATING_CANNON_3,
                CARDS.CardSubType.POISON_BOTTLE_SMALL,
                CARDS.CardSubType.POISON_BOTTLE_BIG,
                CARDS.CardSubType.EVIL_POTION_TO_1_HP,
                CARDS.CardSubType.EVIL_POTION_TO_HALF_HP,
                CARDS.CardSubType.COIN_1,
                CARDS.CardSubType.HURRICANE,
                CARDS.CardSubType.PORTAL,
                CARDS.CardSubType.ORE,
            });
            // Level 7 brings back SKELETON and BLUE_MONSTER and adds the nine EVIL_ enemies from
            // EVIL_KNIGHT to EVIL_ALCHEMIST. It leaves out many level 6 enemies, such as PHOENIX,
            // NINJA and every ZOMBIE_ subtype. Its items hold BOMB, BOMB_POISON and DYNAMITE
            // together, with no BOMB_GOOD or PORTAL, and SHUFFLE returns alongside HURRICANE.
            case 7: return (new CARDS.CardSubType[] {

                //ENEMY

                CARDS.CardSubType.SKELETON,
                CARDS.CardSubType.SKELETON_2,
                CARDS.CardSubType.BAT_WITH_BLUE_POTION,
                CARDS.CardSubType.BAT_WITH_BOMB,
                CARDS.CardSubType.PIG,
                CARDS.CardSubType.MUSHROOM,
                CARDS.CardSubType.FIRE_1,
                CARDS.CardSubType.ICE_1,
                CARDS.CardSubType.BLUE_MONSTER,
                CARDS.CardSubType.HEADCRAB,
                CARDS.CardSubType.MAGE_HEALING_OTHERS,
                CARDS.CardSubType.MAGE_HEALING_SELF,
                CARDS.CardSubType.SNAKE,
                CARDS.CardSubType.SPIDER,
                CARDS.CardSubType.SMALL_ONE,
                CARDS.CardSubType.SCAR_ZOMBIE,
                CARDS.CardSubType.MOUSE,
                CARDS.CardSubType.TREE,
                CARDS.CardSubType.TREE2,
                CARDS.CardSubType.EVIL_KNIGHT,
                CARDS.CardSubType.EVIL_MAGE,
                CARDS.CardSubType.EVIL_VIKING,
                CARDS.CardSubType.EVIL_ROGUE,
                CARDS.CardSubType.EVIL_VAMPIRE,
                CARDS.CardSubType.EVIL_CACTUS,
                CARDS.CardSubType.EVIL_THIEF,
                CARDS.CardSubType.EVIL_BLACKSMITH,
                CARDS.CardSubType.EVIL_ALCHEMIST,
                

                //ITEMS

                CARDS.CardSubType.HEALTH_SMALL,
                CARDS.CardSubType.HEALTH_LARGE,
                CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL,
                CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE,
                CARDS.CardSubType.SWORD1,
                CARDS.CardSubType.SWORD2,
                CARDS.CardSubType.WAND_FIRE,
                CARDS.CardSubType.WAND_ICE,
                CARDS.CardSubType.BOMB,
                CARDS.CardSubType.BOMB_POISON,
                CARDS.CardSubType.DYNAMITE,
                CARDS.CardSubType.FOLDING_SPIKES,
                CARDS.CardSubType.ROTATING_SPIKES_1,
                CARDS.CardSubType.ROTATING_SPIKES_2_1,
                CARDS.CardSubType.ROTATING_SPIKES_2_2,
                CARDS.CardSubType.ROTATING_SPIKES_3,
                CARDS.CardSubType.ROTATING_CANNON_1,
                CARDS.CardSubType.ROTATING_CANNON_2_1,
                CARDS.CardSubType.ROTATING_CANNON_2_2,
                CARDS.CardSubType.ROTATING_CANNON_3,
                CARDS.CardSubType.POISON_BOTTLE_SMALL,
                CARDS.CardSubType.POISON_BOTTLE_BIG,
                CARDS.CardSubType.EVIL_POTION_TO_1_HP,
                CARDS.CardSubType.EVIL_POTION_TO_HALF_HP,
                CARDS.CardSubType.COIN_1,
                CARDS.CardSubType.SHUFFLE,
                CARDS.CardSubType.HURRICANE,
                CARDS.CardSubType.ORE,
            });
            // Level 8 uses its own enemy set of eight subtypes, none of which appears in any other
            // list here. Its items have HEALTH_OVER_LIMIT in place of HEALTH_SMALL and
            // HEALTH_LARGE.
            case 8: return (new CARDS.CardSubType[] {

                //ENEMY

                CARDS.CardSubType.SKELETON_OLD,
                CARDS.CardSubType.SKELETON_OLD_HORNS,
                CARDS.CardSubType.NECROMANCER,
                CARDS.CardSubType.JELLYFISH_2,
                CARDS.CardSubType.PIG_DARK,
                CARDS.CardSubType.MIMIC_CHEST,
                CARDS.CardSubType.EYE_BIG,
                CARDS.CardSubType.EYE_SMALL,

                //ITEMS

                CARDS.CardSubType.HEALTH_OVER_LIMIT,
                CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL,
                CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE,
                CARDS.CardSubType.SWORD1,
                CARDS.CardSubType.SWORD2,
                CARDS.CardSubType.WAND_FIRE,
                CARDS.CardSubType.WAND_ICE,
                CARDS.CardSubType.BOMB,
                CARDS.CardSubType.BOMB_POISON,
                CARDS.CardSubType.DYNAMITE,
                CARDS.CardSubType.FOLDING_SPIKES,
                CARDS.CardSubType.ROTATING_CANNON_2_1,
                CARDS.CardSubType.ROTATING_CANNON_2_2,
                CARDS.CardSubType.ROTATING_CANNON_3,
                CARDS.CardSubType.POISON_BOTTLE_BIG,
                CARDS.CardSubType.EVIL_POTION_TO_1_HP,
                CARDS.CardSubType.EVIL_POTION_TO_HALF_HP,
                CARDS.CardSubType.COIN_1,
                CARDS.CardSubType.SHUFFLE,
                CARDS.CardSubType.HURRICANE,
                CARDS.CardSubType.ORE,
            });
            // Level 9 builds its enemy set from TREE through TREE6 plus WOODEN_TOTEM,
            // JELLYFISH_WATER, BAT_ALBINO and BAT_WITH_BLINDNESS_POTION. It is the only list with
            // FOLDING_SPIKES_POISONED, the two BLINDNESS_POTION items and FIRE_STORM_SPELL, and it
            // has no GRADUAL_HEALTH_INCREASE items.
            case 9: return (new CARDS.CardSubType[] {

                //ENEMY

                CARDS.CardSubType.TREE,
                CARDS.CardSubType.TREE2,
                CARDS.CardSubType.TREE3,
                CARDS.CardSubType.TREE4,
                CARDS.CardSubType.TREE5,
                CARDS.CardSubType.TREE6,
                CARDS.CardSubType.WOODEN_TOTEM,
                CARDS.CardSubType.JELLYFISH_WATER,
                CARDS.CardSubType.BAT_ALBINO,
                CARDS.CardSubType.BAT_WITH_BLINDNESS_POTION,

                //ITEMS

                CARDS.CardSubType.HEALTH_LARGE,
                CARDS.CardSubType.HEALTH_SMALL,
                CARDS.CardSubType.SWORD1,
                CARDS.CardSubType.SWORD2,
                CARDS.CardSubType.WAND_FIRE,
                CARDS.CardSubType.WAND_ICE,
                CARDS.CardSubType.BOMB,
                CARDS.CardSubType.FOLDING_SPIKES_POISONED,
                CARDS.CardSubType.BLINDNESS_POTION_SMALL,
                CARDS.CardSubType.BLINDNESS_POTION_BIG,
                CARDS.CardSubType.ROTATING_CANNON_2_1,
                CARDS.CardSubType.ROTATING_CANNON_2_2,
                CARDS.CardSubType.POISON_BOTTLE_SMALL,
                CARDS.CardSubType.EVIL_POTION_TO_1_HP,
                CARDS.CardSubType.EVIL_POTION_TO_HALF_HP,
                CARDS.CardSubType.COIN_1,
                CARDS.CardSubType.FIRE_STORM_SPELL,
                CARDS.CardSubType.ORE,
            });
        }
        // Reached for any level other than 1 to 9, so null, not an empty array, is what a caller
        // sees for an unknown level.
        return null;
    }
}
