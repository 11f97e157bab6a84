/*
 * Records a finished run's score as the dungeon's and the character's high score, then unlocks
 * every character, power and dungeon whose condition those scores now meet, and asks MenuManager
 * for one panel per new unlock. MenuManager and POWERS are fetched from the same GameObject in
 * Awake, so both must sit beside this component before any check runs. Characters and powers are
 * checked before dungeons, so dungeons 5 and 6, which count unlocked characters and powers,
 * already see this run's unlocks. CheckUnlocksForAllDungeons repeats only the dungeon step and
 * shows no panels.
 */
using UnityEngine;

// high scores, and the characters, powers and dungeons that a score in a dungeon unlocks
public class CheckForUnlocks : MonoBehaviour
{
    /// <summary>
    /// These are compared with the number of unlocked characters for dungeon index 5 and unlocked
    /// powers for dungeon index 6.
    /// </summary>
    const int charactersToUnlockDungeon44 = 4, powersToUnlockDungeon7 = 4; // texts 913 and 914

    MenuManager menuManager;
    POWERS powers;

    void Awake()
    {
        menuManager = GetComponent<MenuManager>();
        powers = GetComponent<POWERS>();
    }

    /// <summary>
    /// level is 1-based and characterId indexes the character tables. Example: level 2, score 130
    /// over an old best of 90 makes the level-2 high score 130, and character 4, which needs 120 in
    /// dungeon level 2, unlocks.
    /// </summary>
    public void CheckForUnlocksAndShowPanels(int level, int score, int characterId)
    {
        GameAndCharacterData data = menuManager.gameAndCharacterData;

        // Mathf.Max keeps the best score, so a lower score changes nothing; the unlock checks
        // below read these merged scores.
        data.thisDungeonHighScore[level - 1] = Mathf.Max(data.thisDungeonHighScore[level - 1], score);
        data.thisCharacterHighScore[characterId] = Mathf.Max(data.thisCharacterHighScore[characterId], score);

        for (int i = 0; i < GameAndCharacterData.numberOfCharacters; i++)
        {
            // Characters sold for gold (the first three in the table) are never unlocked by score,
            // and one already unlocked is skipped so its panel shows only once.
            if (!data.thisCharacterUnlocked[i] && !data.thisCharacterIsUnlockedByGold[i]
                && IsScoreReachedInDungeon(data.scoreToUnlockCaracters[i], data.dungeonLevelsToUnlockCharacters[i]))
            {
                data.thisCharacterUnlocked[i] = true;
                // Each unlock asks for a panel, so several unlocks in one run make several calls.
                menuManager.UnlockShowCharacterUnlockedPanel();
            }
        }

        for (int i = 0; i < GameAndCharacterData.numberOfPowers; i++)
        {
            // Power thresholds and their dungeon levels come from POWERS, not from the tables in
            // GameAndCharacterData.
            if (!data.thisPowerUnlocked[i]
                && IsScoreReachedInDungeon(powers.GetScoreToUnlockThisPower(i), powers.GetDungeonNumberToUnlockThisPower(i)))
            {
                data.thisPowerUnlocked[i] = true;
                menuManager.UnlockShowPowerUnlockedPanel();
            }
        }

        for (int i = 0; i < GameAndCharacterData.numberOfDungeons; i++)
        {
            // True only when this call turned a locked dungeon into an unlocked one, so a panel
            // never repeats for the same dungeon.
            if (UnlockDungeonIfConditionIsMet(i))
            {
                menuManager.UnlockShowDungeonUnlockedPanel();
            }
        }
    }

    /// <summary>
    /// Applies the same dungeon conditions and stores the results without asking for any panel.
    /// </summary>
    public void CheckUnlocksForAllDungeons()
    {
        for (int i = 0; i < GameAndCharacterData.numberOfDungeons; i++)
        {
            UnlockDungeonIfConditionIsMet(i);
        }
    }

    // dungeon i is level i + 1; its condition is the one its locked text shows
    bool UnlockDungeonIfConditionIsMet(int dungeon)
    {
        GameAndCharacterData data = menuManager.gameAndCharacterData;

        // Dungeon 0 is unlocked at first launch, and an unlocked dungeon is never relocked; both
        // report false, so no panel is requested.
        if (data.thisDungeonUnlocked[dungeon] || dungeon == 0)
        {
            return false;
        }

        bool conditionIsMet;
        if (dungeon == 5)
        {
            conditionIsMet = GameAndCharacterData.GetNumberOfUnlocked(data.thisCharacterUnlocked) >= charactersToUnlockDungeon44;
        }
        else if (dungeon == 6)
        {
            conditionIsMet = GameAndCharacterData.GetNumberOfUnlocked(data.thisPowerUnlocked) >= powersToUnlockDungeon7;
        }
        else
        {
            // Example: dungeon index 2 (level 3) opens when the level-2 high score,
            // thisDungeonHighScore[1], reaches scoreToUnlockDungeons[2] = 100.
            conditionIsMet = data.thisDungeonHighScore[dungeon - 1] >= data.scoreToUnlockDungeons[dungeon];
        }

        // Only reached for a locked dungeon, so storing false leaves it as it was.
        data.thisDungeonUnlocked[dungeon] = conditionIsMet;
        return conditionIsMet;
    }

    bool IsScoreReachedInDungeon(int score, int dungeonNumber)
    {
        // dungeonNumber is 1-based, as the character and power tables give it.
        return menuManager.gameAndCharacterData.thisDungeonHighScore[dungeonNumber - 1] >= score;
    }
}
