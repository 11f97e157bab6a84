using UnityEngine;

public class Achievements : MonoBehaviour
{
    public void NullifyTemporaryCountersInTheBeginningOfTheGame()
    {
        throw new System.NotImplementedException();
    }

    public void RubiesCreated()
    {
        throw new System.NotImplementedException();
    }
}
