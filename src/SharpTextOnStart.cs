/*
 * Each time the object is enabled, it sets the TextMesh font size and character size so the text
 * keeps its world size at the current screen resolution. For languageID 18 to 22 it first shrinks
 * that size, mostly only when the font is PixelUniCode.
 */
using UnityEngine;

public class SharpTextOnStart : MonoBehaviour {

	public float sizeInUnits; 
	public TextMesh textMesh;
	MenuManager menuManager;

	float sharpness;
	float smoothCoef = 15;
	
	void Awake () {
		menuManager = GameObject.Find ("GameManager").GetComponent <MenuManager> ();
	}

	void OnEnable () {


		float sizeForThisLanguage = sizeInUnits;

		// With no game data loaded, the base size is used unchanged.
		if (menuManager.gameAndCharacterData != null) {
			if (menuManager.gameAndCharacterData.languageID == 19) {
				if (textMesh.font == menuManager.PixelUniCode) {
					sizeForThisLanguage = sizeInUnits / 1.6f;
				} 
			} else if (menuManager.gameAndCharacterData.languageID == 18) {
				if (textMesh.font == menuManager.PixelUniCode) {
					sizeForThisLanguage = sizeInUnits / 1.6f;
				} 
			} else if (menuManager.gameAndCharacterData.languageID == 21) {
				if (textMesh.font == menuManager.PixelUniCode) {
					sizeForThisLanguage = sizeInUnits / 1.4f;
				} 
			} else if (menuManager.gameAndCharacterData.languageID == 22){
				if (textMesh.font == menuManager.PixelUniCode) {
						sizeForThisLanguage = sizeInUnits / 1.4f;
				} 
			} else if (menuManager.gameAndCharacterData.languageID == 20) {
				if (textMesh.font == menuManager.PixelUniCode) {
					sizeForThisLanguage = sizeInUnits/2;
				} else {
					sizeForThisLanguage = sizeInUnits/1.2f;
				}
			}
		} 

		// For a 1080-pixel screen and an orthographic size of 6, sharpness is 12; a size of 3
		// gives fontSize 36 and characterSize 1/12, and their product gives back the world size of
		// 3.
		sharpness = (Screen.height / (smoothCoef * Camera.main.orthographicSize));
		textMesh.fontSize = Mathf.RoundToInt(sharpness * sizeForThisLanguage);
		textMesh.characterSize = 1 / sharpness;
	}
}
