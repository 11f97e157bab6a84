/*
 * Holds one board card's position, type, combat values and timed effects, which the collision
 * logic reads and changes while card objects display it. ChangeTo rewrites the card in place and
 * resets every value except its position and, when asked, its age. References to the same object
 * therefore stay valid after the change.
 */
using System.Collections.Generic;

// the data of one card on the board
public class CardData
{
    /// <summary>
    /// A card carries one effect at a time: setting a new one replaces the old, although each
    /// effect keeps its own timer.
    /// </summary>
    public enum CardCurrentEffect
    {
        NULL,
        POISONED,
        BURNING,
        HEALING
    }

    public int row, column;
    public CARDS.CardType cardType;
    public CARDS.CardSubType cardSubType;
    public int health, maxHealth;
    /// <summary>
    /// An item's worth: a weapon's attack, a healing potion's amount or a coin's gold.
    /// </summary>
    public int bonus;
    public int cardLevel;

    // the character's weapon
    public int mainWeaponAttackValue;
    /// <summary>
    /// mainWeaponAttackValue 0 means no weapon. Each hit lowers it, and the type becomes NULL when
    /// the weapon breaks.
    /// </summary>
    public CARDS.CardSubType weaponSubTypeInPosession = CARDS.CardSubType.NULL;

    public CardCurrentEffect currentEffect = CardCurrentEffect.NULL;
    public int poisonTimer, burningTimer, healingTimer;
    public bool wasPoisonedOnThisStep, startedBurningOnThisStep, startedHealingOverTimeOnThisStep;

    public int bombTimer;
    public bool trapSpikesAreActive;
    public List<LevelControl.Direction> trapDirectionsList = new List<LevelControl.Direction>();
    public int cardRotationInDegrees;
    public bool spiderIsHidden;
    public int goblinsGold;
    public int goblinNumberOfSuccessfulRoberies;
    public int thisCardAgeInSteps;

    // turns this card in place into a new card: the card object on the board keeps showing this data
    public void ChangeTo(CARDS.CardType newCardType, CARDS.CardSubType newCardSubType, int newCardLevel, bool keepAge)
    {
        cardType = newCardType;
        cardSubType = newCardSubType;
        cardLevel = newCardLevel;
        health = maxHealth = bonus = 0;
        mainWeaponAttackValue = 0;
        weaponSubTypeInPosession = CARDS.CardSubType.NULL;
        currentEffect = CardCurrentEffect.NULL;
        poisonTimer = burningTimer = healingTimer = 0;
        wasPoisonedOnThisStep = startedBurningOnThisStep = startedHealingOverTimeOnThisStep = false;
        bombTimer = 0;
        trapSpikesAreActive = false;
        // Cleared rather than replaced, so the same list object stays on the card.
        trapDirectionsList.Clear();
        cardRotationInDegrees = 0;
        spiderIsHidden = false;
        goblinsGold = goblinNumberOfSuccessfulRoberies = 0;
        // keepAge lets a transformed card go on counting steps from its old age.
        if (!keepAge)
        {
            thisCardAgeInSteps = 0;
        }
    }
}
