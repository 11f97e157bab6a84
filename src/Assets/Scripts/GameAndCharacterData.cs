/*
 * Holds the saved progress, which it inherits from SerializedData, beside fixed tables of prices,
 * scores and health that are never written to the file. The constructor reads the JSON file in the
 * app's persistent data folder, or sets first-launch defaults when that file is absent, and then
 * rebuilds the three selected power slots. Saving and loading copy only SerializedData's public
 * fields by reflection, so the tables keep the values written here whatever the file holds.
 * SaveData, SaveData3 and SaveSecondData all write the same file.
 */
using UnityEngine;
using System.IO;
using System.Reflection;

// the saved progress (the fields of SerializedData) and the fixed tables of the menus
public class GameAndCharacterData : SerializedData
{
    /// <summary>
    /// The nine-entry tables below are indexed by these counts. thisPowerSelected is the one array
    /// given 20 entries.
    /// </summary>
    public const int numberOfCharacters = 9, numberOfPowers = 9, numberOfDungeons = 9, numberOfAchievements = 9;

    // characters, in MenuManager.GetCharacterIdBySybType's order
    public int[] goldToUnlockCharacters = { 0, 1000, 3000, 0, 0, 0, 0, 0, 0 };
    public bool[] thisCharacterIsUnlockedByGold = { true, true, true, false, false, false, false, false, false };
    public int[] emeraldsToUnlockCharacters = { 0, 0, 0, 15, 20, 25, 30, 35, 40 };
    public int[] scoreToUnlockCaracters = { 0, 0, 0, 100, 120, 150, 180, 200, 250 }; // in the dungeon of the same index below
    public int[] dungeonLevelsToUnlockCharacters = { 1, 1, 1, 1, 2, 3, 4, 5, 5 };
    public int[] characterREALBaseHealth = { 10, 8, 9, 8, 9, 10, 8, 9, 8 };
    public int[] maxLevelOfCharacter = { 10, 10, 10, 10, 10, 10, 10, 10, 10 };
    /// <summary>
    /// Indexed by the character's current level: a level-0 character pays 100 to reach level 1. The
    /// ten prices cover the ten levels of maxLevelOfCharacter.
    /// </summary>
    public int[] pricesToUpgradeCharacter = { 100, 200, 400, 700, 1000, 1500, 2000, 3000, 4000, 5000 }; // by the current level

    // powers and dungeons bought with emeralds; dungeon i is level i + 1
    public int[] emeraldsToUnlockPowers = { 5, 5, 10, 10, 10, 15, 15, 20, 20 };
    public int[] emeraldsToUnlockDungeons = { 0, 5, 10, 15, 20, 25, 30, 35, 40 };
    /// <summary>
    /// Example: scoreToUnlockDungeons[1] = 50 means level 2 opens once the level-1 high score
    /// reaches 50.
    /// </summary>
    public int[] scoreToUnlockDungeons = { 0, 50, 100, 150, 200, 0, 0, 300, 300 }; // the score in the dungeon before; 5 and 6 have other conditions

    public long[] achievementTargetValue = { 1, 10, 100, 1000, 10, 50, 5, 20, 100 };

    public int[] threePowersSelected = new int[3]; // power ids; 20 = empty slot

    static string GetSaveFilePath()
    {
        return Path.Combine(Application.persistentDataPath, "GameAndCharacterData.json");
    }

    public GameAndCharacterData()
    {
        if (File.Exists(GetSaveFilePath()))
        {
            LoadFromJson(File.ReadAllText(GetSaveFilePath()));
        }
        else
        {
            SetDefaultsForFirstLaunch();
        }
        // Runs after both the load and the defaults, so the slots always match thisPowerSelected.
        FillThreeSelectedPowersArray();
    }

    void SetDefaultsForFirstLaunch()
    {
        firstLaunch = true;
        sounIsOn = true;
        musicIsOn = true;
        showTutorial = true;
        languageID = 10;
        // Only the first character and the first dungeon start unlocked.
        thisCharacterUnlocked = new bool[numberOfCharacters];
        thisCharacterUnlocked[0] = true;
        characterLevels = new int[numberOfCharacters];
        // Clone gives the saved health its own array, so later changes to it leave the fixed table
        // alone.
        characterBaseHealth = (int[])characterREALBaseHealth.Clone();
        thisCharacterHighScore = new int[numberOfCharacters];
        thisPowerUnlocked = new bool[numberOfPowers];
        thisPowerSelected = new bool[20]; // MenuManager counts the selected powers over 20 slots
        powersLevels = new int[numberOfPowers];
        thisDungeonUnlocked = new bool[numberOfDungeons];
        thisDungeonUnlocked[0] = true;
        thisDungeonHighScore = new int[numberOfDungeons];
        achievementUnlocked = new bool[numberOfAchievements];
        achievementProgress = new long[numberOfAchievements];
        data3 = 1; // card names shown
    }

    static void CopyFields(SerializedData from, SerializedData to)
    {
        // Only SerializedData's public fields are copied, so fields declared in this class never
        // reach or leave the file.
        foreach (FieldInfo field in typeof(SerializedData).GetFields())
        {
            field.SetValue(to, field.GetValue(from));
        }
    }

    // the saved fields only, as JSON
    public string ToJson()
    {
        // A plain SerializedData is serialized so that JsonUtility writes the saved fields and
        // none of the tables.
        SerializedData serializedData = new SerializedData();
        CopyFields(this, serializedData);
        return JsonUtility.ToJson(serializedData);
    }

    public void LoadFromJson(string json)
    {
        // Every saved field is overwritten, and a field absent from the JSON comes back at
        // SerializedData's default value.
        CopyFields(JsonUtility.FromJson<SerializedData>(json), this);
    }

    public void SaveData()
    {
        File.WriteAllText(GetSaveFilePath(), ToJson());
    }

    // saved when a battle starts
    public void SaveData3()
    {
        SaveData();
    }

    // saved when a battle ends
    public void SaveSecondData()
    {
        SaveData();
    }

    /// <summary>
    /// Counts the true entries; an empty array gives 0.
    /// </summary>
    public static int GetNumberOfUnlocked(bool[] unlocked)
    {
        int number = 0;
        foreach (bool isUnlocked in unlocked)
        {
            if (isUnlocked)
            {
                number++;
            }
        }
        return number;
    }

    /// <summary>
    /// Puts the lowest selected power ids into the slots in id order, and unfilled slots keep 20.
    /// Example: powers 2 and 7 selected give {2, 7, 20}. Only the first numberOfPowers entries of
    /// thisPowerSelected are read, and a fourth selection is ignored.
    /// </summary>
    public void FillThreeSelectedPowersArray()
    {
        int slot = 0;
        threePowersSelected = new int[] { 20, 20, 20 };
        for (int i = 0; i < numberOfPowers && slot < 3; i++)
        {
            if (thisPowerSelected[i])
            {
                threePowersSelected[slot] = i;
                slot++;
            }
        }
    }
}
