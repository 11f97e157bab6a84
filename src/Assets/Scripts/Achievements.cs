using UnityEngine;

// the nine achievements; progress and targets are in the saved data, the achievements screen shows them
// 0 a battle played, 1 ten battles, 2 100 gold earned, 3 1000 gold earned, 4 ten character levels bought,
// 5 50 gold in one battle, 6 rubies made, 7 twenty characters, powers and dungeons unlocked, 8 a dungeon score of 100
public class Achievements : MonoBehaviour
{
    const int rubiesAchievementID = 6; // make rubies (or sapphires) out of three coins in a row

    MenuManager menuManager;
    LevelControl levelControl;

    void Awake()
    {
        menuManager = GetComponent<MenuManager>();
        levelControl = GetComponent<LevelControl>();
    }

    // progress that the saved data already counts is read from it
    void Update()
    {
        GameAndCharacterData data = menuManager.gameAndCharacterData;
        SetProgress(2, data.totalGoldEarned);
        SetProgress(3, data.totalGoldEarned);
        SetProgress(4, Sum(data.characterLevels));
        if (levelControl.goldRecievedOnThisLevel != null)
        {
            SetProgress(5, Mathf.Max((int)data.achievementProgress[5], levelControl.goldRecievedOnThisLevel.Variable));
        }
        SetProgress(7, GameAndCharacterData.GetNumberOfUnlocked(data.thisCharacterUnlocked) + GameAndCharacterData.GetNumberOfUnlocked(data.thisPowerUnlocked)
            + GameAndCharacterData.GetNumberOfUnlocked(data.thisDungeonUnlocked));
        SetProgress(8, Mathf.Max(data.thisDungeonHighScore));
    }

    public void NullifyTemporaryCountersInTheBeginningOfTheGame()
    {
        GameAndCharacterData data = menuManager.gameAndCharacterData;
        SetProgress(0, data.achievementProgress[0] + 1);
        SetProgress(1, data.achievementProgress[1] + 1);
    }

    public void RubiesCreated()
    {
        SetProgress(rubiesAchievementID, menuManager.gameAndCharacterData.achievementProgress[rubiesAchievementID] + 1);
    }

    // progress stops at the target, where the achievement unlocks
    void SetProgress(int achievementID, long progress)
    {
        GameAndCharacterData data = menuManager.gameAndCharacterData;
        data.achievementProgress[achievementID] = System.Math.Min(progress, data.achievementTargetValue[achievementID]);
        if (data.achievementProgress[achievementID] >= data.achievementTargetValue[achievementID])
        {
            data.achievementUnlocked[achievementID] = true;
        }
    }

    static int Sum(int[] values)
    {
        int sum = 0;
        foreach (int value in values)
        {
            sum += value;
        }
        return sum;
    }
}
