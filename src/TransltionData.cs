using UnityEngine;

public class TransltionData : MonoBehaviour {
	//x and y - text code and language code, [code, language][3, 1]
	public string[,] translationsArray;
	
	void Awake () {
		
		// The resource must exist, or translationText is null.
		TextAsset translationText = Resources.Load<TextAsset>("Translations/Translations");
		string translationFileText = translationText.ToString();
		
		// Разбиваем на отдельные строки
		string[] stringsOfAssembledTranslation = translationFileText.Split (new string[] { "\r\n", "\n" }, System.StringSplitOptions.None);
		// задаем длину массива
		translationsArray = new string[1999, 30];
		
		foreach (string stringOfTranslation in stringsOfAssembledTranslation) {
			if (stringOfTranslation != null && stringOfTranslation != "" && stringOfTranslation.Length > 3) { // на случай, если в ексель-файле есть полные или частичная пустые строки
				string[] translationsOfThisLineByLanguages = stringOfTranslation.Split (new string[] { "##" }, System.StringSplitOptions.None);
				//Перегоняем строку кейса (код строки) в инт.
				int indexOfThisPhrase;
				// If parsing fails, the index stays 0, so the range check below skips the line.
				int.TryParse (translationsOfThisLineByLanguages[0], out indexOfThisPhrase);
				int currentNumberOfTranslationPhrase = 0;
				// Only IDs 101–1998 are stored.
				if (indexOfThisPhrase > 100 && indexOfThisPhrase < 1999) {
					foreach (string phraseInThisLanguage in translationsOfThisLineByLanguages)  {
						if (currentNumberOfTranslationPhrase > 0) {
							// Field 0 is the ID, and field k goes to column k+7. For example,
							// "150##a##b" stores "a" at [150,8] and "b" at [150,9]. More than 22
							// translations on one line exceed the 30 columns.
							int languageColumn = currentNumberOfTranslationPhrase + 7;
							// A literal backslash-n in the file becomes a real newline.
							translationsArray [indexOfThisPhrase, languageColumn] = phraseInThisLanguage.Replace ("\\n", "\n");
						}
						currentNumberOfTranslationPhrase = currentNumberOfTranslationPhrase + 1;
					}
				}	
			}
			
		}
		
	}
	
	/// <summary>
	/// Column 8 holds the first translation. The last matching row wins, and 1160 is returned when
	/// nothing matches.
	/// </summary>
	public int GetIDBasedOnThisName (string name) {
		int id = 1160;
		for (int i = 0; i < 1999; i++) {
			if (translationsArray [i, 8] == name) {
				id = i;
			}
		}
		return id;
	}
}
