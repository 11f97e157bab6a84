/*
 * Grid helpers for the board held in levelControl.logicData, which is read at call time rather
 * than cached, so it follows the board LevelControl holds for each new game. A neighbour lookup by
 * direction backs a search for the side on which one card touches another, trying directions in
 * clockwise order. A swap moves two cards between cells and animates both through Graphics1.
 * LevelControl and Graphics1 must sit on the same GameObject, since Awake fetches them there.
 */
using UnityEngine;

public class LogicHelperMethods : MonoBehaviour
{
    LevelControl levelControl;
    Graphics1 graphics;

    void Awake()
    {
        levelControl = GetComponent<LevelControl>();
        graphics = GetComponent<Graphics1>();
    }

    // null past the edge of the board
    public CardData GetCardInThisDirectionFromThisCard(CardData cardData, LevelControl.Direction direction)
    {
        int row = cardData.row;
        int column = cardData.column;

        switch (direction)
        {
            case LevelControl.Direction.UP:
                row--;
                break;
            case LevelControl.Direction.DOWN:
                row++;
                break;
            case LevelControl.Direction.LEFT:
                column--;
                break;
            case LevelControl.Direction.RIGHT:
                column++;
                break;
            // Direction.NULL, or any other value, has no neighbour.
            default:
                return null;
        }

        // Rows are checked against rowWidth and columns against columnWidth. On a 3x3 board, a
        // card at row 0 moving UP gives row -1 and so null.
        if (row < 0 || column < 0 || row >= levelControl.logicData.rowWidth || column >= levelControl.logicData.columnWidth)
        {
            return null;
        }
        return levelControl.logicData.cardsDataArray[row, column];
    }

    public LevelControl.Direction GetNewDirectionClockwise(LevelControl.Direction direction)
    {
        switch (direction)
        {
            case LevelControl.Direction.UP:
                return LevelControl.Direction.RIGHT;
            case LevelControl.Direction.RIGHT:
                return LevelControl.Direction.DOWN;
            case LevelControl.Direction.DOWN:
                return LevelControl.Direction.LEFT;
            case LevelControl.Direction.LEFT:
                return LevelControl.Direction.UP;
        }
        return LevelControl.Direction.NULL;
    }

    // NULL unless the cards are neighbours
    public LevelControl.Direction GetDirectionInWhichCard1CanAttackCard2(CardData card1, CardData card2)
    {
        // The search tries UP, RIGHT, DOWN and LEFT in turn. A null card2 matches the first
        // direction that runs off the board.
        LevelControl.Direction direction = LevelControl.Direction.UP;

        for (int i = 0; i < 4; i++)
        {
            // Compared by reference, so card2 must be the very object stored in the array.
            if (GetCardInThisDirectionFromThisCard(card1, direction) == card2)
            {
                return direction;
            }
            direction = GetNewDirectionClockwise(direction);
        }
        return LevelControl.Direction.NULL;
    }

    // the value give or take this share of it
    public int RandomiseInt(int value, float share)
    {
        // Random.Range on floats includes both ends, and RoundToInt rounds halves to even. For
        // example, value 10 with share 0.4 gives a factor of 0.6 to 1.4, so 6 to 14.
        return Mathf.RoundToInt(value * (1 + Random.Range(-share, share)));
    }

    public void SwapTwoCards(CardData card1, CardData card2, float delay)
    {
        // card1's cell is saved before it is overwritten by card2's.
        int row1 = card1.row;
        int column1 = card1.column;

        card1.row = card2.row;
        card1.column = card2.column;
        card2.row = row1;
        card2.column = column1;

        // Each card is written into the cell it now names, keeping the array index and the card's
        // own row and column in step.
        levelControl.logicData.cardsDataArray[card1.row, card1.column] = card1;
        levelControl.logicData.cardsDataArray[card2.row, card2.column] = card2;

        graphics.ExecuteCardAnimationForThisCardData(card1, new CardAnimationInstruction(CardGraphics.AnimationType.MOVE, delay));
        graphics.ExecuteCardAnimationForThisCardData(card2, new CardAnimationInstruction(CardGraphics.AnimationType.MOVE, delay));
    }
}
