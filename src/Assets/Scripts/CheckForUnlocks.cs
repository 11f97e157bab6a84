using UnityEngine;

public class CheckForUnlocks : MonoBehaviour
{
    public void CheckForUnlocksAndShowPanels(int level, int score, int characterId)
    {
        throw new System.NotImplementedException();
    }

    public void CheckUnlocksForAllDungeons()
    {
        throw new System.NotImplementedException();
    }
}
