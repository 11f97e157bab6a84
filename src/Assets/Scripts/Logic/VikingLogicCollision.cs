/*
 * Viking collision: when at least three of the four side neighbours are enemies, a sword or mace
 * attack also hits each enemy on the other three sides. The extra hits use the same damage, capped
 * at the main target's health; with fewer than three enemies, only the base attack runs. Each
 * extra enemy adds 0.2 seconds to the delay, so hits play one after another. A bomb hitting the
 * character card only plays the survived-damage animation.
 */
using UnityEngine;

public class VikingLogicCollision : LogicCollision
{
    CardData[] surroundingCards;
    int directionNumber;

    /// <summary>
    /// Counts enemies first; the attacked card counts too. Example: enemies left, up and right,
    /// nothing below, gives 3 and starts the sweep. With attack 7 and a target health of 4, the cap
    /// is 4, so the other two enemies are each hit for 4, at delay+0.2 and delay+0.4.
    /// </summary>
    public override void ClashWithEnemyWithSword(CardData characterCard, CardData otherCard, float delay, LevelControl.Direction directionInWhichCharacterCardAttacked)
    {
        NullifySurroundingCards();
        int numberOfEnemies = GetNumberOfEnemiesNearby(characterCard);

        if (numberOfEnemies < 3)
        {
            base.ClashWithEnemyWithSword(characterCard, otherCard, delay, directionInWhichCharacterCardAttacked);
        }
        else
        {
            // обычная атака
            int correctMainWeaponAttackValue = Mathf.Min(characterCard.mainWeaponAttackValue, otherCard.health);
            // The cap is computed before the base attack runs, so it uses the attack and health
            // values from before the main hit.
            base.ClashWithEnemyWithSword(characterCard, otherCard, delay, directionInWhichCharacterCardAttacked);



            // просчет нанесения урона другим врагам в этом радиусе
            CardData[] tempSurroundingCards = new CardData[3];
            LevelControl.Direction[] tempDirections = new LevelControl.Direction[4];
            // tempDirections[0] is the attack direction; each later entry comes from the one
            // before it through GetNewDirectionClockwise.
            tempDirections[0] = directionInWhichCharacterCardAttacked;



            for (int i = 0; i < 3; i++)
            {
                tempDirections[i + 1] = logicHelperMethods.GetNewDirectionClockwise(tempDirections[i]);
                tempSurroundingCards[i] = logicHelperMethods.GetCardInThisDirectionFromThisCard(characterCard, tempDirections[i + 1]);

                if (tempSurroundingCards[i] != null)
                {
                    if (tempSurroundingCards[i].cardType == CARDS.CardType.ENEMY)
                    {
                        delay += 0.2f;

                        // A corrosion mouth among the extra targets clears the weapon and plays
                        // its effects at that hit's delay; the hit still uses the cap captured
                        // earlier.
                        if (tempSurroundingCards[i].cardSubType == CARDS.CardSubType.MOUTH_CORROSION)
                        {
                            characterCard.mainWeaponAttackValue = 0;
                            characterCard.weaponSubTypeInPosession = CARDS.CardSubType.NULL;
                            graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_USED_WEAPON_AND_IT_BROKE, delay));
                            graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_DECREASE, delay));
                            sound.PlayAcidSound(delay);
                        }

                        HitEnemyWithSword(characterCard, tempSurroundingCards[i], delay, correctMainWeaponAttackValue, tempDirections[i + 1]);

                    }
                }
            }
        }
    }

    /// <summary>
    /// Same sweep as the sword version, but the parameter order puts direction before delay, and
    /// the extra hits pass true to HitEnemyWithMace.
    /// </summary>
    public override void ClashWithEnemyWithMace(CardData characterCard, CardData otherCard, LevelControl.Direction directionInWhichCharacterCardAttacked, float delay)
    {
        NullifySurroundingCards();
        int numberOfEnemies = GetNumberOfEnemiesNearby(characterCard);

        if (numberOfEnemies < 3)
        {
            base.ClashWithEnemyWithMace(characterCard, otherCard, directionInWhichCharacterCardAttacked, delay);
        }
        else
        {
            // обычная атака
            int correctMainWeaponAttackValue = Mathf.Min(characterCard.mainWeaponAttackValue, otherCard.health);
            base.ClashWithEnemyWithMace(characterCard, otherCard, directionInWhichCharacterCardAttacked, delay);



            // просчет нанесения урона другим врагам в этом радиусе
            CardData[] tempSurroundingCards = new CardData[3];
            LevelControl.Direction[] tempDirections = new LevelControl.Direction[4];
            tempDirections[0] = directionInWhichCharacterCardAttacked;



            for (int i = 0; i < 3; i++)
            {
                tempDirections[i + 1] = logicHelperMethods.GetNewDirectionClockwise(tempDirections[i]);
                tempSurroundingCards[i] = logicHelperMethods.GetCardInThisDirectionFromThisCard(characterCard, tempDirections[i + 1]);

                if (tempSurroundingCards[i] != null)
                {
                    if (tempSurroundingCards[i].cardType == CARDS.CardType.ENEMY)
                    {
                        delay += 0.2f;

                        if (tempSurroundingCards[i].cardSubType == CARDS.CardSubType.MOUTH_CORROSION)
                        {
                            characterCard.mainWeaponAttackValue = 0;
                            characterCard.weaponSubTypeInPosession = CARDS.CardSubType.NULL;
                            graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_USED_WEAPON_AND_IT_BROKE, delay));
                            graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_DECREASE, delay));
                            sound.PlayAcidSound(delay);
                        }

                        HitEnemyWithMace(characterCard, tempSurroundingCards[i], delay, correctMainWeaponAttackValue, tempDirections[i + 1], true);

                    }
                }
            }
        }
    }

    /// <summary>
    /// Gives each attack a fresh four-slot array before GetNumberOfEnemiesNearby fills it.
    /// </summary>
    void NullifySurroundingCards()
    {
        surroundingCards = new CardData[4];
        surroundingCards[0] = null;
        surroundingCards[1] = null;
        surroundingCards[2] = null;
        surroundingCards[3] = null;
    }

    /// <summary>
    /// Counts enemies to the left, up, right and down, giving 0 to 4; an empty or off-grid side
    /// counts as none.
    /// </summary>
    int GetNumberOfEnemiesNearby(CardData characterCardData)
    {
        int number = 0;
        surroundingCards[0] = logicHelperMethods.GetCardInThisDirectionFromThisCard(characterCardData, LevelControl.Direction.LEFT);
        surroundingCards[1] = logicHelperMethods.GetCardInThisDirectionFromThisCard(characterCardData, LevelControl.Direction.UP);
        surroundingCards[2] = logicHelperMethods.GetCardInThisDirectionFromThisCard(characterCardData, LevelControl.Direction.RIGHT);
        surroundingCards[3] = logicHelperMethods.GetCardInThisDirectionFromThisCard(characterCardData, LevelControl.Direction.DOWN);



        IncreaseNumberIfCardDataIsEnemy(surroundingCards[0], ref number);
        IncreaseNumberIfCardDataIsEnemy(surroundingCards[1], ref number);
        IncreaseNumberIfCardDataIsEnemy(surroundingCards[2], ref number);
        IncreaseNumberIfCardDataIsEnemy(surroundingCards[3], ref number);



        return number;
    }



    void IncreaseNumberIfCardDataIsEnemy(CardData cardData, ref int number)
    {
        if (cardData != null)
        {
            if (cardData.cardType == CARDS.CardType.ENEMY)
            {
                number++;
            }
        }
    }



    /// <summary>
    /// A BOMB hitting the character card, found by reference equality with
    /// logicData.characterCardData, only plays the survived animation; this method does not change
    /// health or damageDealt. Any other attack goes to the base handling.
    /// </summary>
    public override void CardGotAttackedFromDistance(CARDS.CardSubType attackingSubType, CardData cardData, int attackValue, ref int damageDealt, LevelControl.Direction directionFromAttackingCardToThisCard, float delay, bool thisIsSpecialAttack)
    {
        if (attackingSubType == CARDS.CardSubType.BOMB && cardData == levelControl.logicData.characterCardData)
        {
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.RECIEVED_DAMAGE_AND_LIVED, delay));
        }
        else
        {
            base.CardGotAttackedFromDistance(attackingSubType, cardData, attackValue, ref damageDealt, directionFromAttackingCardToThisCard, delay, thisIsSpecialAttack);
        }
    }
}
