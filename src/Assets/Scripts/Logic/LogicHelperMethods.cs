using UnityEngine;

public class LogicHelperMethods : MonoBehaviour
{
    public CardData GetCardInThisDirectionFromThisCard(CardData cardData, LevelControl.Direction direction)
    {
        throw new System.NotImplementedException();
    }

    public LevelControl.Direction GetNewDirectionClockwise(LevelControl.Direction direction)
    {
        throw new System.NotImplementedException();
    }

    public LevelControl.Direction GetDirectionInWhichCard1CanAttackCard2(CardData card1, CardData card2)
    {
        throw new System.NotImplementedException();
    }

    public int RandomiseInt(int value, float share)
    {
        throw new System.NotImplementedException();
    }

    public void SwapTwoCards(CardData card1, CardData card2, float delay)
    {
        throw new System.NotImplementedException();
    }
}
