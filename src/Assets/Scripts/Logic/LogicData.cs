// the data of one game on the board; LevelControl makes a new one for each start
public class LogicData
{
    public int rowWidth, columnWidth;
    public CardData[,] cardsDataArray;
    public CardData characterCardData;
    public CardData lastCreatedCardData;
    public int goldEarnedOnThisRound;
    public bool newRoom;
    public int hurricaneRow = 999, fireStormRow = 999; // 999 = no such row
    public int blindnessTimer;
    public bool characterIsBlind;
    public bool evilVampireWasHit;

    public void SetDataForThisLevel(LevelsData levelsData, int level, CARDS.CardSubType characterSubType, LogicPowers logicPowers)
    {
        throw new System.NotImplementedException();
    }

    public void CreateCardDataArray()
    {
        throw new System.NotImplementedException();
    }

    public void IncreaseGoldAndCallGoldAnimation(int amount, Graphics1 graphics, LevelControl levelControl)
    {
        throw new System.NotImplementedException();
    }
}
