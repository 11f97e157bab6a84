/*
 * Puts the translation for textCode in the current language into this TextMesh, then wraps it if a
 * Wrapping component is present.
 */
using UnityEngine;

public class TextController111 : MonoBehaviour {
	TextMesh thisTextMesh;
	TransltionData translationData;
	GameAndCharacterData gameAndCharacterData;

	public int textCode;


	void Awake () {
		translationData = GameObject.Find ("GameManager").GetComponent <TransltionData> ();
		thisTextMesh = GetComponent<TextMesh> ();

	}

	void Start () {
		gameAndCharacterData = GameObject.Find ("GameManager").GetComponent<MenuManager>().gameAndCharacterData;
		// Unity calls OnEnable before Start, so the first call there finds no game data and only
		// wraps; this call in Start then fills in the translation.
		ShowTranslatedText();
	}

	void OnEnable () {
		ShowTranslatedText();
	}

	void ShowTranslatedText() {
		if (gameAndCharacterData != null && translationData != null) {
			if (translationData.translationsArray != null) {
				int languageID = gameAndCharacterData.languageID;
				// The text is looked up as translationsArray[textCode, languageID].
				thisTextMesh.text = translationData.translationsArray [textCode, languageID];
			}
		}

		// переносим текст, если нужно -- ищем на обьекте компонент враппинга, если он есть - запускаем функцию враппинга
		if (this.GetComponent<Wrapping>() != null) {
			this.GetComponent<Wrapping>().WrapText();
		}
	}



}
