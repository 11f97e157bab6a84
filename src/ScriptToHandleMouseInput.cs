/*
 * Turns press and release calls on a card into a click or a long press for LevelControl, and
 * changes the frame on hover. MousePressed starts a timer that Update advances. After 1 second the
 * long press fires once. A release before that counts as a click only if SwipeControl reports no
 * swipe.
 */
using UnityEngine;

public class ScriptToHandleMouseInput : MonoBehaviour {
	CardGraphics thisCardGraphicsScript;
	SwipeControl swipeControl;
	CardData thisCardData;
	LevelControl levelControl;

	float pressedTimer;
	bool isPressed;
	float lessThanThisTimeIsClickAndMoreIsLongPress = 1f; 
	
	void Awake () {
		swipeControl = GameObject.Find ("GameManager").GetComponent<SwipeControl> ();
		levelControl = GameObject.Find ("GameManager").GetComponent<LevelControl> ();
		thisCardGraphicsScript = this.gameObject.GetComponent<CardGraphics> ();
	}

	void Start () {
		// The card data is read from CardGraphics in Start, after every Awake has run.
		thisCardData = thisCardGraphicsScript.thisCardData;
		isPressed = false;
	}

	void Update () {
		if (isPressed) {
			pressedTimer += Time.deltaTime;

			if (pressedTimer >= lessThanThisTimeIsClickAndMoreIsLongPress) {
				MouseLongPress ();
				// After a long press the timer stays at or above the limit until release, so
				// MouseUnpressed does not also fire a click.
				isPressed = false;
			} 
		}
	}

	public void MouseOver () {
		//Боец присел и состояние Реди
		if (levelControl.gameState == LevelControl.GameState.WAITING) {
			if (thisCardGraphicsScript.objectForAnimationsAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Idle")) {
				thisCardGraphicsScript.AnimateReactionWhenMouseOver ();		
			}
		}

		// Character cards, and the card currently queued in LevelControl, keep their frame on
		// hover and unhover.
		if (thisCardData.cardType != CARDS.CardType.CHARACTER) {
			if (thisCardData != LevelControl.cardDataInQueToInteract) {
				thisCardGraphicsScript.ChangeFrameToPointed ();
			}
		}
	}

	public void MouseOff () {

		if (thisCardData.cardType != CARDS.CardType.CHARACTER) {
			if (thisCardData != LevelControl.cardDataInQueToInteract) {
				thisCardGraphicsScript.ChangeFrameToUsual ();
			}
		}

	}

	public void MousePressed () {

		isPressed = true;
		pressedTimer = 0f;
	}

	public void MouseUnpressed () {

		if (pressedTimer < lessThanThisTimeIsClickAndMoreIsLongPress && !swipeControl.swipeIsInProcess) {
			MouseClick ();
		}

		isPressed = false;
		pressedTimer = 0f;
	}
	
	void MouseClick () {
		levelControl.ProcessClickedCard (thisCardData);
	}

	void MouseLongPress () {
			levelControl.ProcessLongPress (thisCardData);

	}
}
