using UnityEngine;

public class CardDimentions : MonoBehaviour
{
    const float distanceBetweenCardsOn3x3 = 1.65f; // on 4x4 the cards are smaller (Graphics1 scales them) and closer
    const float boardCenterY = -0.4f;

    LevelControl levelControl;

    void Awake()
    {
        levelControl = GetComponent<LevelControl>();
    }

    // row 0 is the top row, column 0 the left one
    public Vector3 GetCardPositionDependingOnRowAndColumn(int row, int column)
    {
        int width = levelControl.logicData.rowWidth;
        float distance = distanceBetweenCardsOn3x3 * 3 / width;
        float middle = (width - 1) / 2f;

        return new Vector3((column - middle) * distance, boardCenterY - (row - middle) * distance, 0);
    }
}
