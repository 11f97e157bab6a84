/*
 * Runs the end-of-step update of the card grid once a move has finished. Each call counts down
 * blindness, handles a room change, applies hurricane and fire storm rows, ticks status effects
 * per card type, runs evil-card actions and ages every card.
 * ChangeAllCardsDataAfterMovementIsFinished is the only public entry point. It reads and mutates
 * the shared grid in levelControl.logicData.cardsDataArray and the character's CardData, and calls
 * the private helpers in a fixed order. Helpers that touch the caller's ref
 * changesAfterMovementDelay only ever raise it, so the caller gets the longest wait any effect
 * asked for.
 */
using UnityEngine;

/// <summary>
/// Awake fetches LogicNewRoom, Sound, LevelControl, CARDS, LogicHelperMethods and Graphics1 with
/// GetComponent. All of them must therefore sit on the same GameObject as this component, or the
/// fields stay null and the first use throws.
/// </summary>
public class LogicCardChangesAfterMovement : MonoBehaviour
{

    private LogicHelperMethods logicHelperMethods;
    private CARDS cards;
    private Graphics1 graphics;
    private LevelControl levelControl;
    /// <summary>
    /// Public, but Awake overwrites it with GetComponent&lt;Sound&gt;(), so a value assigned in the
    /// inspector does not survive.
    /// </summary>
    public Sound sound;
    private LogicNewRoom logicNewRoom;

    /// <summary>
    /// These two fields carry the character's health across calls so the wooden totem can react to
    /// how much the character healed. A previous value of 0 means no turn has been recorded yet,
    /// and ChangeEnemyCard skips the totem in that case.
    /// </summary>
    private int characterHealthOnThePreviousTurn = 0;
    private int characterHealthOnThisTurn = 0;


	void Awake ()
    {
        // Every lookup targets this same GameObject. Unity's GetComponent returns null when the
        // component is absent.
        logicNewRoom = GetComponent<LogicNewRoom>();
        sound = GetComponent<Sound>();
        levelControl = GetComponent<LevelControl>();
        cards = GetComponent<CARDS>();
        logicHelperMethods = GetComponent<LogicHelperMethods>();
        graphics = GetComponent<Graphics1>();
        // Both health snapshots start at 0, so the wooden totem cannot heal on the first counted
        // step.
        characterHealthOnThePreviousTurn = 0;
        characterHealthOnThisTurn = 0;
	}
    



    /// <summary>
    /// Called once per finished move. The order matters: blindness ticks first; then the health
    /// snapshot is taken; then the blacksmith weapon pickup runs; then a room change, which ends
    /// the step early. Otherwise weather follows, with a game-over exit, then per-card updates,
    /// evil actions (not on the first step) and aging. changesAfterMovementDelay is raised, never
    /// lowered, by any effect that needs screen time.
    /// </summary>
    public void ChangeAllCardsDataAfterMovementIsFinished(ref float changesAfterMovementDelay)
    {

        // Runs before the room-change early return, so blindness counts down on room-change steps
        // too.
        ProcessBlindnessTimer();

        // The snapshot is taken before any damage or healing in this call. The wooden totem
        // therefore compares the character's health at the start of this step with the start of
        // the previous counted step.
        characterHealthOnThisTurn = levelControl.logicData.characterCardData.health;

        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;

        //Blacksmith with no weapon takes a weapon from the array
        if (levelControl.logicData.characterCardData.cardSubType == CARDS.CardSubType.CHARACTER_BLACKSMITH &&
            levelControl.logicData.characterCardData.mainWeaponAttackValue <= 0)
        {
            // Runs before the room-change check, so a weaponless blacksmith picks up a weapon even
            // on a step that changes room.
            levelControl.logicCollision.TakeWeaponFromtheArray();
        }

        //If we are changing room, then we do nothing else, room change process everything by itself
        if (levelControl.logicData.newRoom == true)
        {
            // Returning here skips the weather rows, per-card effects, evil actions and
            // IncreaseAllCardsAge. It also skips the copy into characterHealthOnThePreviousTurn,
            // so the totem keeps comparing against an older snapshot. The flag is cleared after
            // ChangeRoom so the next step runs normally.
            ChangeRoom();
            levelControl.logicData.newRoom = false;
            return;
        }

        //! CHANGING WEATHER
        if (levelControl.logicData.hurricaneRow < rowWidth)
        {
            // A hurricane row is any index below rowWidth; 999 acts as "none pending". The step
            // waits at least 0.5 so the row clear can play.
            if (changesAfterMovementDelay < 0.5f) changesAfterMovementDelay = 0.5f;
            int row = levelControl.logicData.hurricaneRow;

            // Replaces the first three cells of the row with CardType.NULL at offsets 0, 0.1 and
            // 0.2. A fourth cell is cleared only when rowWidth is 4, and it reuses 0.2.
            levelControl.logicNewCard.ChangeAndAnimateCardAtThisLocation(row, 0, CARDS.CardType.NULL, CARDS.CardSubType.NULL, 0, false, 0f);
            levelControl.logicNewCard.ChangeAndAnimateCardAtThisLocation(row, 1, CARDS.CardType.NULL, CARDS.CardSubType.NULL, 0, false, 0.1f);
            levelControl.logicNewCard.ChangeAndAnimateCardAtThisLocation(row, 2, CARDS.CardType.NULL, CARDS.CardSubType.NULL, 0, false, 0.2f);
            if (rowWidth == 4) levelControl.logicNewCard.ChangeAndAnimateCardAtThisLocation(row, 3, CARDS.CardType.NULL, CARDS.CardSubType.NULL, 0, false, 0.2f);

            // Resetting to 999 makes the hurricane a one-shot effect: the next call sees 999 >=
            // rowWidth and skips it.
            levelControl.logicData.hurricaneRow = 999;
        }

        // Same row-sentinel scheme as the hurricane. Each cell in the row is hit by
        // CardTakesDamageFromFireStorm instead of being cleared.
        if (levelControl.logicData.fireStormRow < rowWidth)
        {
            if (changesAfterMovementDelay < 0.5f) changesAfterMovementDelay = 0.5f;
            int row = levelControl.logicData.fireStormRow;

            // The fire storm damages whatever card sits in each cell, including the character if
            // it is in that row.
            CardTakesDamageFromFireStorm(levelControl.logicData.cardsDataArray[row, 0], 0);
            CardTakesDamageFromFireStorm(levelControl.logicData.cardsDataArray[row, 1], 0.1f);
            CardTakesDamageFromFireStorm(levelControl.logicData.cardsDataArray[row, 2], 0.2f);
            if (rowWidth == 4)
                CardTakesDamageFromFireStorm(levelControl.logicData.cardsDataArray[row, 3], 0.2f);

            // One-shot, like the hurricane row.
            levelControl.logicData.fireStormRow = 999;
        }

        // Checked after the fire storm because the storm can change gameState. Once the game is
        // over, no per-card or evil effects run and cards do not age.
        if (levelControl.gameState == LevelControl.GameState.GAMEOVER) return;


        // Visits every cell row by row. Only CHARACTER, ENEMY and TRAP cards have per-step
        // changes; every other type falls through the switch untouched.
        for (int i = 0; i < rowWidth; i++)
        {
            for (int j = 0; j < columnWidth; j++)
            {
                switch (levelControl.logicData.cardsDataArray[i, j].cardType)
                {
                    case CARDS.CardType.CHARACTER:
                        ChangeCharacterCard(levelControl.logicData.cardsDataArray[i, j], ref changesAfterMovementDelay);
                        break;
                    case CARDS.CardType.ENEMY:
                        ChangeEnemyCard(levelControl.logicData.cardsDataArray[i, j], ref changesAfterMovementDelay);
                        break;
                    case CARDS.CardType.TRAP:
                        ChangeTrapCard(levelControl.logicData.cardsDataArray[i, j], ref changesAfterMovementDelay);
                        break;
                }
            }
        }

        #region EVIL CARDS ACTIONS

        //do everything what you want to do other than beginning of game
        if (levelControl.logicData.characterCardData.thisCardAgeInSteps > 0)
        {
            // Evil actions run only after the character card has aged at least one step, so they
            // never fire on the very first update of a level. Rogue, alchemist, thief and cactus
            // act in that order, then the vampire.
            EvilRogueAttacksHeroBelow(ref changesAfterMovementDelay);
            EvilAlchemistHealsHimself(ref changesAfterMovementDelay);
            EvilThiefShootsAtTheCharacter(ref changesAfterMovementDelay);
            DealSpikeDamageFromEvilCactus(ref changesAfterMovementDelay);
            // The vampire either teleports (after being hit) or tries to heal, never both in one
            // step. The flag is consumed here, so it must be set again by a new hit.
            if (levelControl.logicData.evilVampireWasHit)
            {
                TeleportEvilVampireToARandomCard(ref changesAfterMovementDelay);
                levelControl.logicData.evilVampireWasHit = false;
            }
            else
            {
                HealEvilVampire(ref changesAfterMovementDelay);
            }
        }

        #endregion




        // Aging comes last, so every check in this call that reads thisCardAgeInSteps still sees
        // the pre-increment age.
        IncreaseAllCardsAge();
        // Only reached on a normal step. The room-change return and the game-over return both
        // leave the previous-health snapshot unchanged.
        characterHealthOnThePreviousTurn = characterHealthOnThisTurn;

    }

