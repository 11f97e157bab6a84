/*
 * Turns the first touch into a swipe and passes it on according to the active menu screen. Began
 * records the start point. Moved updates the offset and flags swipeIsInProcess, which
 * ScriptToHandleMouseInput reads to suppress clicks. Ended accepts the swipe if it started away
 * from the screen edges, and the same frame classifies and dispatches it.
 */
using UnityEngine;

public class SwipeControl : MonoBehaviour {
	
	MenuManager menuManager;
	LevelControl levelControl;
	/// <summary>
	/// Stores the last classified direction.
	/// </summary>
	LevelControl.Direction swipeDirection;
	public Vector2 startPos;
	public Vector2 directionVector;
	
	public GameObject debugText;
	
	public bool directionVectorChosen;
	public bool swipeIsInProcess;
	
	void Awake() {
		menuManager = GetComponent<MenuManager> ();
		levelControl = GetComponent <LevelControl> ();
	}
	
	// Use this for initialization
	void Start () {
		swipeDirection = LevelControl.Direction.NULL;
		swipeIsInProcess = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Only touch 0 counts; other touches, and the Stationary and Canceled phases, change
		// nothing, so a canceled touch leaves swipeIsInProcess as it was.
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);	
			
			switch (touch.phase) {
			case TouchPhase.Began:
				startPos = touch.position;
				directionVector = new Vector2 (0, 0);
				directionVectorChosen = false;
				break;
			case TouchPhase.Moved:
				// The offset is measured from the start point, not from the previous frame.
				directionVector = touch.position - startPos;

				// The threshold is 9% of screen width, 97.2 pixels on a 1080-pixel-wide screen,
				// the same one DetermineSwipeDirection uses.
				if (directionVector.magnitude/Screen.width > 0.09f) {
					swipeIsInProcess = true;
				}

				break;
			case TouchPhase.Ended:
				swipeIsInProcess = false;

				// Touches that start in the top or bottom 10% of the screen never count as swipes;
				// on a 1920-pixel-tall screen, y must lie between 192 and 1728.
				if (startPos.y > Screen.height*0.1f && startPos.y < Screen.height*0.9f) {
					directionVectorChosen = true;
				}
				break;
				
			}
			
		}
		// Resetting the flag and the vector makes each accepted swipe dispatch only once.
		if (directionVectorChosen) {
			swipeDirection = DetermineSwipeDirection (directionVector);
			SendSignalsToMethods (swipeDirection);
			directionVectorChosen = false;
			directionVector = new Vector2 (0, 0);
			
		}
		
	}
	
	LevelControl.Direction DetermineSwipeDirection(Vector2 swipeVector) {
		// Swipes shorter than the threshold return NULL.
		if (swipeVector.magnitude/Screen.width < 0.09f) {
			return LevelControl.Direction.NULL;
		}
		// определяем направление свайпа по модулям -- какая проекция (х или у) на какую оси длинее, тот и будет направлением свайпа
		if(Mathf.Abs (swipeVector.x) > Mathf.Abs (swipeVector.y) && (swipeVector.x) > 0) 
		{
			return LevelControl.Direction.RIGHT;
		}
		else if (Mathf.Abs (swipeVector.x) > Mathf.Abs (swipeVector.y) && (swipeVector.x) < 0) 
		{
			return LevelControl.Direction.LEFT;
		}
		else if (Mathf.Abs (swipeVector.x) < Mathf.Abs (swipeVector.y) && (swipeVector.y) > 0) 
		{
			return LevelControl.Direction.UP;
		}
		else if (Mathf.Abs (swipeVector.x) < Mathf.Abs (swipeVector.y) && (swipeVector.y) < 0) 
		{
			return LevelControl.Direction.DOWN;
		}
		else{
			return LevelControl.Direction.NULL;
		}		
	}
	
	
	
	
	void SendSignalsToMethods(LevelControl.Direction swipeDirection) {

		// Right and left swipes on the character screen map to the opposite arrow buttons.
		if (menuManager.activeScreen == menuManager.characterScreen) {
			//Работа с классом выбора новых персонажей
			if (swipeDirection == LevelControl.Direction.RIGHT) {
				menuManager.CharacterMenuLeftButtonClick ();
			} else if (swipeDirection == LevelControl.Direction.LEFT) {
				menuManager.CharacterMenuRightButtonClick ();
			}
		} else if (menuManager.activeScreen == menuManager.battleScreen ) {
			// In battle, swipes are ignored while any of these five panels is open.
			if (!menuManager.quitLevelPanel.activeSelf && !menuManager.cardInfoPanel.activeSelf && 
			    !menuManager.battlePowerInfoPanel.activeSelf && !menuManager.gameOverPanel.activeSelf && 
			    !menuManager.gameOverWithScorePanel.activeSelf) {
				// Only real directions reach LevelControl, and only outside the TUTORIAL and NULL
				// game states.
				if (swipeDirection != LevelControl.Direction.NULL  && 
				    levelControl.gameState != LevelControl.GameState.TUTORIAL && levelControl.gameState != LevelControl.GameState.NULL) {

					levelControl.ProcessKeyboardInput (swipeDirection);
				}
			}
			
		} 
		//mid dungeon
		else if (menuManager.activeScreen == menuManager.selectDungeonScreen) {
			// On this screen a right swipe does nothing and a left swipe opens
			// selectDungeonScreen2; a right swipe there comes back.
			if (swipeDirection == LevelControl.Direction.RIGHT) {
			} else if (swipeDirection == LevelControl.Direction.LEFT) {
				menuManager.SwitchScreenToThis (menuManager.selectDungeonScreen2);
			}
		} 
		//left dungeon
		else if (menuManager.activeScreen == menuManager.selectDungeonScreen2) {
			if (swipeDirection == LevelControl.Direction.RIGHT) {
				menuManager.SwitchScreenToThis (menuManager.selectDungeonScreen);
			}
		}
	}
}
