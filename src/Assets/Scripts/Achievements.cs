using UnityEngine;

public class Achievements : MonoBehaviour
{
    const int rubiesAchievementID = 6; // make rubies (or sapphires) out of three coins in a row

    public int rubiesCreatedOnThisLevel;

    MenuManager menuManager;

    void Awake()
    {
        menuManager = GetComponent<MenuManager>();
    }

    public void NullifyTemporaryCountersInTheBeginningOfTheGame()
    {
        rubiesCreatedOnThisLevel = 0;
    }

    public void RubiesCreated()
    {
        GameAndCharacterData gameAndCharacterData = menuManager.gameAndCharacterData;
        rubiesCreatedOnThisLevel++;
        gameAndCharacterData.achievementProgress[rubiesAchievementID]++;
        if (gameAndCharacterData.achievementProgress[rubiesAchievementID] >= gameAndCharacterData.achievementTargetValue[rubiesAchievementID])
        {
            gameAndCharacterData.achievementUnlocked[rubiesAchievementID] = true;
        }
    }
}
