using UnityEngine;

// steals gold from the enemies it kills: half their level
public class ThiefLogicCollision : LogicCollision
{
    protected override void CharacterKilledEnemy(CardData characterCard, CardData enemyCard, float delay)
    {
        TakeGold(Mathf.Max(1, enemyCard.cardLevel / 2), CARDS.CardSubType.COIN_1);
        graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.STEALING_GOLD, delay));
    }
}
