using UnityEngine;

// the rooms a portal leads to
public class LogicNewRoom : MonoBehaviour
{
    public enum Rooms
    {
        CRYPT,
        GARDEN,
        TREASURY,
        ARMORY,
        ALCHEMY_LAB
    }

    public Rooms GetRandomRoom()
    {
        throw new System.NotImplementedException();
    }

    public CARDS.CardType GetRoomRandomCardType(Rooms room)
    {
        throw new System.NotImplementedException();
    }

    public CARDS.CardSubType GetRoomRandomCardSubTypeBasedOnType(Rooms room, CARDS.CardType cardType)
    {
        throw new System.NotImplementedException();
    }

    public int GetCardLevelBasedOnSubtype(CARDS.CardSubType cardSubType)
    {
        throw new System.NotImplementedException();
    }

    public int GetRoomTranslationCode(Rooms room)
    {
        throw new System.NotImplementedException();
    }
}
