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

    public CARDS.CardSubType characterSubType;

    const int dungeon44Level = 6; // the only dungeon of 4x4 cards

    public void SetDataForThisLevel(LevelsData levelsData, int level, CARDS.CardSubType characterSubType, LogicPowers logicPowers)
    {
        rowWidth = columnWidth = level == dungeon44Level ? 4 : 3;
        this.characterSubType = characterSubType;
    }

    public void CreateCardDataArray()
    {
        cardsDataArray = new CardData[rowWidth, columnWidth];
        for (int row = 0; row < rowWidth; row++)
        {
            for (int column = 0; column < columnWidth; column++)
            {
                cardsDataArray[row, column] = new CardData { row = row, column = column };
            }
        }
    }

    // the score of the round grows by the amount, the saved gold by the amount times the dungeon's multiplier
    public void IncreaseGoldAndCallGoldAnimation(int amount, Graphics1 graphics, LevelControl levelControl)
    {
        int multiplier = levelControl.levelsData.GetMaxMultiplierBasedOnGameLevel(levelControl.currentLevel);

        levelControl.goldRecievedOnThisLevel.Variable += amount;
        goldEarnedOnThisRound = levelControl.goldRecievedOnThisLevel.Variable;
        levelControl.gameAndCharacterData.totalGoldInPosession += amount * multiplier;
        levelControl.gameAndCharacterData.totalGoldEarned += amount * multiplier;

        graphics.GoldAnimation(multiplier);
    }
}
