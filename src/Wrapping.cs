/*
 * Inserts line breaks into a TextMesh so no line is longer than a character limit. The limit is
 * scaled per language when the object is enabled. Languages 20 to 22 break between any characters;
 * all others break at spaces. The last wrapped text is remembered so enabling again does not wrap
 * the same text twice.
 */
using UnityEngine;

public class Wrapping : MonoBehaviour {
	private int maxNumberOfSymbols;
	public int maxNumberOfSymbolsInALine = 0;
	
	TextMesh thisTextMesh;
	MenuManager menuManager;
	string wrappedText;
	
	void Awake () {
		thisTextMesh = GetComponent<TextMesh> ();
		menuManager = GameObject.Find ("GameManager").GetComponent <MenuManager> ();
		// Until OnEnable runs with game data, the limit is the Inspector value.
		maxNumberOfSymbols = maxNumberOfSymbolsInALine;
	}
	
	void OnEnable () {
		if (menuManager.gameAndCharacterData != null) {
			int languageID = menuManager.gameAndCharacterData.languageID;
			// The int cast truncates: a limit of 20 becomes 12 for languageID 19, 16 for 18, 12
			// for 20, and 10 for 21 or 22.
			if (languageID == 19) {
				maxNumberOfSymbols = (int)(maxNumberOfSymbolsInALine / 1.6f);
			} else if (languageID == 18) {
				maxNumberOfSymbols = (int)(maxNumberOfSymbolsInALine / 1.2f);
			} else if (languageID == 20) {
				maxNumberOfSymbols = (int)(maxNumberOfSymbolsInALine / 1.65f);
			} else if (languageID == 21 || languageID == 22) {
				maxNumberOfSymbols = (int)(maxNumberOfSymbolsInALine / 2f);
			} else {
				maxNumberOfSymbols = maxNumberOfSymbolsInALine;
			}
		}
		
		// TextController111 calls WrapText itself once the translation is in place, and text equal
		// to the last result is already wrapped.
		if (GetComponent<TextController111>() == null && thisTextMesh.text != wrappedText) {
			WrapText ();
		}
	}
	
	public void WrapText () {
		if (menuManager == null) {
			menuManager = GameObject.Find ("GameManager").GetComponent<MenuManager> ();
		}

		// With no game data, nothing is wrapped and wrappedText stays unchanged.
		if (menuManager.gameAndCharacterData != null) {
			int languageID = menuManager.gameAndCharacterData.languageID;
			if (languageID == 20 || languageID == 21 || languageID == 22) {
				WrapTextByIndividualCharacters();
			} else {
				WrapTextByWords();
			}
			wrappedText = thisTextMesh.text;
		}
	}
	
	void WrapTextByWords() {
		
		thisTextMesh = GetComponent<TextMesh> ();
		if (thisTextMesh != null) {
			// Only spaces split the text, so newline characters already in it count toward the
			// line length.
			string[] textInPieces = thisTextMesh.text.Split(' ');
			string stringAssembledWithNewLineCharacters = string.Empty;
			string stringToAppend = string.Empty;
			
			foreach (string stringPart in textInPieces) {
				// Words are added greedily; with a limit of 10, "one two three four" becomes "one
				// two\nthree four". A piece that is the two characters backslash and n forces a
				// break and is dropped. A word longer than the limit gets its own line, and if it
				// comes first the output starts with an empty line.
				if ((stringToAppend == string.Empty ? stringPart : stringToAppend + " " + stringPart).Length <= maxNumberOfSymbols && stringPart != "\\n"){
					if (stringToAppend == string.Empty) {
						stringToAppend = stringToAppend + stringPart;
					}
					else {
						stringToAppend = stringToAppend + " " + stringPart;
					}
					
				} else {
					stringAssembledWithNewLineCharacters = stringAssembledWithNewLineCharacters + stringToAppend + "\n";
					stringToAppend = (stringPart == "\\n") ? string.Empty : stringPart;
					
				}
				
			}
			//Добавляем к общей кучке все остатки
			stringAssembledWithNewLineCharacters = stringAssembledWithNewLineCharacters + stringToAppend;
			
			thisTextMesh.text = stringAssembledWithNewLineCharacters; 
		}
		
	}


	void WrapTextByIndividualCharacters() {
		
		thisTextMesh = GetComponent<TextMesh> ();
		if (thisTextMesh != null) {
			// Escaped backslash-n sequences are turned into real newlines first, so each one can
			// end a line in the loop below.
			thisTextMesh.text = thisTextMesh.text.Replace ("\\n", "\n");
			string[] textInPieces = new string[thisTextMesh.text.Length];
			for (int i = 0; i < thisTextMesh.text.Length; i++) {
				textInPieces[i] = System.Convert.ToString (thisTextMesh.text [i]) ;
			}

			string stringAssembledWithNewLineCharacters = string.Empty;
			string stringToAppend = string.Empty;
			
			foreach (string stringPart in textInPieces) {
				// Lines fill to exactly the limit: with a limit of 3, "abcde" becomes "abc\nde". A
				// newline character ends the current line and is not copied.
				if ((stringToAppend + stringPart).Length <= maxNumberOfSymbols && stringPart != "\n"){
						stringToAppend = stringToAppend + stringPart;
					
				} else {
					stringAssembledWithNewLineCharacters = stringAssembledWithNewLineCharacters + stringToAppend + "\n";
					stringToAppend = (stringPart == "\n") ? string.Empty : stringPart;
					
				}
				
			}
			//Добавляем к общей кучке все остатки
			stringAssembledWithNewLineCharacters = stringAssembledWithNewLineCharacters + stringToAppend;
			
			thisTextMesh.text = stringAssembledWithNewLineCharacters; 
		}
		
	}
}
