/*
 * Upgrades cards after a board change: every full row or column of COIN_1 cards becomes rubies or
 * sapphires, and every pair of adjacent skeletons of the same family is upgraded to its stronger
 * form. CheckForMatchingRowsAndColumns first copies all card subtypes into a snapshot, then scans
 * rows, columns and neighbouring skeleton pairs against that snapshot. It calls TurnRow,
 * TurnColumn and TurnSkeletons, which change the live CardData and queue sound, achievement and
 * animation calls. It relies on the component references that Awake caches.
 */
using UnityEngine;

public class LogicCheckForThreeCoinsInARow : MonoBehaviour {

    /// <summary>
    /// Sibling components cached by Awake; every method below dereferences them, so none may run
    /// before Awake.
    /// </summary>
    private LevelControl levelControl;
    private Graphics1     graphics;
    private Sound         sound;
    private Achievements    achievements;


    private void Awake() {

        // All four are looked up on this same GameObject, so LevelControl, Graphics1, Sound and
        // Achievements must sit beside this script.
        levelControl = GetComponent<LevelControl        >();
        graphics     = GetComponent<Graphics1           >();
        sound        = GetComponent<Sound               >();
        achievements = GetComponent<Achievements        >();
    }

    /// <summary>
    /// Board dimensions come from logicData: rowWidth is the first array index and columnWidth the
    /// second.
    /// </summary>
    public void CheckForMatchingRowsAndColumns() {

        int rows    = levelControl.logicData.rowWidth;
        int columns = levelControl.logicData.columnWidth;
        // Snapshot taken before any turning, so all row, column and skeleton checks see the board
        // as it was on entry.
        CARDS.CardSubType[,] cardSubTypesOfBoard = new CARDS.CardSubType[rows, columns];
        for (int i = 0; i < rows; i++) {
            for (int j = 0; j < columns; j++) {
                cardSubTypesOfBoard[i, j] = levelControl.logicData.cardsDataArray[i, j].cardSubType;
            }
        }

        // Now check for 3 in a row or columns.
        for (int i = 0; i < rows; i++) {
            // A row qualifies only if no cell differs from COIN_1, so it needs the full board
            // width, not just three. With zero columns the inner loop never runs and the row
            // counts as turnable.
            bool isRowTurnable = true;
            for (int j = 0; j < columns; j++) {
                if (cardSubTypesOfBoard[i, j] != CARDS.CardSubType.COIN_1) {
                    isRowTurnable = false; 
                }
            }
            if (isRowTurnable)
                TurnRow(i);
        }

        // Columns are tested against the unchanged snapshot. A cell in both a full coin row and a
        // full coin column is turned twice, so its bonus is multiplied by 4 and RubiesCreated
        // fires once per line.
        for (int i = 0; i < columns; i++) {
            bool isColumnTurnable = true;
            for (int j = 0; j < rows; j++) {
                if (cardSubTypesOfBoard[j, i] != CARDS.CardSubType.COIN_1) {
                    isColumnTurnable = false; 
                }
            }
            if (isColumnTurnable)
                TurnColumn(i);
        }

        // Now check for 2 skeletons in a row or column.
        bool[,] shouldThisSkeletonBeTurned = new bool[rows, columns];
        for (int i = 0; i < rows; i++) {
            for (int j = 0; j < columns; j++) {
                shouldThisSkeletonBeTurned[i, j] = false;
            }
        }
        // The two families are OLD/OLD_2 and OLD_HORNS/OLD_HORNS_2; a pair matches only within one
        // family.
        CARDS.CardSubType skeleton1 = CARDS.CardSubType.SKELETON_OLD;
        CARDS.CardSubType skeleton2 = CARDS.CardSubType.SKELETON_OLD_2;
        CARDS.CardSubType skeleton3 = CARDS.CardSubType.SKELETON_OLD_HORNS;
        CARDS.CardSubType skeleton4 = CARDS.CardSubType.SKELETON_OLD_HORNS_2;
        for (int i = 0; i < rows; i++) {
            // Horizontal neighbours (j-1, j) are compared. In the row [OLD, OLD_2, OLD_HORNS],
            // cells 0 and 1 are marked, but cell 2 is not, because it is from the other family.
            for (int j = 1; j < columns; j++) {
                if (cardSubTypesOfBoard[i, j-1] == skeleton1 || cardSubTypesOfBoard[i, j-1] == skeleton2) {
                    if (cardSubTypesOfBoard[i, j] == skeleton1 || cardSubTypesOfBoard[i, j] == skeleton2) {
                        shouldThisSkeletonBeTurned[i, j-1] = true;
                        shouldThisSkeletonBeTurned[i, j  ] = true;
                    }
                }
                if (cardSubTypesOfBoard[i, j-1] == skeleton3 || cardSubTypesOfBoard[i, j-1] == skeleton4) {
                    if (cardSubTypesOfBoard[i, j] == skeleton3 || cardSubTypesOfBoard[i, j] == skeleton4) {
                        shouldThisSkeletonBeTurned[i, j-1] = true;
                        shouldThisSkeletonBeTurned[i, j  ] = true;
                    }
                }
            }
        }
        // Same pairing for vertical neighbours (i-1, i); marks from both passes accumulate, so a
        // cell in any matching pair is flagged once.
        for (int i = 1; i < rows; i++) {
            for (int j = 0; j < columns; j++) {
                if (cardSubTypesOfBoard[i-1, j] == skeleton1 || cardSubTypesOfBoard[i-1, j] == skeleton2) {
                    if (cardSubTypesOfBoard[i, j] == skeleton1 || cardSubTypesOfBoard[i, j] == skeleton2) {
                        shouldThisSkeletonBeTurned[i-1, j] = true;
                        shouldThisSkeletonBeTurned[i, j  ] = true;
                    }
                }
                if (cardSubTypesOfBoard[i-1, j] == skeleton3 || cardSubTypesOfBoard[i-1, j] == skeleton4) {
                    if (cardSubTypesOfBoard[i, j] == skeleton3 || cardSubTypesOfBoard[i, j] == skeleton4) {
                        shouldThisSkeletonBeTurned[i-1, j] = true;
                        shouldThisSkeletonBeTurned[i, j  ] = true;
                    }
                }
            }
        }
        // Marked cells already in the _2 form are left unchanged by TurnSkeletons.
        TurnSkeletons(shouldThisSkeletonBeTurned);

    }

