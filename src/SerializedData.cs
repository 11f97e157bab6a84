/*
 * Serializable container of player settings, unlock and level arrays, and lifetime statistics; it
 * has no logic and no field initializers.
 */
using System;

[Serializable]
public class SerializedData {
	public bool firstLaunch;

	public bool sounIsOn;
	public bool musicIsOn;
	public int languageID;
	public bool languageWasChangedInMenuBefore;
	public int quality;
	/// <summary>
	/// Totals and counters use long, so large accumulated values fit.
	/// </summary>
	public long totalGoldInPosession;

	public int characterSelected;
	public bool showTutorial;
	/// <summary>
	/// The arrays start as null; whoever fills this object must allocate them at the sizes it uses.
	/// </summary>
	public bool[] thisCharacterUnlocked;
	public bool[] thisPowerUnlocked;
	public int[] characterLevels; 
	public int[] characterBaseHealth; 
	public int[] powersLevels;
	public bool[] thisDungeonUnlocked;
	public int[] thisDungeonHighScore;
	public int[] thisCharacterHighScore;
	public bool[] thisPowerSelected;

	public bool[] achievementUnlocked;
	public long[] achievementProgress;

	//stats
	public long totalGoldEarned;

	public long maxEnemiesSlayedInARow;
	public long timesGameWasLaunched;
	public long totalDaysPlayed;
	public long maxDaysPlayedInARow;
	public long maxScore;
	public float averageSecondsPerLaunch;
	public long totalCardsDestroyed;
	public long totalEnemiesSlayed;
	public long totalDamageDealt;
	public float averageNewCardsPerMatch;
	public string launchDayinDDMMYEARformat;

	public float data2;
    public float data3;
    public float data4;
	public float data5;
	public float data6;
	public float data7;
	public float data8;
	public float data9;
	public float data10;

						}
