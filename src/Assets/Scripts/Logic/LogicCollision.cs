using UnityEngine;

// what happens when the character moves onto a card; the base of the nine characters
public class LogicCollision : MonoBehaviour
{
    protected Graphics1 graphics;
    protected Sound sound;
    protected LogicHelperMethods logicHelperMethods;
    protected LevelControl levelControl;

    public void Initiate()
    {
        throw new System.NotImplementedException();
    }

    public bool CanClashWithThisCard(CardData characterCard, CardData otherCard)
    {
        throw new System.NotImplementedException();
    }

    public void ClashCardsData(CardData characterCard, CardData otherCard)
    {
        throw new System.NotImplementedException();
    }

    public virtual void ClashWithEnemyWithSword(CardData characterCard, CardData otherCard, float delay, LevelControl.Direction directionInWhichCharacterCardAttacked)
    {
        throw new System.NotImplementedException();
    }

    public virtual void ClashWithEnemyWithMace(CardData characterCard, CardData otherCard, LevelControl.Direction directionInWhichCharacterCardAttacked, float delay)
    {
        throw new System.NotImplementedException();
    }

    public virtual void CardGotAttackedFromDistance(CARDS.CardSubType attackingSubType, CardData cardData, int attackValue, ref int damageDealt, LevelControl.Direction directionFromAttackingCardToThisCard, float delay, bool thisIsSpecialAttack)
    {
        throw new System.NotImplementedException();
    }

    public void HitEnemyWithSword(CardData characterCard, CardData enemyCard, float delay, int attackValue, LevelControl.Direction direction)
    {
        throw new System.NotImplementedException();
    }

    public void HitEnemyWithMace(CardData characterCard, CardData enemyCard, float delay, int attackValue, LevelControl.Direction direction, bool isSecondaryHit)
    {
        throw new System.NotImplementedException();
    }

    public void ExplodeCard(CardData cardData, int explosionStrength)
    {
        throw new System.NotImplementedException();
    }

    public void ApplyHurricaneEffect(CardData cardData, int row, float delay)
    {
        throw new System.NotImplementedException();
    }

    public void NullifyWeaponArray()
    {
        throw new System.NotImplementedException();
    }

    public void TakeWeaponFromtheArray()
    {
        throw new System.NotImplementedException();
    }
}
