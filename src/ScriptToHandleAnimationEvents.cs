/*
 * Relays calls on a card's child object to the card's CardGraphics and to components on the
 * GameManager object. Awake finds the managers; Start reads levelControl, so it depends on Awake
 * having run, and then finds the card as the root of this hierarchy.
 */
using UnityEngine;

public class ScriptToHandleAnimationEvents : MonoBehaviour {
GameObject card;
Graphics1 graphics;
MenuManager menuManager;
CardGraphics cardGraphics;
LevelControl levelControl;
LogicCardChangesAfterMovement logicCardChangesAfterMovement;

void Awake () {
	graphics = GameObject.Find ("GameManager").GetComponent<Graphics1>();
	menuManager = GameObject.Find ("GameManager").GetComponent<MenuManager>();
	levelControl = GameObject.Find ("GameManager").GetComponent<LevelControl>();
}

void Start () {
	// This is read in Start rather than Awake so that LevelControl has finished its own Awake.
	logicCardChangesAfterMovement = levelControl.logicCardChangesAfterMovement;

	card = gameObject.GetComponent<Transform> ().root.gameObject;
	cardGraphics = card.GetComponent<CardGraphics> ();
}

public void FinishMovingUp () {}

public void FinishMovingDown () {}

public void FinishMovingLeft () {}

public void FinishMovingRight () {}

/// <summary>
/// The game-over table is shown only for character cards; every card type is then destroyed as a
/// whole root object, which also removes this script.
/// </summary>
public void FinishDying2 () { 

	if (cardGraphics.thisCardData.cardType == CARDS.CardType.CHARACTER) {
		graphics.ShowStartNewGameTableWhenCharacterFinishesDying();
	}
	
	Destroy (card);
}

public void FinishAppearing2 () {
}

/// <summary>
/// Tells LevelControl to run its after-movement logic whenever this method is called.
/// </summary>
public void StartAppearing(){
	levelControl.DoAfterCollisionLogicDoesItsThingAndAllMovementStops();

}

public void UpdateCardVisualsAtRebirth() {
	cardGraphics.CreateOrRefreshVisuals();
}

public void ChangeMainSprite() {
	cardGraphics.ChangeMainSprite();
}

public void CamerSceneTransitionFinished () {
	menuManager.SceneTransitionFinished();
}
}
