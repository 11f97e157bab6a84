using UnityEngine;

// deals the cards of the level: the whole board at the start and one card at a time later
public class LogicNewCard : MonoBehaviour
{
    public void PopulateCardsDataArray()
    {
        throw new System.NotImplementedException();
    }

    public void ChangeCardAtThisLocation(int row, int column, CARDS.CardType cardType, CARDS.CardSubType cardSubType, int cardLevel, bool keepAge)
    {
        throw new System.NotImplementedException();
    }

    public void ChangeAndAnimateCardAtThisLocation(int row, int column, CARDS.CardType cardType, CARDS.CardSubType cardSubType, int cardLevel, bool keepAge, float delay)
    {
        throw new System.NotImplementedException();
    }
}
