using UnityEngine;

public class CardDimentions : MonoBehaviour
{
    public Vector3 GetCardPositionDependingOnRowAndColumn(int row, int column)
    {
        throw new System.NotImplementedException();
    }
}
