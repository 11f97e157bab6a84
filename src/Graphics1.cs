using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Graphics1 : MonoBehaviour {

	/// <summary>
	/// Static, so the list outlives this component and any scene reload; creation clears it first
	/// for that reason.
	/// </summary>
	public static List<GameObject> cardsGameObjectList = new List<GameObject>();

	// game objects that we use on this level - it is for different animations
	GameObject cardPrefab;
	LevelControl levelControl;
	public GameObject goldTextObject;

	MenuManager menuManager;

	public GameObject fpsTextObject;

	public bool cardsConsistencyIsChecked;

	static GameObject activeCharacterCard;
	static GameObject newCard;

	LogicHelperMethods logicHelperMethods;
	public CardDimentions cardDimentions;
	CloudSaveLoad cloudSaveLoad;

	void Awake(){
		// load prefabs
		cardPrefab = (GameObject)Resources.Load("Prefabs/CardPrefab");

		// get refernces to the scripts on this game object
		menuManager = GetComponent<MenuManager>();
		cardDimentions = GetComponent<CardDimentions>();
		levelControl = GetComponent<LevelControl>();
		cloudSaveLoad = GetComponent<CloudSaveLoad> ();
		logicHelperMethods = GetComponent<LogicHelperMethods>();
	}

	void Start(){
		// Cleared here and again whenever a card object is added, so the next check sees the new
		// card.
		cardsConsistencyIsChecked = false;
	}

	// ---------------------------------------------------------------------------------------------------

	// cards gameObject creation
	public void CreateCardsGameObjectsAtStart (){

		// to be sure that list is empty
		if(cardsGameObjectList.Count > 0){
			KillAllCardObjectsQuicklyAndRmoveFromList();
		}

		// rw indexes the first dimension of cardsDataArray, cl the second.
		for(int rw=0; rw < levelControl.logicData.rowWidth; rw++ ){
			for(int cl=0; cl < levelControl.logicData.columnWidth; cl++ ){

				CreateCardGameObjectAndAssignItToList(0f, levelControl.logicData.cardsDataArray[rw, cl], true);

			}
		}

		// wait and turn all cards
		StartCoroutine (TurnAllCardsAfterDelay (0.01f));

	}

	IEnumerator TurnAllCardsAfterDelay (float startDelay) {

		yield return new WaitForSeconds (startDelay);

		foreach(GameObject cardObject in cardsGameObjectList){
			CardGraphics thisCardScript = cardObject.GetComponent<CardGraphics>();

			// Later rows and columns turn later: row 2, column 3 gives 2/5 + 3/12 = 0.65 s.
			float delay = thisCardScript.thisCardData.row/5f + thisCardScript.thisCardData.column/12f;

			thisCardScript.ShowTurnAnimationWithDelay(delay);

		}
	}

	// as a result this acard will apear with a smooth animation and delay
	void CreateCardGameObjectAndAssignItToList(float delay, CardData cardData, bool isItGameStart){
		StartCoroutine (CreateCardAfterDelay (delay, cardData, isItGameStart));
	}

	IEnumerator CreateCardAfterDelay(float delay, CardData cardData, bool isItGameStart){
		yield return new WaitForSeconds (delay);

		int row = cardData.row;
		int column = cardData.column;

		// we need to create a card at some position depending on row and column
		Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn (row, column);
		GameObject newCard = (GameObject) Instantiate (cardPrefab,
			position,
			Quaternion.identity);

		// we need to adjust a scale
		if (levelControl.logicData.rowWidth == 4) {
			// A 4-wide grid uses three-quarter-size cards; z scale stays 1.
			newCard.GetComponent<Transform> ().localScale = new Vector3 (.75f, .75f, 1);
		}

		// Add cardData to a card and create visuals
		CardGraphics thisCardGraphics = newCard.GetComponent<CardGraphics>();
		thisCardGraphics.InitialiseAndCreateVisuals (cardData);


		// Start cards and cards created mid-game use different appear animations.
		if (isItGameStart) {
			thisCardGraphics.ShowAppearAnimationAtStart ();
		} else {
			// execute some animation and a delay
			thisCardGraphics.ShowAppearAnimation ();
		}


		// add a card to the list
		cardsGameObjectList.Add (newCard);
		// Every new object invalidates the last consistency check.
		cardsConsistencyIsChecked = false;
	}

	// Cards animation - used when cards are moving (to a new place)
	// + after destroy counted substructed in LogicHelperMethods

	public void ExecuteCardAnimationForThisCardData(CardData cardData, CardAnimationInstruction animationInstruction){

		// here we go through the list of cards on the screen with animation that need  to be executed
		// and we find a card whith cardData we need to execute animation for

		foreach (GameObject cardObject in cardsGameObjectList.ToArray()) {

			if(cardObject != null){
				CardGraphics cardGraphicsOnCardObject = cardObject.GetComponent<CardGraphics> ();

				// A card object is found only through its CardData, so each object must hold
				// exactly one data entry.
				if (cardGraphicsOnCardObject.thisCardData == cardData) {

					cardGraphicsOnCardObject.ExecuteAnimationInstruction(animationInstruction);

				}
			}else{
				// if cardObject is null
				PrintWrapper.Print ("ERROR: cardsGameObjectList contains null gameObject");
				cardsGameObjectList.Remove (cardObject);
			}

		}
	}

	// animation that takes place if card is created (new card with food or char)
	public void CreateNewCardObjectFromLastCreatedCardData(){

		// Skips creation when an object already holds the last created data, so one data entry
		// does not get two objects.
		if (! IfCardThatWasCeratedLastHasCardGameObject ()) {
			// The 0.8 s delay lets the new card appear after the other cards' animations have
			// started.
			CreateCardGameObjectAndAssignItToList (0.8f, levelControl.logicData.lastCreatedCardData, false);
		}
	}

	bool IfCardThatWasCeratedLastHasCardGameObject(){
		foreach(GameObject cardObject in cardsGameObjectList){
			if(cardObject.GetComponent<CardGraphics>().thisCardData == levelControl.logicData.lastCreatedCardData)
				return true;
		}
		return false;
	}
		
	//  we do THIS IN UPDATE METHOD every time where there is a new assignment in a datearray - that is why
	// it is extra safe. We create a new assignment only ONCE during any prosedure. therefore the calling
	// of this method in the update generates void only if there is a new assignment/action
	public void RefreshAllCardsFrames(){
		foreach(GameObject cardObject in cardsGameObjectList){
			cardObject.GetComponent<CardGraphics>().RefreshFrameColor();
		}
	}

	// -------------------------------------------------------------------------------------------------

	// game over animations and procedures
	public void DestroyAllCardsOnGameOverAfterThisDelay (float delay, int level, int score)
	{
		StartCoroutine (DestroyAllCardsOnGameOver(delay, level, score));
	}

	IEnumerator DestroyAllCardsOnGameOver(float delay, int level, int score)
	{
		yield return new WaitForSeconds (delay);

		// Non-character cards die one after another: 0.1, 0.24, 0.38 s on a 3-wide grid, 0.1,
		// 0.17, 0.24 s otherwise.
		float dyingDelay = .1f;

		foreach(GameObject cardObject in cardsGameObjectList){
			
			CardGraphics cardScript = cardObject.GetComponent<CardGraphics>();

			// this stops all animations and coroutines for a card
			cardScript.StopAllCoroutinesOfThisCard();

			if (cardScript.thisCardData.cardType != CARDS.CardType.CHARACTER) {

				cardScript.AnimateCardDying (dyingDelay);
				// trying to make animation faster with more cards
				if (levelControl.logicData.rowWidth == 3) {
					dyingDelay += .14f;
				} else {
					dyingDelay += .07f;
				}

			}else{
				cardScript.AnimateCardDying (1.4f);
				// wait until character card is dying and then show GameOver menu
				StartCoroutine(CallGameOverMethodAfterDelay(1.6f,level, score));
			}
		}
	}

	IEnumerator CallGameOverMethodAfterDelay(float delay, int level, int score)
	{
		yield return new WaitForSeconds (delay);


		menuManager.GameOverShowGameOverPanel();


		// ------------------------------------------
		// --------------- FASE ZERO - save localy in SaveLoad and in the cloud
		menuManager.gameAndCharacterData.SaveData ();
		cloudSaveLoad.SaveToCloud ("AutoSave");

	}

	public void CheckIfCardGameObjectsMatchCardDataArray2 ()
	{
	}

	// mini-cleaning method  - usefull method if something bad went wrong!
	public void CheckIfCardGameObjectsMatchCardDataArray ()
	{
		int rowWidth = levelControl.logicData.rowWidth;
		int columnWidth = levelControl.logicData.columnWidth;

		GameObject gameObjectToDestroy = null;

		// iterate trough the asray of cards data
		foreach (CardData cardData in levelControl.logicData.cardsDataArray)
		{
			bool foundIt = false;
			// check if the card from array has a card game object
			foreach (GameObject cardObject in cardsGameObjectList)
			{
				if(cardObject.GetComponent<CardGraphics>().thisCardData == cardData)
				{
					foundIt = true;
				}

			}
			if(foundIt == false)
			{
				PrintWrapper.Print ("ERROR: there sould be card object here!");

				// With zero delay the object still appears only on a later frame, so the tests
				// below do not see it in this call.
				CreateCardGameObjectAndAssignItToList (0f, cardData, false);
			}


		}



		// ---------------------------------------------------------- START TEST 2 2222222222222222222222222222

		foreach (GameObject cardObject in cardsGameObjectList)
		{
			CardData cardDataFromTheGameObject = cardObject.GetComponent<CardGraphics>().thisCardData;
			bool cardDataWasFoundAtTheArray = false;

			// iterate through array and check if every card game object has a corresponding card in a card data  array
			foreach (CardData cardDataFromArray in levelControl.logicData.cardsDataArray)
			{
				if (cardDataFromTheGameObject == cardDataFromArray)
				{
					cardDataWasFoundAtTheArray = true;
					break;
				}
			}

			if (cardDataWasFoundAtTheArray == false)
			{
				PrintWrapper.Print ("ERROR: there is a card with cardData that is not in cardData array");
				// Only one object is destroyed per call; whichever of tests 2 to 4 flags last
				// decides which.
				gameObjectToDestroy = cardObject;
			}
		}

		// --------------- END TEST #2


		// --------------- START TEST #3

		foreach(GameObject cardObject in cardsGameObjectList)
		{

			CardData cardDataFromTheGameObject = cardObject.GetComponent<CardGraphics>().thisCardData;
			// second iteration to  check that each card data in an array has only one corresponding card
			foreach(GameObject otherCardObject in cardsGameObjectList)
			{
				CardData otherCardData = otherCardObject.GetComponent<CardGraphics>().thisCardData;
				// Each duplicate pair is met twice, once from each side.
				if(otherCardData == cardDataFromTheGameObject && otherCardObject != cardObject)
				{
					PrintWrapper.Print ("ERROR: two cards with the same CardData!");
					gameObjectToDestroy = otherCardObject;
				}

			}

		}

		// ---------------- END TEST #3


		// ---------------- START TEST #4

		GameObject otherGameObjectToDestroy = null;
		// Only active objects tagged "CardObject" are returned.
		GameObject[] cards = GameObject.FindGameObjectsWithTag("CardObject");
		foreach (GameObject card in cards)
		{
			if(! cardsGameObjectList.Contains(card))
			{
				PrintWrapper.Print ("ERROR: card on the scene but not in the card gameobject list!");
				gameObjectToDestroy = card;
			}
		}

		// ---------------- END TEST #4




		// ------ call a method that checks the proper work of each cards icon
		foreach (GameObject cardObject in cardsGameObjectList)
		{
			CardGraphics cardScript = cardObject.GetComponent<CardGraphics> ();
			CardData thisCardData = cardScript.thisCardData;

			if (thisCardData.cardType == CARDS.CardType.CHARACTER) {
				cardScript.ShowProperSprite ();
			}
		}

		// checking the amount of cards on the scene look up in a memory
		if(cards.Length > rowWidth*columnWidth)
		{
			
			PrintWrapper.Print ("ERROR: too many cards on the screen");
			PrintWrapper.Print ("amount of cards in the card object list = " + cardsGameObjectList.Count);
			PrintWrapper.Print ("amount of cards in the card data array = " + levelControl.logicData.cardsDataArray.Length);
		}

		// ------------ WRITE DOWN THE FIXING POCEDURE -----------

		// we fix the main problem - destroy the gameObject with a wrong CardData
		if(gameObjectToDestroy != null)
		{
			PrintWrapper.Print ("destroying bad gameobject");
			// Removed from the list first, because Destroy only takes effect at the end of the
			// frame and loops over the list would still reach it.
			cardsGameObjectList.Remove (gameObjectToDestroy);

			// this line is usually responsible for the glitch
			// because we destroy an object but it might left the scene as it has a coroutine
			Destroy (gameObjectToDestroy);
		}

	}

	public void ShowStartNewGameTableWhenCharacterFinishesDying (){

		PrintWrapper.Print ("main card died!");

	}

	// plays a coin animation and changes the amount of gold if needed 
	public void GoldAnimation(int multiplier){
		
		// change the text for multiplier and gold number
		menuManager.battleMultiplierText.GetComponent<TextMesh>().text = "x" + multiplier.ToString();
		// Shows the gold earned this round, next to the multiplier that was passed in.
		goldTextObject.GetComponent<TextMesh>().text = levelControl.logicData.goldEarnedOnThisRound.ToString();

		// at the same time - run an animation
		goldTextObject.GetComponent<Animator>().SetTrigger("NewValue");

	}

	// mini-cleaning method  - usefull method if something bad went wrong!
	// THIS IS A QUICK AND VERY SIMPLE DESTROY OF ALL OBJECTS ON THE SCENE WITHOUT ANY ANIMATIONS
	public void KillAllCardObjectsQuicklyAndRmoveFromList(){
		foreach (GameObject cardObject in cardsGameObjectList){
			Destroy (cardObject);
		}
		// Cleared at once rather than waiting for the deferred Destroy, so new cards can be
		// created in the same frame.
		cardsGameObjectList.Clear();
	}

	// we are passing the value of FPS just here. All calculations are executed in another script
	public void UpdateFPSCounter(float value){

		fpsTextObject.GetComponent<TextMesh>().text = value.ToString();

	}

	// ---------------------------------------------------------------------------------------------------



	// ---------------------------------------------------------------------
	// ------------------ ANIMATIONS IN THE MENU ---------------------------
	// ---------------------------------------------------------------------

	public void MoveCameraFromMenuToBattleScene(){
		// Even with zero delay the trigger fires from the coroutine, not inside this call.
		StartCoroutine (WaitAndExecuteVoidMethod (0, RunMoveCameraFromMenuToBattleSceneAnimation));
	}

	public void MoveCameraFromBattleSceneToMenu(){
		StartCoroutine (WaitAndExecuteVoidMethod (0, RunMoveCameraFromBattleSceneToMenuAnimation));
	}

	void RunMoveCameraFromMenuToBattleSceneAnimation(){
		Camera.main.GetComponent<Animator> ().SetTrigger ("SlideRight");
	}
	void RunMoveCameraFromBattleSceneToMenuAnimation(){
		Camera.main.GetComponent<Animator> ().SetTrigger ("SlideLeft");
	}

	IEnumerator WaitAndExecuteVoidMethod(float delay, VoidDelegate voidMethod){
		yield return new WaitForSeconds (delay);
		voidMethod ();
	}

	public void AnimateMainMenuItems (){
		// Items pop one by one at 0.2 s intervals, from 0.2 s to 1 s.
		StartCoroutine (WaitAndExecuteVoidMethod (.2f, AnimateMainMenuShopSprite));
		StartCoroutine (WaitAndExecuteVoidMethod (.4f, AnimateMainMenuCharacterSprite));
		StartCoroutine (WaitAndExecuteVoidMethod (.6f, AnimateMainMenuPowersGroupe));
		StartCoroutine (WaitAndExecuteVoidMethod (.8f, AnimateMainMenuTrophiesSprite));
		StartCoroutine (WaitAndExecuteVoidMethod (1f, AnimateMainMenuPlaySprite));
	}

	void AnimateMainMenuShopSprite(){
		// The shop pops only while its container is active; the other items always get the
		// trigger.
		if (menuManager.mainMenuShopSpriteContainer.activeSelf) {
			menuManager.mainMenuShopSpriteContainer.GetComponent<Animator> ().SetTrigger ("Pop");
		}
	}
	void AnimateMainMenuCharacterSprite(){
		menuManager.mainMenuCharacterSpriteContainer.GetComponent<Animator> ().SetTrigger ("Pop");
	}
	void AnimateMainMenuPowersGroupe(){
		menuManager.mainMenuPowersGroup.GetComponent<Animator> ().SetTrigger ("Pop");
	}
	void AnimateMainMenuTrophiesSprite(){
		menuManager.mainMenuTrophiesSpriteContainer.GetComponent<Animator> ().SetTrigger ("Pop");
	}
	void AnimateMainMenuPlaySprite(){
		menuManager.mainMenuPlaySpriteContainer.GetComponent<Animator> ().SetTrigger ("Pop");
	}

	// related to delegate user by the IEnumerator
	private delegate void VoidDelegate();

}