    /// <summary>
    /// Treats the storm as a distant WAND_FIRE attack of strength 5 with no direction. damageDealt
    /// is filled by the call but not used here. The delay is passed through, and
    /// ChangeAllCardsDataAfterMovementIsFinished staggers it as 0, 0.1 and 0.2 across the row.
    /// </summary>
    private void CardTakesDamageFromFireStorm(CardData cardData, float delay)
    {
        int damageDealt = 0;
        int harmfullness = 5;
        levelControl.logicCollision.CardGotAttackedFromDistance(CARDS.CardSubType.WAND_FIRE, cardData, harmfullness, ref damageDealt, LevelControl.Direction.NULL, delay, false);
    }


    /// <summary>
    /// Decrements the timer only while the character is blind and the timer is positive. Blindness
    /// ends on the call where the timer is 0. Example: a timer of 1 drops to 0 and the second check
    /// ends blindness in the same call. A timer already at 0 while blind ends it without a
    /// decrement.
    /// </summary>
    private void ProcessBlindnessTimer()
    {
        if (levelControl.logicData.blindnessTimer > 0 && levelControl.logicData.characterIsBlind == true)
            levelControl.logicData.blindnessTimer--;

        if (levelControl.logicData.blindnessTimer == 0 && levelControl.logicData.characterIsBlind == true)
        {
            //blindness is over
            levelControl.logicData.characterIsBlind = false;

            //update image of all the cards
            for (int i = 0; i < levelControl.logicData.rowWidth; i++)
            {
                for (int j = 0; j < levelControl.logicData.rowWidth; j++)
                {
                    // Every card gets a REFRESH_VISUALS instruction so its face can be redrawn now
                    // that the character is no longer blind.
                    graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.cardsDataArray[i, j],
                        new CardAnimationInstruction(CardGraphics.AnimationType.REFRESH_VISUALS));
                }
            }
        }
    }







    #region EVIL CARDS FUNCTIONS

    /// <summary>
    /// Scans the whole grid, so every EVIL_ROGUE on the board can act in one step.
    /// </summary>
    private void EvilRogueAttacksHeroBelow(ref float changesAfterMovementDelay)
    {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;

        for (int i = 0; i < rowWidth; i++)
        {
            for (int j = 0; j < columnWidth; j++)
            {
                if (levelControl.logicData.cardsDataArray[i, j].cardSubType == CARDS.CardSubType.EVIL_ROGUE)
                {
                    CardData rogueData = levelControl.logicData.cardsDataArray[i, j];
                    // GetCardInThisDirectionFromThisCard is checked against null below, which
                    // covers a rogue on the edge with no cell beneath it.
                    CardData cardBelow = logicHelperMethods.GetCardInThisDirectionFromThisCard(rogueData, LevelControl.Direction.DOWN);
                    CardData characterData = levelControl.logicData.characterCardData;

                    if (cardBelow != null)
                    {
                        // Fires only when the card below is the character and that card has more
                        // than 2 health. The 2 damage is taken from
                        // levelControl.logicData.characterCardData, and the result is clamped at
                        // 0.
                        if (cardBelow.cardType == CARDS.CardType.CHARACTER && cardBelow.health > 2)
                        {
                            characterData.health -= 2;
                            if (characterData.health <= 0) characterData.health = 0;

                            // The rogue plays a downward GOT_HIT as its attack motion. The
                            // character then gets two GOT_HIT pulses at 0.1 and 0.2, plus the
                            // health text drop and a sword-from-above effect at 0.1.
                            graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.cardsDataArray[i, j],
                                new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT, 0, LevelControl.Direction.DOWN));

                            graphics.ExecuteCardAnimationForThisCardData(characterData,
                                new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT, 0.1f));
                            graphics.ExecuteCardAnimationForThisCardData(characterData,
                                new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT, 0.2f));

                            graphics.ExecuteCardAnimationForThisCardData(characterData,
                                new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, 0.1f));
                            graphics.ExecuteCardAnimationForThisCardData(characterData,
                                new CardAnimationInstruction(CardGraphics.AnimationType.SWORD_ATTACK_FROM_ABOVE, 0.1f));
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Every EVIL_ALCHEMIST on the grid gets one chance to drink from a neighbour.
    /// </summary>
    private void EvilAlchemistHealsHimself(ref float changesAfterMovementDelay)
    {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;

        for (int i = 0; i < rowWidth; i++)
        {
            for (int j = 0; j < columnWidth; j++)
            {
                if (levelControl.logicData.cardsDataArray[i, j].cardSubType == CARDS.CardSubType.EVIL_ALCHEMIST)
                {
                    EvilAlchemistFindsFlaskAndDrinksIt(levelControl.logicData.cardsDataArray[i, j], ref changesAfterMovementDelay);
                }
            }
        }

    }

    
    /// <summary>
    /// Checks neighbours starting UP, then the direction GetNewDirectionClockwise returns, for four
    /// tries. The first drinkable neighbour is used and the loop breaks, so at most one flask is
    /// drunk per alchemist per step.
    /// </summary>
    private void EvilAlchemistFindsFlaskAndDrinksIt(CardData evilAlchemistData, ref float changesAfterMovementDelay)
    {
        LevelControl.Direction findPotionDirection = LevelControl.Direction.UP;

        for (int i = 0; i < 4; i++)
        {
            CardData neighborCardData = logicHelperMethods.GetCardInThisDirectionFromThisCard(evilAlchemistData, findPotionDirection);

            if (neighborCardData != null)
            {
                // Drinkable means any HEALTH card, or one of the two poison bottle or two evil
                // potion subtypes.
                if (neighborCardData.cardType == CARDS.CardType.HEALTH ||
                    neighborCardData.cardSubType == CARDS.CardSubType.POISON_BOTTLE_BIG ||
                    neighborCardData.cardSubType == CARDS.CardSubType.POISON_BOTTLE_SMALL ||
                    neighborCardData.cardSubType == CARDS.CardSubType.EVIL_POTION_TO_1_HP ||
                    neighborCardData.cardSubType == CARDS.CardSubType.EVIL_POTION_TO_HALF_HP)
                {
                    // The alchemist gains exactly 1 health per drink, with no cap against
                    // maxHealth.
                    evilAlchemistData.health++;

                    //change the bonus of the potion
                    if (neighborCardData.cardType == CARDS.CardType.HEALTH)
                        neighborCardData.bonus -= 3;
                    else
                        neighborCardData.bonus--;


                    // A HEALTH card loses 3 bonus per sip and the other potions lose 1. Example: a
                    // HEALTH card with bonus 2 drops to -1, which triggers the reborn branch.
                    // Bonus 5 drops to 2 and only shows the hit and bonus-text animations.
                    if (neighborCardData.bonus <= 0)
                    {
                        // The spent potion is handed to cards.ChangeCardDataOnReborn in place, and
                        // CHANGED redraws it.
                        cards.ChangeCardDataOnReborn(neighborCardData);
                        graphics.ExecuteCardAnimationForThisCardData(neighborCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGED));

                    }
                    else
                    {
                        graphics.ExecuteCardAnimationForThisCardData(neighborCardData, new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT));
                        graphics.ExecuteCardAnimationForThisCardData(neighborCardData, new CardAnimationInstruction(CardGraphics.AnimationType.BONUS_TEXT_DECREASE));
                    }

                    graphics.ExecuteCardAnimationForThisCardData(evilAlchemistData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0.3f));
                    graphics.ExecuteCardAnimationForThisCardData(evilAlchemistData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.SUCKING_BLOOD, 0.3f, findPotionDirection));

                    // Alchemist drinking needs at least 0.4 of screen time.
                    changesAfterMovementDelay = Mathf.Max(0.4f, changesAfterMovementDelay);
                    break;
                }
            }
            // Advances the search to the next direction for the following try.
            findPotionDirection = logicHelperMethods.GetNewDirectionClockwise(findPotionDirection);
        }
    }




    /// <summary>
    /// One Random.value roll per call decides whether any thief shoots this step, about half the
    /// time. When it passes, every thief on the grid shoots.
    /// </summary>
    private void EvilThiefShootsAtTheCharacter(ref float changesAfterMovementDelay)
    {
        if (Random.value < 0.5f)
        {
            int rowWidth = levelControl.logicData.rowWidth;
            int columnWidth = levelControl.logicData.columnWidth;

            for (int i = 0; i < rowWidth; i++)
            {
                for (int j = 0; j < columnWidth; j++)
                {
                    // The character's health is rechecked for each thief, so several thieves
                    // cannot take it below 1. Example: two thieves and health 2. The first shot
                    // leaves 1, and the second thief is skipped.
                    if (levelControl.logicData.cardsDataArray[i, j].cardSubType == CARDS.CardSubType.EVIL_THIEF 
                        && levelControl.logicData.characterCardData.health > 1)
                    {
                        CardData thiefData = levelControl.logicData.cardsDataArray[i, j];
                        CardData thiefVictimCard = levelControl.logicData.characterCardData;

                        //effects on the shooting --> start
                        CardAnimationInstruction instr = new CardAnimationInstruction(CardGraphics.AnimationType.ARROW_TRAIL_FROM_CHARACTER_TO_TARGET, 0);
                        // The trail is issued on the character card with the thief passed as
                        // cardData1, and the travel time is set on the instruction before it is
                        // issued.
                        instr.particleTravelTime = 0.15f;
                        instr.cardData1 = levelControl.logicData.cardsDataArray[i, j];
                        graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.characterCardData, instr);

                        // Plays immediately (argument 0), alongside the arrow effects.
                        sound.PlayArrowSwingSound(0);

                        LevelControl.Direction directionOfEvilThief =
                            logicHelperMethods.GetDirectionInWhichCard1CanAttackCard2(thiefData, thiefVictimCard);

                        CardAnimationInstruction instr2 = new CardAnimationInstruction(CardGraphics.AnimationType.ARROW_HIT, 0);
                        instr2.particleTravelTime = 0.15f;
                        instr2.cardData1 = thiefData;
                        graphics.ExecuteCardAnimationForThisCardData(thiefVictimCard, instr2);
                        //effects on the shooting --> end

                        thiefVictimCard.health--;
                        // Defensive clamp; with the health > 1 guard above, the decrement alone
                        // leaves at least 1.
                        if (thiefVictimCard.health < 0) thiefVictimCard.health = 0;

                        graphics.ExecuteCardAnimationForThisCardData(thiefVictimCard,
                            new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT, 0.2f));

                        graphics.ExecuteCardAnimationForThisCardData(thiefVictimCard,
                            new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, 0.2f));

                        // A shot needs at least 0.5 of screen time.
                        changesAfterMovementDelay = Mathf.Max(0.5f, changesAfterMovementDelay);

                    }
                }
            }
        }
    }




    /// <summary>
    /// Each EVIL_CACTUS deals 1 spike damage to its qualifying neighbours via
    /// DealSpikeDamageFromEvilCactusToAllGoodCards.
    /// </summary>
    private void DealSpikeDamageFromEvilCactus(ref float changesAfterMovementDelay)
    {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;

        for (int i = 0; i < rowWidth; i++)
        {
            for (int j = 0; j < columnWidth; j++)
            {
                if (levelControl.logicData.cardsDataArray[i, j].cardSubType == CARDS.CardSubType.EVIL_CACTUS)
                {
                    DealSpikeDamageFromEvilCactusToAllGoodCards(
                        levelControl.logicData.cardsDataArray[i, j], 1,
                        ref changesAfterMovementDelay);
                }
            }
        }
    }


    /// <summary>
    /// Only vampires below maxHealth try to feed, so a fully healed vampire does nothing on a
    /// non-teleport step.
    /// </summary>
    private void HealEvilVampire(ref float changesAfterMovementDelay)
    {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;

        for (int i = 0; i < rowWidth; i++)
        {
            for (int j = 0; j < columnWidth; j++)
            {
                if (levelControl.logicData.cardsDataArray[i, j].cardSubType == CARDS.CardSubType.EVIL_VAMPIRE
                    && levelControl.logicData.cardsDataArray[i, j].health < levelControl.logicData.cardsDataArray[i, j].maxHealth)
                {
                    EvilVampireAttacksRandomNeighborToHeal(levelControl.logicData.cardsDataArray[i, j], ref changesAfterMovementDelay);
                }
            }
        }

    }


    /// <summary>
    /// Checks neighbours from UP, then GetNewDirectionClockwise, for four tries. It feeds on the
    /// first valid target and stops.
    /// </summary>
    private void EvilVampireAttacksRandomNeighborToHeal(CardData evilVampireCard, ref float changesAfterMovementDelay)
    {
        LevelControl.Direction directionOfAttack = LevelControl.Direction.UP;

        //go through directions to find a good one
        for (int i = 0; i < 4; i++)
        {
            CardData attackedCardData = logicHelperMethods.GetCardInThisDirectionFromThisCard(evilVampireCard, directionOfAttack);

            if (attackedCardData != null)
            {
                // && binds tighter than ||, so a target is either an enemy that is not another
                // EVIL_VAMPIRE, or the character with more than 1 health.
                if (attackedCardData.cardType == CARDS.CardType.ENEMY &&
                    attackedCardData.cardSubType != CARDS.CardSubType.EVIL_VAMPIRE ||
                    attackedCardData.cardType == CARDS.CardType.CHARACTER && attackedCardData.health > 1)
                {
                    // The vampire gains 1 health per feed.
                    evilVampireCard.health++;

                    //graphis stuff
                    graphics.ExecuteCardAnimationForThisCardData(evilVampireCard,
                        new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0.3f));

                    graphics.ExecuteCardAnimationForThisCardData(evilVampireCard,
                        new CardAnimationInstruction(CardGraphics.AnimationType.SUCKING_BLOOD, 0.3f, directionOfAttack));


                    // Min(1, health) keeps the target's health from going negative. A character
                    // target never reaches 0 here because it needed more than 1 health to qualify.
                    attackedCardData.health -= Mathf.Min
                        (1, attackedCardData.health);

                    graphics.ExecuteCardAnimationForThisCardData(attackedCardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT));

                    graphics.ExecuteCardAnimationForThisCardData(attackedCardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE));


                    // Only an enemy drained to exactly 0 is reborn in place through
                    // cards.ChangeCardDataOnReborn. The character is never reborn by this path.
                    if (attackedCardData.health == 0 && attackedCardData.cardType == CARDS.CardType.ENEMY)
                    {
                        cards.ChangeCardDataOnReborn(attackedCardData);

                        graphics.ExecuteCardAnimationForThisCardData(attackedCardData,
                            new CardAnimationInstruction(CardGraphics.AnimationType.CHANGED));

                    }

                    // Feeding needs at least 0.45 of screen time.
                    changesAfterMovementDelay = Mathf.Max(0.45f, changesAfterMovementDelay);
                    break;
                }
            }
            directionOfAttack = logicHelperMethods.GetNewDirectionClockwise(directionOfAttack);
        }
    }


    /// <summary>
    /// Scans for the first EVIL_VAMPIRE in row-major order and swaps it with a random cell. The
    /// return after the swap means only that one vampire moves per call.
    /// </summary>
    private void TeleportEvilVampireToARandomCard(ref float changesAfterMovementDelay)
    {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;

        for (int i = 0; i < rowWidth; i++)
        {
            for (int j = 0; j < columnWidth; j++)
            {
                if (levelControl.logicData.cardsDataArray[i, j].cardSubType == CARDS.CardSubType.EVIL_VAMPIRE)
                {
                    
                    PrintWrapper.Print("evil vampire detected");
                    //choose random location
                    int randomRow = Random.Range(0, rowWidth);
                    // Unity's integer Random.Range excludes its upper bound, so both picks are
                    // valid indices: rows 0..rowWidth-1 and columns 0..columnWidth-1.
                    int randomColumn = Random.Range(0, columnWidth);

                    //if evil vampire landed on its old location, try to change row
                    if (i == randomRow && j == randomColumn)
                    {
                        // Nudges the target one step along a randomly chosen axis, wrapping with
                        // modulo. Example: rowWidth 3 and randomRow 2 gives (2 + 1) % 3 = 0.
                        if (Random.value < 0.5f)
                        {
                            randomRow++;
                            randomRow = randomRow % rowWidth;
                        }
                        else
                        {
                            randomColumn++;
                            randomColumn = randomColumn % columnWidth;
                        }
                    }

                    //if evil vampire landed where the character is, try to change row
                    if (randomRow == levelControl.logicData.characterCardData.row &&
                        randomColumn == levelControl.logicData.characterCardData.column)
                    {
                        // The same one-step nudge is applied if the chosen cell holds the
                        // character, using the character's stored row and column.
                        if (Random.value < 0.5f)
                        {
                            randomRow++;
                            randomRow = randomRow % rowWidth;
                        }
                        else
                        {
                            randomColumn++;
                            randomColumn = randomColumn % columnWidth;
                        }
                    }


                    // SwapTwoCards exchanges the vampire with whatever card holds the chosen cell,
                    // with 0.3 passed as its timing argument.
                    logicHelperMethods.SwapTwoCards(levelControl.logicData.cardsDataArray[i, j], levelControl.logicData.cardsDataArray[randomRow, randomColumn], 0.3f);

                    // Teleporting needs a full second of screen time, the longest wait in this
                    // file.
                    changesAfterMovementDelay = Mathf.Max(1, changesAfterMovementDelay);
                    return;
                }
            }
        }
    }

    #endregion





    #region ROOMS

    /// <summary>
    /// Rolls one room and refills every non-character cell from it: a type, then a subtype chosen
    /// for that type, then a level for that subtype, jittered by RandomiseInt with 0.25. The
    /// character card keeps its place and data. After the grid is rewritten, the portal texture and
    /// message play on the character and every other card is refreshed at 0.2.
    /// </summary>
    private void ChangeRoom()
    {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;

        // A single room is chosen for the whole refill, so every new card comes from the same room
        // tables.
        LogicNewRoom.Rooms randomRoom = logicNewRoom.GetRandomRoom();

        //! go throw the array of locations
        for (int i = 0; i < rowWidth; i++)
        {
            for (int j = 0; j < columnWidth; j++)
            {
                if (levelControl.logicData.cardsDataArray[i, j].cardType != CARDS.CardType.CHARACTER)
                {
                    // Each cell rolls its own type and subtype from that room, so the mix varies
                    // per cell.
                    CARDS.CardType cardTypeToSpawn = logicNewRoom.GetRoomRandomCardType(randomRoom);
                    CARDS.CardSubType cardSubtypeToSpawn = logicNewRoom.GetRoomRandomCardSubTypeBasedOnType(randomRoom, cardTypeToSpawn);
                    int cardLevel = logicNewRoom.GetCardLevelBasedOnSubtype(cardSubtypeToSpawn);

                    // RandomiseInt receives the base level for the subtype and 0.25 as its spread.
                    cardLevel = logicHelperMethods.RandomiseInt(cardLevel, 0.25f);

                    // The grid data is replaced here without animation. The visuals catch up in
                    // the REFRESH_VISUALS pass at the end of this method.
                    levelControl.logicNewCard.ChangeCardAtThisLocation(i, j, cardTypeToSpawn, cardSubtypeToSpawn, cardLevel, true);
                }
            }
        }

        graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.PORTAL_BLACK_TEXTURE, 0));

        int translationCode = logicNewRoom.GetRoomTranslationCode(randomRoom);

        CardAnimationInstruction instr = new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_PORTAL_MESSAGE, 0.3f);
        // The room's translation code rides on the instruction so the portal message can show the
        // room's name.
        instr.textCode = translationCode;
        graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.characterCardData, instr);

        for (int i = 0; i < rowWidth; i++)
        {
            for (int j = 0; j < columnWidth; j++)
            {
                // Only non-character cells are refreshed, matching the cells that were replaced
                // above.
                if (levelControl.logicData.cardsDataArray[i, j].cardType != CARDS.CardType.CHARACTER)
                {
                    graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.cardsDataArray[i, j], new CardAnimationInstruction(CardGraphics.AnimationType.REFRESH_VISUALS, 0.2f));
                }
            }
        }

    }
    #endregion


    /// <summary>
    /// Adds one to every card's age, including the character. This is what lets the evil actions
    /// start on the next call and what marks other cards as no longer new.
    /// </summary>
    private void IncreaseAllCardsAge()
    {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;

        //! go throw the array of locations
        for (int i = 0; i < rowWidth; i++)
        {
            for (int j = 0; j < columnWidth; j++)
            {
                levelControl.logicData.cardsDataArray[i, j].thisCardAgeInSteps++;
            }
        }
    }


    /// <summary>
    /// Applies the character's per-step passives: cactus spikes, then poison ticks, then healing
    /// ticks. The poison and healing blocks run in sequence, so a card that loses POISONED here can
    /// still be processed by the HEALING check.
    /// </summary>
    private void ChangeCharacterCard(CardData cardData, ref float changesAfterMovementDelay)
    {
        if (cardData.cardSubType == CARDS.CardSubType.CHARACTER_CACTUS && cardData.health > 0)
        {
            graphics.ExecuteCardAnimationForThisCardData(cardData,
                new CardAnimationInstruction(CardGraphics.AnimationType.REDRAW_CHARACTER_CACTUS_SPRITE));


            // Spikes fire at or below half max health plus one, with half rounded down. Example:
            // maxHealth 9 gives (int)4.5 + 1 = 5, so spikes fire at health 5 or lower. The sprite
            // is redrawn every step while the cactus is alive.
            if (cardData.health <=  (int)(levelControl.logicData.characterCardData.maxHealth / 2.0f) + 1)
            {
                //deal spike damage
                DealSpikeDamageToAllSurroundingEnemies(cardData, 1);
            }
        }

        // Poison ticks for the character, with the subtype exceptions handled first.
        if (cardData.currentEffect == CardData.CardCurrentEffect.POISONED)
        {

            // For the rogue and alchemist, the POISONED flag is cleared and the constant effect
            // visuals are switched off at once.
            if (cardData.cardSubType == CARDS.CardSubType.CHARACTER_ROGUE ||
                cardData.cardSubType == CARDS.CardSubType.CHARACTER_ALCHEMIST)
            {
                graphics.ExecuteCardAnimationForThisCardData(cardData,
                    new CardAnimationInstruction(CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));

                cardData.currentEffect = CardData.CardCurrentEffect.NULL;
            }

            // The step in which poison was applied is skipped, and only the flag is reset, so the
            // first damage tick lands on the following step.
            if (cardData.wasPoisonedOnThisStep == false)
            {
                if (cardData.poisonTimer > 0)
                {
                    cardData.poisonTimer--;
                    PrintWrapper.Print("changing poisoned character health");
                    // Poison never kills. At health 1 it ends the effect instead. Example: health
                    // 3, timer 2 becomes health 2, timer 1; then health 1, timer 0; on the next
                    // step the zero timer clears the effect.
                    if (cardData.health > 1)
                    {
                        cardData.health--;
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, 0));
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.POISON_HIT, 0));
                    }
                    else
                    {

                        graphics.ExecuteCardAnimationForThisCardData(cardData,
                            new CardAnimationInstruction(CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                        cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                    }
                }
                else
                {
                    // A timer that is already 0 ends the poison without any damage.
                    graphics.ExecuteCardAnimationForThisCardData(cardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                    cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                }
            }
            else
            {
                cardData.wasPoisonedOnThisStep = false;
            }

        }

        // Healing over time mirrors poison: the start step is skipped, then each step spends one
        // timer tick.
        if (cardData.currentEffect == CardData.CardCurrentEffect.HEALING)
        {
            if (cardData.startedHealingOverTimeOnThisStep == false)
            {
                if (cardData.healingTimer > 0)
                {
                    cardData.healingTimer--;
                    // The tick is spent even when no health is added, which happens at full health
                    // or at 0 health. So healing cannot revive the character or exceed maxHealth.
                    if (cardData.health < cardData.maxHealth && cardData.health > 0)
                    {
                        cardData.health++;
                        graphics.ExecuteCardAnimationForThisCardData(cardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0));
                        graphics.ExecuteCardAnimationForThisCardData(cardData,
                            new CardAnimationInstruction(CardGraphics.AnimationType.HEALING_EFFECT, 0));
                    }
                }
                else
                {
                    cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                    graphics.ExecuteCardAnimationForThisCardData(cardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                }
            }
            else
            {
                // Clearing the start flag here makes the next step the first real healing tick.
                cardData.startedHealingOverTimeOnThisStep = false;
            }

        }

    }

    /// <summary>
    /// Hits each enemy among the four orthogonal neighbours, checked from UP and then via
    /// GetNewDirectionClockwise. Unlike the searches that stop at one target, every qualifying
    /// neighbour is struck. The thorn sound plays once at the end if anything was hit.
    /// </summary>
    private void DealSpikeDamageToAllSurroundingEnemies(CardData characterCard, int damage)
    {
        LevelControl.Direction currentDirection = LevelControl.Direction.UP;
        bool wasActivated = false;

        for (int i = 0; i < 4; i++)
        {
            CardData neighborCardData = logicHelperMethods.GetCardInThisDirectionFromThisCard(characterCard, currentDirection);
            if (neighborCardData != null)
            {
                if (neighborCardData.cardType == CARDS.CardType.ENEMY)
                {
                    wasActivated = true;

                    // Min(damage, health) stops health at 0 instead of going negative.
                    neighborCardData.health -= Mathf.Min(damage, neighborCardData.health);

                    graphics.ExecuteCardAnimationForThisCardData(neighborCardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, 0));

                    graphics.ExecuteCardAnimationForThisCardData(characterCard,
                        new CardAnimationInstruction(CardGraphics.AnimationType.CACTUS_SPIKE, 0, currentDirection));

                    // An enemy left at 0 is reborn in place. A survivor just plays a directional
                    // GOT_HIT.
                    if (neighborCardData.health == 0)
                    {
                        cards.ChangeCardDataOnReborn(neighborCardData);
                        graphics.ExecuteCardAnimationForThisCardData(neighborCardData,
                            new CardAnimationInstruction(CardGraphics.AnimationType.CHANGED));
                    }
                    else
                    {
                        graphics.ExecuteCardAnimationForThisCardData(neighborCardData,
                            new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT, 0, currentDirection));

                    }
                }
            }
            currentDirection = logicHelperMethods.GetNewDirectionClockwise(currentDirection);
        }

        // One sound per call, however many neighbours were hit.
        if (wasActivated)
        {
            sound.PlayCactusThornSound(0);
        }
    }

    /// <summary>
    /// Checks the four neighbours of an evil cactus and hits every HEALTH, CHARACTER or WEAPON card
    /// among them. HEALTH and WEAPON cards lose bonus. The character loses health only if it has
    /// more than 1 health and is not a CHARACTER_CACTUS.
    /// </summary>
    private void DealSpikeDamageFromEvilCactusToAllGoodCards
        (CardData evilCharacterCard, int damage, ref float changesAfterMovementDelay)
    {
        LevelControl.Direction currentDirection = LevelControl.Direction.UP;
        bool wasActivated = false;

        for (int i = 0; i < 4; i++)
        {
            CardData neighboringCard = logicHelperMethods.GetCardInThisDirectionFromThisCard(evilCharacterCard, currentDirection);

            if (neighboringCard != null)
            {
                // Any qualifying neighbour raises the wait to at least 0.3 and marks the thorn
                // sound to play, even a cactus character that takes no damage.
                if (neighboringCard.cardType == CARDS.CardType.HEALTH ||
                    neighboringCard.cardType == CARDS.CardType.CHARACTER ||
                    neighboringCard.cardType == CARDS.CardType.WEAPON)
                {
                    changesAfterMovementDelay = Mathf.Max(0.3f, changesAfterMovementDelay);
                    wasActivated = true;

                    // The character with more than 1 health always shows a health-text drop, even
                    // as a CHARACTER_CACTUS whose health is left unchanged.
                    if (neighboringCard.cardType == CARDS.CardType.CHARACTER && neighboringCard.health > 1)
                    {
                        if (neighboringCard.cardSubType != CARDS.CardSubType.CHARACTER_CACTUS)
                        {
                            neighboringCard.health -= Mathf.Min(damage, neighboringCard.health);
                            if (neighboringCard.health < 0) neighboringCard.health = 0;
                        }

                        graphics.ExecuteCardAnimationForThisCardData(neighboringCard,
                            new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, 0));
                    }

                    if (neighboringCard.cardType == CARDS.CardType.HEALTH || neighboringCard.cardType == CARDS.CardType.WEAPON)
                    {
                        // Bonus is reduced by at most its current value, so it bottoms out at 0,
                        // which the reborn check below tests for exactly.
                        neighboringCard.bonus -= Mathf.Min(damage, neighboringCard.bonus);
                        graphics.ExecuteCardAnimationForThisCardData(neighboringCard, new CardAnimationInstruction(CardGraphics.AnimationType.BONUS_TEXT_DECREASE, 0));
                    }

                    graphics.ExecuteCardAnimationForThisCardData(evilCharacterCard,
                        new CardAnimationInstruction(CardGraphics.AnimationType.CACTUS_SPIKE, 0, currentDirection));

                    // A HEALTH or WEAPON card whose bonus reached 0 is reborn in place. Every
                    // other neighbour that was struck just plays a directional GOT_HIT.
                    if ((neighboringCard.cardType == CARDS.CardType.HEALTH ||
                         neighboringCard.cardType == CARDS.CardType.WEAPON)
                        && neighboringCard.bonus == 0)
                    {
                        cards.ChangeCardDataOnReborn(neighboringCard);
                        graphics.ExecuteCardAnimationForThisCardData(neighboringCard,
                            new CardAnimationInstruction(CardGraphics.AnimationType.CHANGED));
                    }

                    else if (neighboringCard.cardType == CARDS.CardType.CHARACTER && neighboringCard.bonus == 0)
                        graphics.ExecuteCardAnimationForThisCardData(neighboringCard,
                            new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT, 0, currentDirection));

                    else
                        graphics.ExecuteCardAnimationForThisCardData(neighboringCard,
                            new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT, 0, currentDirection));


                }
            }
            currentDirection = logicHelperMethods.GetNewDirectionClockwise(currentDirection);
        }

        if (wasActivated)
        {
            sound.PlayCactusThornSound(0);
        }
    }

    /// <summary>
    /// Applies each enemy's per-step behaviour by subtype, then the shared poison, burning and
    /// healing ticks, then more subtype actions. The checks are independent ifs, so one card can
    /// trigger several blocks in one call.
    /// </summary>
    private void ChangeEnemyCard(CardData cardData, ref float changesAfterMovementDelay)
    {
        // OCTOSPHERE and EVIL_ALCHEMIST drop POISONED here. That happens before the poison tick
        // below, which therefore no longer matches for them.
        if (cardData.cardSubType == CARDS.CardSubType.OCTOSPHERE || cardData.cardSubType == CARDS.CardSubType.EVIL_ALCHEMIST)
        {
            if (cardData.currentEffect == CardData.CardCurrentEffect.POISONED)
            {
                    graphics.ExecuteCardAnimationForThisCardData(cardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                    cardData.currentEffect = CardData.CardCurrentEffect.NULL;
            }
        }

        if (cardData.cardSubType == CARDS.CardSubType.CTHULHU)
        {
            graphics.ExecuteCardAnimationForThisCardData(cardData,
                new CardAnimationInstruction(CardGraphics.AnimationType.MOVE_CTHULHU_EYE));
        }

        if (cardData.cardSubType == CARDS.CardSubType.WOODEN_TOTEM)
        {
            // The totem gains exactly as much health as the character gained since the last
            // counted step. It does so only if the character actually gained health, a previous
            // snapshot exists, and the totem is below cardLevel * 4. Example: previous 5 and this
            // turn 8 gives +3.
            int healthChange = characterHealthOnThisTurn - characterHealthOnThePreviousTurn;
            if (healthChange > 0 && characterHealthOnThePreviousTurn != 0 && cardData.health < cardData.cardLevel * 4)
            {
                cardData.health += healthChange;

                graphics.ExecuteCardAnimationForThisCardData(cardData,
                    new CardAnimationInstruction(CardGraphics.AnimationType.HEALING_EFFECT, 0));
                graphics.ExecuteCardAnimationForThisCardData(cardData,
                    new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0));
            }
        }

        // The water jellyfish may put out one burning enemy neighbour.
        if (cardData.cardSubType == CARDS.CardSubType.JELLYFISH_WATER)
        {
            StartJellyFishWaterExtinguishingFire(cardData);
        }

        if (cardData.cardSubType == CARDS.CardSubType.EYE_BIG)
        {
            graphics.ExecuteCardAnimationForThisCardData(cardData,
                new CardAnimationInstruction(CardGraphics.AnimationType.MOVE_BIG_EYES));
        }

        // Same poison rules as the character's: the application step is skipped, health never goes
        // below 1 from poison, and a zero timer ends the effect.
        if (cardData.currentEffect == CardData.CardCurrentEffect.POISONED)
        {
            if (cardData.wasPoisonedOnThisStep == false)
            {
                if (cardData.poisonTimer > 0)
                {
                    cardData.poisonTimer--;
                    if (cardData.health > 1)
                    {
                        cardData.health--;
                        graphics.ExecuteCardAnimationForThisCardData(cardData,
                            new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, 0));
                        graphics.ExecuteCardAnimationForThisCardData(cardData,
                            new CardAnimationInstruction(CardGraphics.AnimationType.POISON_HIT, 0));
                    }
                    else
                    {
                        graphics.ExecuteCardAnimationForThisCardData(cardData,
                            new CardAnimationInstruction(CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                        cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                    }
                }
                else
                {
                    graphics.ExecuteCardAnimationForThisCardData(cardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                    cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                }
            }
            else
            {
                cardData.wasPoisonedOnThisStep = false;
            }
        }

        // Burning follows the same pattern, with its own start flag and timer. At health 1 the
        // fire goes out rather than killing.
        if (cardData.currentEffect == CardData.CardCurrentEffect.BURNING)
        {
            if (cardData.startedBurningOnThisStep == false)
            {
                if (cardData.burningTimer > 0)
                {
                    cardData.burningTimer--;
                    if (cardData.health > 1)
                    {
                        cardData.health--;
                        graphics.ExecuteCardAnimationForThisCardData(cardData,
                            new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, 0));
                        graphics.ExecuteCardAnimationForThisCardData(cardData,
                            new CardAnimationInstruction(CardGraphics.AnimationType.FIRE_HIT, 0));
                    }
                    else
                    {
                        graphics.ExecuteCardAnimationForThisCardData(cardData,
                            new CardAnimationInstruction(CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                        cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                    }
                }
                else
                {
                    graphics.ExecuteCardAnimationForThisCardData(cardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                    cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                }

            }
            else
            {
                cardData.startedBurningOnThisStep = false;
            }

        }

        // Enemy healing has no start-step skip and no zero-health guard. Every call with a
        // positive timer spends a tick and heals up to maxHealth.
        if (cardData.currentEffect == CardData.CardCurrentEffect.HEALING)
        {
            if (cardData.healingTimer > 0)
            {
                cardData.healingTimer--;
                if (cardData.health < cardData.maxHealth)
                {
                    cardData.health++;
                    graphics.ExecuteCardAnimationForThisCardData(cardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0));
                    graphics.ExecuteCardAnimationForThisCardData(cardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.HEALING_EFFECT, 0));
                }
            }
            else
            {
                cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                graphics.ExecuteCardAnimationForThisCardData(cardData,
                    new CardAnimationInstruction(CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
            }

        }

        // The spider hides while the character has a weapon and shows again once it has none. The
        // flag check makes each switch animate only once.
        if (cardData.cardSubType == CARDS.CardSubType.SPIDER)
        {
            if (CharacterHasWeapon())
            {
                if (cardData.spiderIsHidden == false)
                {
                    cardData.spiderIsHidden = true;
                    graphics.ExecuteCardAnimationForThisCardData(cardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.SPIDER_HIDE));
                    graphics.ExecuteCardAnimationForThisCardData(cardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.HIDE_HEALTH));
                }
            }
            else
            {
                if (cardData.spiderIsHidden == true)
                {
                    cardData.spiderIsHidden = false;
                    graphics.ExecuteCardAnimationForThisCardData(cardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.SPIDER_SHOW));
                    graphics.ExecuteCardAnimationForThisCardData(cardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_HEALTH));
                }
            }
        }

        // A goblin may steal gold from one neighbouring COIN card.
        if (cardData.cardSubType == CARDS.CardSubType.GOBLIN)
        {
            GoblinTriesToStealFromNeighbouringCard(cardData);
        }

        // The healing mage gives 1 health to one neighbouring enemy.
        if (cardData.cardSubType == CARDS.CardSubType.MAGE_HEALING_OTHERS)
        {
            HealRandomNeighbourEnemy(cardData);
        }

        // The necromancer heals one skeleton anywhere on the grid.
        if (cardData.cardSubType == CARDS.CardSubType.NECROMANCER)
        {
            HealRandomSkeleton(cardData);
        }
    }


    #region ENEMY CARD TYPE ACTIONS

    /// <summary>
    /// Checks neighbours in the fixed order UP, RIGHT, DOWN, LEFT, starting at a random index. It
    /// puts out the first burning enemy it finds and stops.
    /// </summary>
    private void StartJellyFishWaterExtinguishingFire(CardData cardData)
    {
        // The integer Random.Range excludes 4, so the start index is 1, 2 or 3 and the search
        // never begins at UP.
        int startDirection = Random.Range(1, 4);
        LevelControl.Direction[] directionsArray =
        {
            LevelControl.Direction.UP, LevelControl.Direction.RIGHT, LevelControl.Direction.DOWN, LevelControl.Direction.LEFT
        };

        for (int i = 0; i < 4; i++)
        {
            // Wraps the index into 0..3. Example: start 3 visits 3, 0, 1, 2, which is LEFT, UP,
            // RIGHT, DOWN.
            int directionIndex = (i + startDirection);
            if (directionIndex > 3)
                directionIndex -= 4;

            CardData neighbor = logicHelperMethods.GetCardInThisDirectionFromThisCard(cardData, directionsArray[directionIndex]);
            if (neighbor != null)
            {
                // Only ENEMY neighbours with BURNING qualify. The effect is cleared immediately,
                // and the visuals follow at 0.1 and 0.4.
                if (neighbor.cardType == CARDS.CardType.ENEMY && neighbor.currentEffect == CardData.CardCurrentEffect.BURNING)
                {
                    //we found burning neighbour, lets put out his fire
                    neighbor.currentEffect = CardData.CardCurrentEffect.NULL;

                    graphics.ExecuteCardAnimationForThisCardData(cardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.WATER_SHOOTING_EFFECT, 0.01f, directionsArray[directionIndex]));

                    graphics.ExecuteCardAnimationForThisCardData(neighbor, new CardAnimationInstruction(CardGraphics.AnimationType.WATER_FIRE_OFF, 0.1f));
                    graphics.ExecuteCardAnimationForThisCardData(neighbor, new CardAnimationInstruction(CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS, 0.4f));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Same random-start neighbour search as the jellyfish. It heals the first non-spider enemy by
    /// 1, with no maxHealth cap.
    /// </summary>
    private void HealRandomNeighbourEnemy(CardData cardData)
    {
        int startDirection = Random.Range(1, 4);
        LevelControl.Direction[] directionsArray =
        {
            LevelControl.Direction.UP, LevelControl.Direction.RIGHT, LevelControl.Direction.DOWN, LevelControl.Direction.LEFT
        };

        for (int i = 0; i < 4; i++)
        {
            int directionIndex = (i + startDirection);
            if (directionIndex > 3)
                directionIndex -= 4;

            CardData neighbor = logicHelperMethods.GetCardInThisDirectionFromThisCard(cardData, directionsArray[directionIndex]);
            if (neighbor != null)
            {
                if (neighbor.cardType == CARDS.CardType.ENEMY && neighbor.cardSubType != CARDS.CardSubType.SPIDER)
                {
                    neighbor.health += 1;
                    graphics.ExecuteCardAnimationForThisCardData(neighbor, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0.8f));
                    graphics.ExecuteCardAnimationForThisCardData(neighbor, new CardAnimationInstruction(CardGraphics.AnimationType.HEALING_EFFECT, 0.8f));

                    graphics.ExecuteCardAnimationForThisCardData(cardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.HEALING_SHOOTING_EFFECT, 0.1f, directionsArray[directionIndex]));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Heals the skeleton returned by GetRandomSkeletonWithNonZeroHealth by 1 and does nothing when
    /// it returns null.
    /// </summary>
    private void HealRandomSkeleton(CardData cardData)
    {
        CardData skeletonCard = GetRandomSkeletonWithNonZeroHealth();
        if (skeletonCard != null)
        {
            skeletonCard.health++;
            graphics.ExecuteCardAnimationForThisCardData(skeletonCard, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0.3f));
            graphics.ExecuteCardAnimationForThisCardData(skeletonCard, new CardAnimationInstruction(CardGraphics.AnimationType.HEALING_EFFECT, 0.3f));
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALING_EFFECT, 0.2f));
        }
    }

    /// <summary>
    /// Returns the first skeleton-subtype card with health from 1 to 19, found by a wrap-around
    /// scan from a random cell. It returns null if there is none.
    /// </summary>
    private CardData GetRandomSkeletonWithNonZeroHealth()
    {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;
        int randomRow = Random.Range(0, rowWidth);
        int randomColumn = Random.Range(0, columnWidth);

        // Both loops run a full width from the random start and wrap indices back into range.
        // Example: rowWidth 3 and randomRow 2 scans rows 2, 0, 1. Each row starts at the same
        // random column.
        for (int i = randomRow; i < rowWidth + randomRow; i++)
        {
            for (int j = randomColumn; j < columnWidth + randomColumn; j++)
            {
                int ii = i;
                int jj = j;
                if (ii >= rowWidth) ii = ii - rowWidth;
                if (jj >= columnWidth) jj = jj - columnWidth;

                // Skeleton subtypes come from cards.listOfSkeletons. Health must be above 0 and
                // below 20.
                if (cards.listOfSkeletons.Contains(levelControl.logicData.cardsDataArray[ii, jj].cardSubType) &&
                    levelControl.logicData.cardsDataArray[ii, jj].health > 0 && 
                    levelControl.logicData.cardsDataArray[ii, jj].health < 20)
                    return levelControl.logicData.cardsDataArray[ii, jj];
            }
        }
        return null;
    }



    /// <summary>
    /// Searches neighbours from a random start, like the jellyfish. The goblin robs the first COIN
    /// card found, moves the stolen gold into its own count and stops.
    /// </summary>
    private void GoblinTriesToStealFromNeighbouringCard(CardData cardData)
    {
        float additionalDelay = 0;

        // Extra delay applies when the goblin was placed this step, or when a newly placed
        // neighbour is seen below, so its robbery animations start after the new card appears.
        if (cardData.thisCardAgeInSteps == 0) additionalDelay = 0.3f;

        // A goblin with no health does nothing.
        if (cardData.health <= 0) return;

        int startDirection = Random.Range(1, 4);
        LevelControl.Direction[] directionsArray =
        {
            LevelControl.Direction.UP, LevelControl.Direction.RIGHT, LevelControl.Direction.DOWN, LevelControl.Direction.LEFT
        };


        for (int i = 0; i < 4; i++)
        {
            int directionIndex = (i + startDirection);
            if (directionIndex > 3)
                directionIndex -= 4;

            CardData neighbor = logicHelperMethods.GetCardInThisDirectionFromThisCard(cardData, directionsArray[directionIndex]);
            if (neighbor != null)
            {
                // Every neighbour checked, not just the coin, can switch on the extra delay.
                if (neighbor.thisCardAgeInSteps == 0) additionalDelay = 0.3f;
                if (neighbor.cardType == CARDS.CardType.COIN)
                {
                    // Steals 1 to 3 gold, the integer Random.Range excluding 4, but never more
                    // than the coin holds. Example: a roll of 3 against bonus 2 steals 2.
                    int stolenGold = Mathf.Min(Random.Range(1, 4), neighbor.bonus);
                    neighbor.bonus -= stolenGold;
                    graphics.ExecuteCardAnimationForThisCardData(cardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.STEALING_GOLD, additionalDelay, directionsArray[directionIndex]));
                    graphics.ExecuteCardAnimationForThisCardData(neighbor, new CardAnimationInstruction(CardGraphics.AnimationType.RECIEVED_DAMAGE_AND_LIVED, additionalDelay));
                    graphics.ExecuteCardAnimationForThisCardData(neighbor,
                        new CardAnimationInstruction(CardGraphics.AnimationType.BONUS_TEXT_DECREASE, additionalDelay));
                    graphics.ExecuteCardAnimationForThisCardData(neighbor,
                        new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_PROPER_SPRITE, additionalDelay + 0.1f));

                    // An emptied coin is turned into RARE_BONUS / EMPTY directly instead of going
                    // through ChangeCardDataOnReborn.
                    if (neighbor.bonus <= 0)
                    {
                        neighbor.cardType = CARDS.CardType.RARE_BONUS; //cardTypeToReplaceIt
                        neighbor.cardSubType = CARDS.CardSubType.EMPTY; //cardTypeToReplaceIt
                        graphics.ExecuteCardAnimationForThisCardData(neighbor, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGED,
                            additionalDelay + 0.4f));
                        graphics.ExecuteCardAnimationForThisCardData(neighbor,
                            new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_PROPER_SPRITE, additionalDelay + 0.5f));
                    }

                    // The gold and robbery count are kept on the goblin's own CardData, and its
                    // sprite is redrawn last at +0.8.
                    cardData.goblinsGold += stolenGold;
                    cardData.goblinNumberOfSuccessfulRoberies++;
                    graphics.ExecuteCardAnimationForThisCardData(cardData,
                        new CardAnimationInstruction(CardGraphics.AnimationType.REDRAW_GOBLIN_SPRITE, additionalDelay + 0.8f));
                    break;
                }
            }
        }
    }


    #endregion

    /// <summary>
    /// The character counts as armed only when mainWeaponAttackValue is above 0.
    /// </summary>
    private bool CharacterHasWeapon()
    {
        if (levelControl.logicData.characterCardData.mainWeaponAttackValue > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rotating traps turn and return at once. Bombs tick and may explode, then FOLDING_SPIKES and
    /// FOLDING_SPIKES_POISONED flip between active and inactive every step.
    /// </summary>
    private void ChangeTrapCard(CardData cardData, ref float changesAfterMovementDelay)
    {
        // The early return keeps rotating traps out of the bomb check and the spikes switch.
        if (cards.listOfAllRotatingTraps.Contains(cardData.cardSubType))
        {
            RotateTrapAndAddRotationAnimation(cardData);
            return;
        }
        else if (cards.BombsList.Contains(cardData.cardSubType))
        {
            // The timer drops by one each step, and the bomb sprite is refreshed on every tick.
            cardData.bombTimer--;

            graphics.ExecuteCardAnimationForThisCardData(cardData,
                new CardAnimationInstruction(CardGraphics.AnimationType.BOMB_SHOW_NEW_SPRITE, 0));

            // The bomb explodes only when the timer hits exactly 0, passing its own health to
            // ExplodeCard, and the step waits at least 0.5.
            if (cardData.bombTimer == 0)
            {
                if (0.5f > changesAfterMovementDelay) changesAfterMovementDelay = 0.5f;
                levelControl.logicCollision.ExplodeCard(cardData, cardData.health);
            }
        }

        // Both spike subtypes toggle in the same way, and the graphics then show whichever spike
        // state is now current.
        switch (cardData.cardSubType)
        {
            case CARDS.CardSubType.FOLDING_SPIKES:
                {
                    if (cardData.trapSpikesAreActive == true)
                    {
                        cardData.trapSpikesAreActive = false;
                    }
                    else
                    {
                        cardData.trapSpikesAreActive = true;
                    }
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_CORRECT_TRAP_SPIKES));
                    break;
                }

            case CARDS.CardSubType.FOLDING_SPIKES_POISONED:
                {
                    if (cardData.trapSpikesAreActive == true)
                    {
                        cardData.trapSpikesAreActive = false;
                    }
                    else
                    {
                        cardData.trapSpikesAreActive = true;
                    }
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_CORRECT_TRAP_SPIKES));
                    break;
                }
        }
    }

    /// <summary>
    /// Turns the trap a quarter turn, cycling the rotation 0, -90, -180, -270 and back to 0; any
    /// other stored angle is left unchanged. Each direction the trap covers moves clockwise: UP to
    /// RIGHT, RIGHT to DOWN, DOWN to LEFT, LEFT to UP.
    /// </summary>
    private void RotateTrapAndAddRotationAnimation(CardData cardData)
    {
        // The rotation animation is issued before the data changes.
        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.IMAGE_ROTATED_90_DEGREES, 0));

        // turning logic

        if (cardData.cardRotationInDegrees == 0)
        {
            cardData.cardRotationInDegrees = -90;
        }
        else if (cardData.cardRotationInDegrees == -90)
        {
            cardData.cardRotationInDegrees = -180;
        }
        else if (cardData.cardRotationInDegrees == -180)
        {
            cardData.cardRotationInDegrees = -270;
        }
        else if (cardData.cardRotationInDegrees == -270)
        {
            cardData.cardRotationInDegrees = 0;
        }

        // Each entry is rewritten in place, so the list keeps its length and order and only the
        // directions turn.
        for (int directionIndex = 0; directionIndex < cardData.trapDirectionsList.Count; directionIndex++)
        {
            LevelControl.Direction trapDirection = cardData.trapDirectionsList[directionIndex];

            if (trapDirection == LevelControl.Direction.UP)      cardData.trapDirectionsList[directionIndex] = LevelControl.Direction.RIGHT;
            else if (trapDirection == LevelControl.Direction.RIGHT)    cardData.trapDirectionsList[directionIndex] = LevelControl.Direction.DOWN;
            else if (trapDirection == LevelControl.Direction.DOWN)     cardData.trapDirectionsList[directionIndex] = LevelControl.Direction.LEFT;
            else if (trapDirection == LevelControl.Direction.LEFT) cardData.trapDirectionsList[directionIndex] = LevelControl.Direction.UP;
        }

    }


}
