using UnityEngine;

// healing potions do him half as much again (his immunity to poison is in LogicCardChangesAfterMovement)
public class AlchemistLogicCollision : LogicCollision
{
    const float healingMultiplier = 1.5f;

    protected override int GetPotionStrength(CardData potionCard)
    {
        int strength = base.GetPotionStrength(potionCard);
        return potionCard.cardType == CARDS.CardType.HEALTH ? Mathf.RoundToInt(strength * healingMultiplier) : strength;
    }
}
