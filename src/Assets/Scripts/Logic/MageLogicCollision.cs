/*
 * Extends the mace clash: after the normal hit, an enemy card just beyond the struck one, in the
 * attack's direction, is hit too, a bit later.
 */
using UnityEngine;

// skilled with wands: the blast goes on to the enemy behind the one she strikes
public class MageLogicCollision : LogicCollision
{
    const float secondaryHitDelay = 0.2f;

    public override void ClashWithEnemyWithMace(CardData characterCard, CardData otherCard, LevelControl.Direction directionInWhichCharacterCardAttacked, float delay)
    {
        // Read before the base clash, capped by the struck card's health: attack 5 against 3
        // health carries 3 onward.
        int attackValue = Mathf.Min(characterCard.mainWeaponAttackValue, otherCard.health);
        base.ClashWithEnemyWithMace(characterCard, otherCard, directionInWhichCharacterCardAttacked, delay);

        CardData cardBehind = logicHelperMethods.GetCardInThisDirectionFromThisCard(otherCard, directionInWhichCharacterCardAttacked);
        if (cardBehind != null && cardBehind.cardType == CARDS.CardType.ENEMY)
        {
            HitEnemyWithMace(characterCard, cardBehind, delay + secondaryHitDelay, attackValue, directionInWhichCharacterCardAttacked, true);
        }
    }
}
