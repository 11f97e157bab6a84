/*
 * Runs the tutorial overlay. ShowTutorial places a click catcher at once and starts three timers
 * from the same moment: the dark overlay at 1.5 s, slide 0 at 2.5 s and the button at 3.5 s. Each
 * OK click advances one slide. After slide 5 everything is torn down, LevelControl shows its
 * arrows, and the game state returns to WAITING.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {
	//Logic/gameobject/gameplay related.
	LevelControl levelControl;
	/// <summary>
	/// Holds the live instance for each of the six slide positions, so earlier slides can be
	/// destroyed.
	/// </summary>
	GameObject[] slide;
	int currentSlide;
	public GameObject[] tutorialSlidePrefab;
	public GameObject tutorialClickCatcherPrefab; //It catches tutorial mouse clicks
	public GameObject blackThigPrefab; //It decreases cards' contrast
	GameObject clickCatcher;
	GameObject blackThing;
	public GameObject buttonGameObject; //It represents one button, invisible, to get one place where we need to open tutorial

	void Awake () {
		levelControl = this.GetComponent <LevelControl> ();
		// The slide count is fixed at 6, so tutorialSlidePrefab needs at least six entries.
		slide = new GameObject[6];
		currentSlide = 0;
		buttonGameObject.SetActive (false);
	}

	public void ShowTutorial () {
		InstantiatePrefabKeepingItsPosition(tutorialClickCatcherPrefab, ref clickCatcher);
		StartCoroutine(ShowBlackThingAfterTimer(1.5f));
		StartCoroutine(ActivateButtonAndShowAnimation(3.5f));
		StartCoroutine(InstantiateFirstSlideAfterTimer(2.5f));
	}

	IEnumerator InstantiateFirstSlideAfterTimer(float timer) {
		yield return new WaitForSeconds(timer);
		InstantiatePrefabKeepingItsPosition(tutorialSlidePrefab[0], ref slide[0]);
	}

	IEnumerator ShowBlackThingAfterTimer(float timer) {
		yield return new WaitForSeconds(timer);
		InstantiatePrefabKeepingItsPosition(blackThigPrefab, ref blackThing);
	}

	IEnumerator ActivateButtonAndShowAnimation(float timer) {
		yield return new WaitForSeconds(timer);
		buttonGameObject.SetActive(true);
		buttonGameObject.GetComponent<Animator>().SetTrigger("Appear");
	}

	/// <summary>
	/// Instantiate without a parent or position keeps the prefab's stored transform; turning the
	/// copy off and on again makes its components run OnDisable and then OnEnable once more.
	/// </summary>
	void InstantiatePrefabKeepingItsPosition(GameObject prefab, ref GameObject gameObjectReference) {
		gameObjectReference = Instantiate(prefab);
		gameObjectReference.SetActive(false);
		gameObjectReference.SetActive(true);
	}

	public void TutorialClickOnOKButton () {
		currentSlide++;
		ShowCurrentSlide();
	}

	private void ShowCurrentSlide() {
		// Slides other than the current one are destroyed and the current one is created.
		if (currentSlide < 6) {
			for (int i = 0; i < 6; i++) {
				if (i != currentSlide) {
					if (slide[i] != null) {
						Destroy (slide[i].gameObject);
					}
				} else {
					InstantiatePrefabKeepingItsPosition(tutorialSlidePrefab[i], ref slide[i]);
				}
			}
		} else {
			for (int i = 0; i < 6; i++) {
				if (i != currentSlide && slide[i] != null) {
					Destroy (slide[i]);
				}
			}
			buttonGameObject.SetActive(false);
			if (clickCatcher != null) {
				Destroy (clickCatcher.gameObject);
			}
			if (blackThing != null) {
				Destroy (blackThing);
			}
			levelControl.ShowTutorialArrows();
			currentSlide = 0;
			levelControl.gameState = LevelControl.GameState.WAITING;
		}
	}
}
