/*
 * Packs one skin number per character into a single long, two decimal digits per character for
 * characters 0 to 8, and reads or replaces one slot.
 */
using UnityEngine;

public class Skins {

public int GetSelectedSkinIDFromThisCharacterAndThisStringOfValues(int characterID, long masterValue)
{
	int result = 0;

		// Slot i is (masterValue / 100^i) % 100, so 30507 yields 7 for character 0, 5 for
		// character 1 and 3 for character 2; any other characterID returns 0.
		switch (characterID)
		{
	case 0:		//from 1 to 99
		result = (int)(masterValue % 100);
		break;
	case 1:		//from 100 to 9999
		result = (int)((masterValue % 10000) / 100);
		break;
	case 2:
		result = (int)((masterValue % 1000000) / 10000);
		break;
	case 3:
		result = (int)((masterValue % 100000000) / 1000000);
		break;
	case 4:
		result = (int)((masterValue % 10000000000) / 100000000);
		break;
	case 5:
		result = (int)((masterValue % 1000000000000) / 10000000000);
		break;
	case 6:
		result = (int)((masterValue % 100000000000000) / 1000000000000);
		break;
	case 7:
		result = (int)((masterValue % 10000000000000000) / 100000000000000);
		break;
	case 8:
		result = (int)((masterValue % 1000000000000000000) / 10000000000000000);
		break;
		}

	return result;
}

//Class - string of 9 values. Each value is skinID (character's avatar ID).
//Depending on characterID we change corresponding value in our master value 
public long GetNewMasterValueWithThisSkinForThisCharacter(long masterValue, int characterID, int skinID)
{
	// Every slot is rebuilt from the old value except the chosen one; setting character 1 to 12 in
	// 30507 gives 7 + 1200 + 30000 = 31207.
	long[] memoryArray = new long[9];

	for (int i = 0; i < 9; i++) {
		memoryArray[i] = (characterID == i) ? skinID : GetSelectedSkinIDFromThisCharacterAndThisStringOfValues(i, masterValue);
	}

	// A skinID above 99 carries into the next slot's digits; nine two-digit slots fit well within
	// the range of long.
	long result = (memoryArray [0] + memoryArray [1]*100 + memoryArray [2]*10000 + memoryArray [3]*1000000 + 
		memoryArray [4]*100000000 + memoryArray [5]*10000000000 + memoryArray [6]*1000000000000 + 
		memoryArray [7]*100000000000000 + memoryArray [8]*10000000000000000);

	return result;
}
}
