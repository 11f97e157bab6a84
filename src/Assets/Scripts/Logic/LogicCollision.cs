/*
 * Resolves the character moving onto a neighbouring card. A weapon strike on an enemy leaves the
 * character where it is. Every other card is fought, taken or triggered and then replaced by the
 * character, which pulls the cards behind it one cell along and leaves a new card at the far end.
 * Each change is applied to the CardData at once and only queued as an animation on Graphics1,
 * mostly with moveDelay, so the hit shows before the move. Initiate must run before any other call
 * because it fetches the sibling components every method uses. Subclasses change potion strength,
 * weapon pickup, kill rewards and clashes through the virtual methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// what happens when the character moves onto a card; the base of the nine characters
public class LogicCollision : MonoBehaviour
{
    protected Graphics1 graphics;
    protected Sound sound;
    protected LogicHelperMethods logicHelperMethods;
    protected LevelControl levelControl;

    // the blacksmith's stack of spare weapons, shown beside the battle's bottom panel
    protected CardData[] weaponArray = new CardData[2];

    const float moveDelay = 0.2f; // the hit or the effect plays first, then the cards move
    /// <summary>
    /// The wait before the after-collision logic runs when the character strikes without moving.
    /// </summary>
    const float clashWithoutMoveTime = 0.5f;
    /// <summary>
    /// How many moves a fire hit keeps an enemy burning.
    /// </summary>
    const int burningMoves = 3;
    const int bigCardMultiplier = 2; // big and large potions, dynamite

    public void Initiate()
    {
        graphics = GetComponent<Graphics1>();
        sound = GetComponent<Sound>();
        logicHelperMethods = GetComponent<LogicHelperMethods>();
        levelControl = GetComponent<LevelControl>();
    }

    // a card next to the character; a fight too strong for it is still its choice (LevelControl drops one only from the queue)
    public bool CanClashWithThisCard(CardData characterCard, CardData otherCard)
    {
        // False for null, or when no direction links the two cards.
        return otherCard != null && logicHelperMethods.GetDirectionInWhichCard1CanAttackCard2(characterCard, otherCard) != LevelControl.Direction.NULL;
    }

    public void ClashCardsData(CardData characterCard, CardData otherCard)
    {
        levelControl.gameState = LevelControl.GameState.MOVING;
        LevelControl.cardDataInQueToInteract = null;
        graphics.RefreshAllCardsFrames();
        // Taken before anything moves, while the two cards are still side by side.
        LevelControl.Direction direction = logicHelperMethods.GetDirectionInWhichCard1CanAttackCard2(characterCard, otherCard);
        // Saved now because taking or triggering the card can rebirth it as another subtype, and
        // the shuffle test below needs the original.
        CARDS.CardSubType otherSubType = otherCard.cardSubType;

        // a weapon strikes the enemy and the character stays where it is
        if (otherCard.cardType == CARDS.CardType.ENEMY && characterCard.mainWeaponAttackValue > 0)
        {
            // A wand goes through the blast path, which can set the target burning, and any other
            // weapon through the sword path. Both return early and skip the move.
            if (IsWand(characterCard.weaponSubTypeInPosession))
            {
                ClashWithEnemyWithMace(characterCard, otherCard, direction, 0);
            }
            else
            {
                ClashWithEnemyWithSword(characterCard, otherCard, 0, direction);
            }
            // No move happens here, so FinishClashing isn't called. The after-collision logic
            // starts once the hit has had time to play.
            StartCoroutine(DoAfterCollisionLogicAfterDelay(clashWithoutMoveTime));
            return;
        }

        switch (otherCard.cardType)
        {
            case CARDS.CardType.ENEMY:
                // no weapon: the character's health pays
                HurtCharacter(characterCard, otherCard.health, 0, direction);
                // The damage is the enemy's whole health: health 10 against an enemy of 4 leaves 6
                // and earns the kill reward. Against an enemy of 12 the character is left at 0 and
                // gets no reward, yet the move below still happens.
                if (characterCard.health > 0)
                {
                    CharacterKilledEnemy(characterCard, otherCard, 0);
                }
                break;
            case CARDS.CardType.WEAPON:
                TakeWeapon(characterCard, otherCard);
                break;
            case CARDS.CardType.HEALTH:
                // A gradual potion adds no health now: healingTimer takes its strength and the
                // HEALING effect replaces any current one.
                if (otherSubType == CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL || otherSubType == CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE)
                {
                    characterCard.currentEffect = CardData.CardCurrentEffect.HEALING;
                    characterCard.healingTimer = GetPotionStrength(otherCard);
                    characterCard.startedHealingOverTimeOnThisStep = true;
                    graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.HEALING_EFFECT));
                }
                else
                {
                    // Only HEALTH_OVER_LIMIT may lift health above maxHealth.
                    Heal(characterCard, GetPotionStrength(otherCard), otherSubType == CARDS.CardSubType.HEALTH_OVER_LIMIT);
                }
                break;
            case CARDS.CardType.COIN:
            case CARDS.CardType.RARE_BONUS:
                // The amount is the card's bonus; the subtype only chooses the sound.
                TakeGold(otherCard.bonus, otherSubType);
                break;
            case CARDS.CardType.TRAP:
                SpringTrap(characterCard, otherCard, direction);
                break;
        }

        // Runs for every card type, so the character always ends in the clashed card's cell, and
        // that card's object is removed even when the card exploded or changed.
        MoveCharacterIntoThisCard(characterCard, otherCard, direction);
        // The shuffle comes after the move so that the character's new cell is already final.
        if (otherSubType == CARDS.CardSubType.SHUFFLE)
        {
            ShuffleCards(characterCard);
        }
        levelControl.FinishClashing();
    }

    IEnumerator DoAfterCollisionLogicAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        levelControl.DoAfterCollisionLogicDoesItsThingAndAllMovementStops();
    }

    bool IsWand(CARDS.CardSubType weaponSubType)
    {
        return weaponSubType == CARDS.CardSubType.WAND_FIRE || weaponSubType == CARDS.CardSubType.WAND_ICE || weaponSubType == CARDS.CardSubType.WAND_FIRE_SPECIAL;
    }

    void SpringTrap(CardData characterCard, CardData trapCard, LevelControl.Direction direction)
    {
        LogicData logicData = levelControl.logicData;
        CARDS cards = levelControl.cards;
        int damageDealt = 0;

        // A bomb explodes with its health as strength, and nothing else in this method runs.
        if (cards.BombsList.Contains(trapCard.cardSubType))
        {
            ExplodeCard(trapCard, trapCard.health);
            return;
        }
        // a rotating trap shoots or stabs every way it points, the character too if it points at it
        foreach (LevelControl.Direction trapDirection in trapCard.trapDirectionsList)
        {
            CardData target = logicHelperMethods.GetCardInThisDirectionFromThisCard(trapCard, trapDirection);
            if (target != null)
            {
                // The trap's health is the damage sent in each direction it points.
                CardGotAttackedFromDistance(trapCard.cardSubType, target, trapCard.health, ref damageDealt, trapDirection, 0, false);
            }
        }

        switch (trapCard.cardSubType)
        {
            case CARDS.CardSubType.FOLDING_SPIKES:
            case CARDS.CardSubType.FOLDING_SPIKES_POISONED:
                // Folded spikes do nothing. Active spikes hurt by the trap's health, and the
                // poisoned kind also poisons for that many moves.
                if (trapCard.trapSpikesAreActive)
                {
                    HurtCharacter(characterCard, trapCard.health, 0, direction);
                    if (trapCard.cardSubType == CARDS.CardSubType.FOLDING_SPIKES_POISONED)
                    {
                        Poison(characterCard, trapCard.health);
                    }
                }
                break;
            case CARDS.CardSubType.POISON_BOTTLE_SMALL:
            case CARDS.CardSubType.POISON_BOTTLE_BIG:
                Poison(characterCard, GetPotionStrength(trapCard));
                break;
            case CARDS.CardSubType.EVIL_POTION_TO_1_HP:
                ChangeCharacterHealth(characterCard, 1, characterCard.maxHealth);
                break;
            case CARDS.CardSubType.EVIL_POTION_TO_HALF_HP:
                // Halved with rounding down but never below 1: 7 becomes 3 and 1 stays 1.
                ChangeCharacterHealth(characterCard, Mathf.Max(1, characterCard.health / 2), characterCard.maxHealth);
                break;
            case CARDS.CardSubType.EVIL_POTION_MINUS_MAX:
                // Max health drops by the trap's health but not below 1, and health is cut to fit:
                // max 10, health 8 and trap 4 give 6 of 6.
                int maxHealth = Mathf.Max(1, characterCard.maxHealth - trapCard.health);
                ChangeCharacterHealth(characterCard, Mathf.Min(characterCard.health, maxHealth), maxHealth);
                break;
            case CARDS.CardSubType.BLINDNESS_POTION_SMALL:
            case CARDS.CardSubType.BLINDNESS_POTION_BIG:
                // Every card gets a visual refresh so blindness shows on the whole board at once.
                logicData.characterIsBlind = true;
                logicData.blindnessTimer = GetPotionStrength(trapCard);
                foreach (CardData cardData in logicData.cardsDataArray)
                {
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.REFRESH_VISUALS));
                }
                break;
            // the rows are swept or burnt after the move: any row but the one the character steps into
            case CARDS.CardSubType.HURRICANE:
                logicData.hurricaneRow = GetRandomRowExceptThisOne(trapCard.row);
                break;
            case CARDS.CardSubType.FIRE_STORM_SPELL:
                logicData.fireStormRow = GetRandomRowExceptThisOne(trapCard.row);
                break;
            case CARDS.CardSubType.PORTAL:
                // Only sets a flag here; the move below still runs.
                logicData.newRoom = true;
                break;
        }
    }

    int GetRandomRowExceptThisOne(int row)
    {
        // The integer Random.Range leaves out its top value, giving 0 to rowWidth - 2. Picks at or
        // above row shift up by one, so row itself is never returned. Example: width 4 and row 1
        // map the picks 0, 1, 2 to 0, 2, 3.
        int randomRow = Random.Range(0, levelControl.logicData.rowWidth - 1);
        return randomRow >= row ? randomRow + 1 : randomRow;
    }

    // the character goes into the card's cell, the cards behind it follow one cell along, and a new card of the level fills the freed end
    void MoveCharacterIntoThisCard(CardData characterCard, CardData otherCard, LevelControl.Direction direction)
    {
        LogicData logicData = levelControl.logicData;
        // Two clockwise turns give the opposite direction, the line of cards behind the character.
        LevelControl.Direction back = logicHelperMethods.GetNewDirectionClockwise(logicHelperMethods.GetNewDirectionClockwise(direction));
        CardData follower = logicHelperMethods.GetCardInThisDirectionFromThisCard(characterCard, back);
        // The character's old cell is the first free cell to fill.
        int freeRow = characterCard.row;
        int freeColumn = characterCard.column;

        GameObject otherCardObject = null;
        // Finds the board object that displays the entered card by comparing data references.
        foreach (GameObject cardObject in Graphics1.cardsGameObjectList)
        {
            if (cardObject.GetComponent<CardGraphics>().thisCardData == otherCard)
            {
                otherCardObject = cardObject;
            }
        }
        // Taken out of the list before its dying animation, so later searches of the list no
        // longer find it.
        Graphics1.cardsGameObjectList.Remove(otherCardObject);
        otherCardObject.GetComponent<CardGraphics>().AnimateCardDying(moveDelay);
        PutCardInThisCell(characterCard, otherCard.row, otherCard.column);

        // Each follower steps into the cell freed before it, and its own cell becomes the free
        // one; the chain stops at the first missing card. Example: a character in column 2 moving
        // right pulls the cards in columns 1 and 0 to 2 and 1, and column 0 is left for the new
        // card.
        while (follower != null)
        {
            CardData nextFollower = logicHelperMethods.GetCardInThisDirectionFromThisCard(follower, back);
            int row = follower.row;
            int column = follower.column;
            PutCardInThisCell(follower, freeRow, freeColumn);
            freeRow = row;
            freeColumn = column;
            follower = nextFollower;
        }

        // A blank CardData holds the last free cell until ChangeCardAtThisLocation turns it into a
        // new card.
        logicData.lastCreatedCardData = new CardData { row = freeRow, column = freeColumn };
        logicData.cardsDataArray[freeRow, freeColumn] = logicData.lastCreatedCardData;
        levelControl.logicNewCard.ChangeCardAtThisLocation(freeRow, freeColumn, CARDS.CardType.NULL, CARDS.CardSubType.NULL, 0, false);
    }

    void PutCardInThisCell(CardData cardData, int row, int column)
    {
        // Position and board array are updated together, so cardsDataArray[row, column] always
        // holds the card whose row and column match.
        cardData.row = row;
        cardData.column = column;
        levelControl.logicData.cardsDataArray[row, column] = cardData;
        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.MOVE, moveDelay));
    }

    // every card but the character changes places
    void ShuffleCards(CardData characterCard)
    {
        List<CardData> cardsToShuffle = new List<CardData>();
        foreach (CardData cardData in levelControl.logicData.cardsDataArray)
        {
            if (cardData != characterCard)
            {
                cardsToShuffle.Add(cardData);
            }
        }
        // This is a Fisher–Yates shuffle: each card swaps with a random card at or before it,
        // since Random.Range(0, i + 1) can return i. The character never moves.
        for (int i = cardsToShuffle.Count - 1; i > 0; i--)
        {
            logicHelperMethods.SwapTwoCards(cardsToShuffle[i], cardsToShuffle[Random.Range(0, i + 1)], moveDelay);
        }
    }

    public virtual void ClashWithEnemyWithSword(CardData characterCard, CardData otherCard, float delay, LevelControl.Direction directionInWhichCharacterCardAttacked)
    {
        // MOUTH_CORROSION wears the whole weapon away whatever the hit.
        bool acid = otherCard.cardSubType == CARDS.CardSubType.MOUTH_CORROSION;
        // Both the hit and the wear are capped by the enemy's health. Attack 7 against health 4
        // hits for 4 and leaves the weapon at 3. Attack 3 against health 5 hits for 3, leaves the
        // enemy at 2 and breaks the weapon.
        int attackValue = Mathf.Min(characterCard.mainWeaponAttackValue, otherCard.health);
        HitEnemyWithSword(characterCard, otherCard, delay, attackValue, directionInWhichCharacterCardAttacked);
        WearWeapon(characterCard, acid ? characterCard.mainWeaponAttackValue : attackValue, delay);
    }

    /// <summary>
    /// Same as the sword clash, but the direction comes before the delay in the parameters.
    /// </summary>
    public virtual void ClashWithEnemyWithMace(CardData characterCard, CardData otherCard, LevelControl.Direction directionInWhichCharacterCardAttacked, float delay)
    {
        bool acid = otherCard.cardSubType == CARDS.CardSubType.MOUTH_CORROSION;
        int attackValue = Mathf.Min(characterCard.mainWeaponAttackValue, otherCard.health);
        HitEnemyWithMace(characterCard, otherCard, delay, attackValue, directionInWhichCharacterCardAttacked, false);
        WearWeapon(characterCard, acid ? characterCard.mainWeaponAttackValue : attackValue, delay);
    }

    // the weapon loses what it took from the enemy (an acid mouth takes it all) and breaks at zero
    void WearWeapon(CardData characterCard, int wear, float delay)
    {
        // Wear never exceeds the attack value, so a broken weapon ends at exactly 0.
        if (wear >= characterCard.mainWeaponAttackValue)
        {
            characterCard.weaponSubTypeInPosession = CARDS.CardSubType.NULL;
            graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_USED_WEAPON_AND_IT_BROKE, delay));
        }
        characterCard.mainWeaponAttackValue -= wear;
        graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_DECREASE, delay));
    }

    /// <summary>
    /// damageDealt grows by the damage actually done, capped by health or worth: 5 against an enemy
    /// of health 3 adds 3. Card types not listed below are left untouched.
    /// </summary>
    public virtual void CardGotAttackedFromDistance(CARDS.CardSubType attackingSubType, CardData cardData, int attackValue, ref int damageDealt, LevelControl.Direction directionFromAttackingCardToThisCard, float delay, bool thisIsSpecialAttack)
    {
        switch (cardData.cardType)
        {
            case CARDS.CardType.CHARACTER:
                damageDealt += Mathf.Min(attackValue, cardData.health);
                HurtCharacter(cardData, attackValue, delay, directionFromAttackingCardToThisCard);
                break;
            case CARDS.CardType.ENEMY:
                damageDealt += Mathf.Min(attackValue, cardData.health);
                HurtEnemy(cardData, attackValue, delay, directionFromAttackingCardToThisCard);
                // Tested after HurtEnemy because a killed enemy has already been reborn, and it
                // burns only if it is still an enemy.
                if (attackingSubType == CARDS.CardSubType.WAND_FIRE && cardData.cardType == CARDS.CardType.ENEMY)
                {
                    SetOnFire(cardData, delay);
                }
                break;
            // an item loses its worth and is gone at zero
            case CARDS.CardType.WEAPON:
            case CARDS.CardType.HEALTH:
            case CARDS.CardType.COIN:
                damageDealt += Mathf.Min(attackValue, cardData.bonus);
                // Example: a bonus of 4 hit for 6 adds 4 to damageDealt, drops to 0 and is reborn.
                cardData.bonus -= Mathf.Min(attackValue, cardData.bonus);
                if (cardData.bonus == 0)
                {
                    Reborn(cardData, delay);
                }
                else
                {
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.BONUS_TEXT_DECREASE, delay));
                }
                break;
        }
    }

    public void HitEnemyWithSword(CardData characterCard, CardData enemyCard, float delay, int attackValue, LevelControl.Direction direction)
    {
        graphics.ExecuteCardAnimationForThisCardData(enemyCard, new CardAnimationInstruction(CardGraphics.AnimationType.SWORD_ATTACK_FROM_ABOVE, delay));
        HitEnemy(characterCard, enemyCard, delay, attackValue, direction);
    }

    // a wand's blast; the main target of a fire wand burns
    public void HitEnemyWithMace(CardData characterCard, CardData enemyCard, float delay, int attackValue, LevelControl.Direction direction, bool isSecondaryHit)
    {
        graphics.ExecuteCardAnimationForThisCardData(enemyCard, new CardAnimationInstruction(CardGraphics.AnimationType.FIRE_WAND_EXPLOSION_ON_HIT, delay));
        HitEnemy(characterCard, enemyCard, delay, attackValue, direction);
        // A secondary hit never burns, an ice wand never burns, and an enemy killed and reborn by
        // this hit is left alone.
        if (!isSecondaryHit && characterCard.weaponSubTypeInPosession != CARDS.CardSubType.WAND_ICE && enemyCard.cardType == CARDS.CardType.ENEMY)
        {
            SetOnFire(enemyCard, delay);
        }
    }

    void HitEnemy(CardData characterCard, CardData enemyCard, float delay, int attackValue, LevelControl.Direction direction)
    {
        // The kill reward is settled before the damage, while the enemy's data is still intact,
        // because HurtEnemy may rebirth it.
        if (attackValue >= enemyCard.health)
        {
            CharacterKilledEnemy(characterCard, enemyCard, delay);
        }
        HurtEnemy(enemyCard, attackValue, delay, direction);
    }

    // what a character gains from a kill
    protected virtual void CharacterKilledEnemy(CardData characterCard, CardData enemyCard, float delay)
    {
    }

    // a killed enemy turns into what it leaves
    void HurtEnemy(CardData enemyCard, int damage, float delay, LevelControl.Direction direction)
    {
        // Health stops at 0 and never goes below it.
        enemyCard.health -= Mathf.Min(damage, enemyCard.health);
        // Set even by a killing blow, before the enemy is reborn.
        if (enemyCard.cardSubType == CARDS.CardSubType.EVIL_VAMPIRE)
        {
            levelControl.logicData.evilVampireWasHit = true;
        }
        // At 0 the card is reborn and the hit animations are skipped.
        if (enemyCard.health == 0)
        {
            Reborn(enemyCard, delay);
            return;
        }
        graphics.ExecuteCardAnimationForThisCardData(enemyCard, new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT, delay, direction));
        graphics.ExecuteCardAnimationForThisCardData(enemyCard, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, delay));
    }

    public void Reborn(CardData cardData, float delay)
    {
        levelControl.cards.ChangeCardDataOnReborn(cardData);
        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGED, delay));
    }

    void HurtCharacter(CardData characterCard, int damage, float delay, LevelControl.Direction direction)
    {
        // Clamped at 0; no death is handled in this method.
        characterCard.health -= Mathf.Min(damage, characterCard.health);
        graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT, delay, direction));
        graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, delay));
    }

    void ChangeCharacterHealth(CardData characterCard, int health, int maxHealth)
    {
        // Both values are set without clamping, so callers keep health within maxHealth.
        characterCard.health = health;
        characterCard.maxHealth = maxHealth;
        graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE));
    }

    // up to the maximum, or beyond it; never down
    public void Heal(CardData characterCard, int amount, bool overMaximum)
    {
        // Example: at health 8 of 10, +5 gives 10, or 13 when over the limit. Health already above
        // the maximum stays: 12 of 10 plus 3 remains 12.
        int limit = overMaximum ? int.MaxValue : characterCard.maxHealth;
        characterCard.health = Mathf.Max(characterCard.health, Mathf.Min(characterCard.health + amount, limit));
        graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.HEALING_EFFECT));
        graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE));
    }

    // how much a potion heals, poisons or blinds
    protected virtual int GetPotionStrength(CardData potionCard)
    {
        // A healing potion keeps its strength in bonus, poison and blindness cards in health, and
        // the large kinds double it: a large healing bonus of 3 gives 6.
        int strength = potionCard.cardType == CARDS.CardType.HEALTH ? potionCard.bonus : potionCard.health;
        switch (potionCard.cardSubType)
        {
            case CARDS.CardSubType.HEALTH_LARGE:
            case CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_LARGE:
            case CARDS.CardSubType.POISON_BOTTLE_BIG:
            case CARDS.CardSubType.BLINDNESS_POTION_BIG:
                return strength * bigCardMultiplier;
            default:
                return strength;
        }
    }

    public void Poison(CardData cardData, int moves)
    {
        // Only characters and enemies take poison, so a poison bomb has no effect on items. A new
        // poison replaces the timer rather than adding to it.
        if (cardData.cardType != CARDS.CardType.CHARACTER && cardData.cardType != CARDS.CardType.ENEMY)
        {
            return;
        }
        cardData.currentEffect = CardData.CardCurrentEffect.POISONED;
        cardData.poisonTimer = moves;
        cardData.wasPoisonedOnThisStep = true;
        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.POISON_HIT));
    }

    void SetOnFire(CardData enemyCard, float delay)
    {
        enemyCard.currentEffect = CardData.CardCurrentEffect.BURNING;
        // Each fire hit restarts the timer at burningMoves and replaces any current effect.
        enemyCard.burningTimer = burningMoves;
        enemyCard.startedBurningOnThisStep = true;
        graphics.ExecuteCardAnimationForThisCardData(enemyCard, new CardAnimationInstruction(CardGraphics.AnimationType.FIRE_HIT, delay));
    }

    protected void TakeGold(int amount, CARDS.CardSubType goldSubType)
    {
        levelControl.logicData.IncreaseGoldAndCallGoldAnimation(amount, graphics, levelControl);
        if (goldSubType == CARDS.CardSubType.RUBY)
        {
            sound.PlayRubySound(0);
        }
        else if (goldSubType == CARDS.CardSubType.SAPPHIRE)
        {
            sound.PlaySapphireSound(0);
        }
        else
        {
            sound.PlayCoinSound(0);
        }
    }

    // the held weapon is dropped for the new one
    protected virtual void TakeWeapon(CardData characterCard, CardData weaponCard)
    {
        // The new weapon's value replaces the old one, even a stronger one.
        characterCard.mainWeaponAttackValue = weaponCard.bonus;
        characterCard.weaponSubTypeInPosession = weaponCard.cardSubType;
        graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.REFRESH_VISUALS));
    }

    // a bomb's blast (or a potion's, by a power) hits its neighbours: a poison bomb poisons them, a friendly one spares all but enemies
    public void ExplodeCard(CardData cardData, int explosionStrength)
    {
        CARDS.CardSubType bombSubType = cardData.cardSubType;
        // Starts upward and turns clockwise four times, visiting each neighbour once.
        LevelControl.Direction direction = LevelControl.Direction.UP;
        int damageDealt = 0;

        if (bombSubType == CARDS.CardSubType.DYNAMITE)
        {
            // DYNAMITE doubles its strength: 3 hits each neighbour for 6.
            explosionStrength *= bigCardMultiplier;
        }
        for (int i = 0; i < 4; i++)
        {
            CardData neighbour = logicHelperMethods.GetCardInThisDirectionFromThisCard(cardData, direction);
            // BOMB_GOOD touches only enemies; every other bomb hits all neighbours, the character
            // included.
            if (neighbour != null && (bombSubType != CARDS.CardSubType.BOMB_GOOD || neighbour.cardType == CARDS.CardType.ENEMY))
            {
                if (bombSubType == CARDS.CardSubType.BOMB_POISON)
                {
                    Poison(neighbour, explosionStrength);
                }
                else
                {
                    CardGotAttackedFromDistance(bombSubType, neighbour, explosionStrength, ref damageDealt, direction, 0, false);
                }
            }
            direction = logicHelperMethods.GetNewDirectionClockwise(direction);
        }
        sound.PlayFireExplosionSound(0);
        // The bomb card itself is reborn after its blast.
        Reborn(cardData, 0);
    }

    // the whole row but this card is blown away: new cards of the level come in its place
    public void ApplyHurricaneEffect(CardData cardData, int row, float delay)
    {
        // Each column's new card appears 0.1 seconds after the one before it, so column 3 starts
        // at delay + 0.3.
        for (int column = 0; column < levelControl.logicData.columnWidth; column++)
        {
            if (levelControl.logicData.cardsDataArray[row, column] != cardData)
            {
                levelControl.logicNewCard.ChangeAndAnimateCardAtThisLocation(row, column, CARDS.CardType.NULL, CARDS.CardSubType.NULL, 0, false, delay + column * 0.1f);
            }
        }
    }

    public void NullifyWeaponArray()
    {
        // A fresh array empties both slots at once, and the redraw hides their sprites.
        weaponArray = new CardData[2];
        DrawWeaponArray();
    }

    protected void DrawWeaponArray()
    {
        MenuManager menuManager = levelControl.menuManager;
        // The stack panel shows only while the character is the blacksmith, whatever the stack
        // holds.
        menuManager.weaponStackHolder.SetActive(levelControl.logicData.characterCardData.cardSubType == CARDS.CardSubType.CHARACTER_BLACKSMITH);
        DrawWeapon(weaponArray[0], menuManager.weapon0Sprite, menuManager.weapon0Text);
        DrawWeapon(weaponArray[1], menuManager.weapon1Sprite, menuManager.weapon1Text);
    }

    void DrawWeapon(CardData weapon, GameObject weaponSprite, GameObject weaponText)
    {
        weaponSprite.SetActive(weapon != null);
        weaponText.SetActive(weapon != null);
        if (weapon != null)
        {
            // The sprite is loaded from Resources by the subtype's name, so a texture with that
            // name must exist under Textures/Cards.
            weaponSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/Cards/" + weapon.cardSubType.ToString());
            weaponText.GetComponent<TextMesh>().text = weapon.bonus.ToString();
        }
    }

    // the blacksmith without a weapon takes the next one of his stack
    public void TakeWeaponFromtheArray()
    {
        // An empty first slot means an empty stack, since slot 1 always moves up into slot 0 and a
        // free slot stays at the end.
        CardData weapon = weaponArray[0];
        if (weapon == null)
        {
            return;
        }
        weaponArray[0] = weaponArray[1];
        weaponArray[1] = null;
        // Goes through the virtual TakeWeapon: the blacksmith's version equips the weapon directly
        // only when his attack is 0.
        TakeWeapon(levelControl.logicData.characterCardData, weapon);
        DrawWeaponArray();
    }
}
