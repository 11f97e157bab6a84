// drinks the blood of the enemies it kills
public class VampireLogicCollision : LogicCollision
{
    const int healthPerKill = 2;

    protected override void CharacterKilledEnemy(CardData characterCard, CardData enemyCard, float delay)
    {
        // Each kill heals the character by healthPerKill, 2, and the blood animation starts after
        // the given delay.
        Heal(characterCard, healthPerKill, false);
        graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(CardGraphics.AnimationType.SUCKING_BLOOD, delay));
    }
}