    /// <summary>
    /// Converts every card in the given row to a rare bonus and doubles its bonus, for example from
    /// 5 to 10.
    /// </summary>
    private void TurnRow(int row) {
        int columns = levelControl.logicData.columnWidth;

        achievements.RubiesCreated();
        // Width 3 gives rubies with the ruby sound; any other width gives sapphires with the
        // sapphire sound.
        if (columns == 3) {
            sound.PlayRubySound(0f);
        } else {
            sound.PlaySapphireSound(0f);
        }
        
        for (int i = 0; i < columns; i++) {
            CardData cardData = levelControl.logicData.cardsDataArray[row, i];
            cardData.cardType = CARDS.CardType.RARE_BONUS;
            if(columns == 3)
                cardData.cardSubType = CARDS.CardSubType.RUBY;
            else
                cardData.cardSubType = CARDS.CardSubType.SAPPHIRE;
            cardData.bonus *= 2;
            // Two animations are queued per card: first the bonus text, then the sprite swap.
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.BONUS_TEXT_INCREASE, 0.2f));
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE, 0.2f));
        }

    }

    /// <summary>
    /// Mirror of TurnRow along a column, where the column height decides between ruby and sapphire.
    /// </summary>
    private void TurnColumn(int column) {
        int rows = levelControl.logicData.rowWidth;

        achievements.RubiesCreated();
        if (rows == 3) {
            sound.PlayRubySound(0f);
        }
        else {
            sound.PlaySapphireSound(0f);
        }

        for (int i = 0; i < rows; i++) {
            CardData cardData = levelControl.logicData.cardsDataArray[i, column];

            cardData.cardType = CARDS.CardType.RARE_BONUS;
            if (rows == 3)
                cardData.cardSubType = CARDS.CardSubType.RUBY;
            else
                cardData.cardSubType = CARDS.CardSubType.SAPPHIRE;
            cardData.bonus *= 2;
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.BONUS_TEXT_INCREASE, 0.2f));
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE, 0.2f));
        }

    }

    /// <summary>
    /// Reads the live card array, not the snapshot; coin turning only changes coin cells, so
    /// skeleton subtypes are the same as when they were marked.
    /// </summary>
    private void TurnSkeletons(bool[,] shouldThisSkeletonBeTurned) {
        int rows    = levelControl.logicData.rowWidth;
        int columns = levelControl.logicData.columnWidth;
        for (int i = 0; i < rows; i++) {
            for (int j = 0; j < columns; j++) {
                if (shouldThisSkeletonBeTurned[i, j]) {
                    // OLD becomes OLD_2 with health doubled. The next check cannot also match,
                    // because OLD_2 is not OLD_HORNS.
                    if (levelControl.logicData.cardsDataArray[i, j].cardSubType == CARDS.CardSubType.SKELETON_OLD) {
                        CardData cardData = levelControl.logicData.cardsDataArray[i, j];
                        cardData.cardSubType = CARDS.CardSubType.SKELETON_OLD_2;
                        cardData.health *= 2;
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0.2f));
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE, 0.2f));
                    }
                    // OLD_HORNS becomes OLD_HORNS_2 with health doubled, for example from 3 to 6,
                    // and then gets the same two animations.
                    if (levelControl.logicData.cardsDataArray[i, j].cardSubType == CARDS.CardSubType.SKELETON_OLD_HORNS) {
                        CardData cardData = levelControl.logicData.cardsDataArray[i, j];
                        cardData.health *= 2;
                        cardData.cardSubType = CARDS.CardSubType.SKELETON_OLD_HORNS_2;
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0.2f));
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE, 0.2f));
                    }
                }
            }
        }
    }
}
