/*
 * Runs one battle level: it builds the per-level data, turns player input (arrow keys, clicks,
 * long presses) into card clashes or power use, and moves the game between states. StartOrRestart
 * creates a fresh LogicData and picks the collision component for the character. It also picks the
 * new-card component for a 3x3 or 4x4 grid, creates the card objects and leaves the state at
 * WAITING or TUTORIAL. Clashes start only in WAITING; input that arrives in any other state is
 * stored in the static queued card and retried each frame from Update. After movement, post-move
 * changes, powers and the death check run, and a coroutine returns the state to WAITING once the
 * longest animation delay has passed.
 */
using UnityEngine;
using System.Collections;

public class LevelControl : MonoBehaviour
{
    /// <summary>
    /// Tells which target a power is waiting for; ProcessLongPress reads it to choose between
    /// exploding a potion, swapping a card or showing card info.
    /// </summary>
    public enum PowerState
    {
        NULL,
        WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE,
        WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP,
        PLAYER_CANNOT_USE_POWER,
    }

    /// <summary>
    /// WAITING is the only state in which input starts a clash at once; in every other state clicks
    /// and arrow keys only replace the queued card.
    /// </summary>
    public enum GameState
    {
        MENU,
        TUTORIAL,
        INITIALISING,
        WAITING,
        MOVING,
        GAMEOVER,
        NULL
    }

    public enum Direction
    {
        NULL,
        UP,
        DOWN,
        LEFT,
        RIGHT
    }

    public GameAndCharacterData gameAndCharacterData;
    public CARDS cards;
    public LevelsData levelsData;


    public Graphics1 graphics;
    public LogicData logicData;
    public LogicCollision logicCollision;
    public LogicHelperMethods logicHelperMethods;
    public LogicNewCard logicNewCard;
    public LogicPowers logicPowers;
    public LogicCardChangesAfterMovement logicCardChangesAfterMovement;
    /// <summary>
    /// Private, filled in Awake and used for the coin-row check after starts, moves and powers.
    /// </summary>
    LogicCheckForThreeCoinsInARow logicCheckForThreeCoinsInARow;



    public MenuManager menuManager;
    Sound sound;

    /// <summary>
    /// Gold earned in the current level; reset to 0 on each start and passed to the unlock check
    /// and to the game-over cleanup.
    /// </summary>
    public ObscuredInt goldRecievedOnThisLevel;
    /// <summary>
    /// Zeroed together with goldRecievedOnThisLevel on every start.
    /// </summary>
    public int fakeRecievedGold1, fakeRecievedGold2;
    /// <summary>
    /// Seconds on the battle screen since the last start, added up in Update;
    /// CheckForCardsConsistency waits until this passes 5.
    /// </summary>
    private float timeSinceBattleStarted;

    
    Tutorial tutorial;

    public int currentLevel;

    public Achievements achievements;
    CheckForUnlocks checkForUnlocks;

    /// <summary>
    /// Static, so every LevelControl shares one queued card; it holds the last card the player
    /// aimed at while a move was running, is cleared on start and on cancel, and is read each frame
    /// by TryToInteractWithQuedCard.
    /// </summary>
    public static CardData cardDataInQueToInteract;
    public GameState gameState;
    public PowerState powerState;

    /// <summary>
    /// Used together with frameCounter by FPSCounter.
    /// </summary>
    private float deltaTime;

    private int frameCounter;



    /// <summary>
    /// Caches sibling components of this GameObject, so all of them must be attached to it;
    /// logicData, logicNewCard and logicCollision are set per level instead, in
    /// AssignDataBasedOnCharacterAndLevel.
    /// </summary>
    void Awake()
    {
        checkForUnlocks = GetComponent<CheckForUnlocks>();


        achievements = GetComponent<Achievements>();
        tutorial = GetComponent<Tutorial>();
        sound = GetComponent<Sound>();

        menuManager = GetComponent<MenuManager>();
        cards = GetComponent<CARDS>();
        logicPowers = GetComponent<LogicPowers>();
        logicHelperMethods = GetComponent<LogicHelperMethods>();
        logicCardChangesAfterMovement = GetComponent<LogicCardChangesAfterMovement>();
        logicCheckForThreeCoinsInARow = GetComponent<LogicCheckForThreeCoinsInARow>();
        levelsData = GetComponent<LevelsData>();
        graphics = GetComponent<Graphics1>();
    }



    /// <summary>
    /// Builds the per-level state, and must run before anything that reads logicData or
    /// logicNewCard. The character comes from the menu's data unless the level forces one. The
    /// collision component and LogicData both get the same sub-type. The grid width then picks the
    /// new-card component: a rowWidth of 4 selects LogicNewCard_4_4, and any other width, such as
    /// 3, selects LogicNewCard_3_3.
    /// </summary>
    void AssignDataBasedOnCharacterAndLevel(int level)
    {
        gameAndCharacterData = menuManager.gameAndCharacterData;
        CARDS.CardSubType characterCardSubType = cards.GetCharacterSubTypeBasedOnID(gameAndCharacterData.characterSelected);

        // Level 8 always uses the knight and level 9 always uses the mage, whatever character was
        // selected.
        if (level == 8)
        {
            PrintWrapper.Print("для этого уровня персонаж заменен на рыцаря");
            characterCardSubType = CARDS.CardSubType.CHARACTER_KNIGHT;
        }

        if (level == 9)
        {
            PrintWrapper.Print("для этого уровня персонаж заменен на волшебницу");
            characterCardSubType = CARDS.CardSubType.CHARACTER_MAGE;
        }

        AssignCollisionForChosenCharacter(characterCardSubType);
        logicData = new LogicData();
        logicData.SetDataForThisLevel(levelsData, level, characterCardSubType, logicPowers);

        logicData.CreateCardDataArray();

        if(logicData.rowWidth == 4)
        {
            logicNewCard = GetComponent<LogicNewCard_4_4>();
        }
        else
        {
            logicNewCard = GetComponent<LogicNewCard_3_3>();
        }

        goldRecievedOnThisLevel = new ObscuredInt();
        goldRecievedOnThisLevel.Variable = 0;

        fakeRecievedGold1 = 0;
        fakeRecievedGold2 = 0;
    }

    /// <summary>
    /// Maps each of the nine character sub-types to its collision component on this GameObject and
    /// initialises it. The field is cleared first, so for any sub-type without a case it stays
    /// null, and the later logicCollision calls in StartOrRestart need one of these nine.
    /// </summary>
    public void AssignCollisionForChosenCharacter(CARDS.CardSubType characterSubType)
    {
        logicCollision = null;

        switch(characterSubType)
        {
            case CARDS.CardSubType.CHARACTER_KNIGHT:
                logicCollision = GetComponent<KnightLogicCollision>();
                logicCollision.Initiate();
                break;
            case CARDS.CardSubType.CHARACTER_MAGE:
                logicCollision = GetComponent<MageLogicCollision>();
                logicCollision.Initiate();
                break;
            case CARDS.CardSubType.CHARACTER_VIKING:
                logicCollision = GetComponent<VikingLogicCollision>();
                logicCollision.Initiate();
                break;
            case CARDS.CardSubType.CHARACTER_ROGUE:
                logicCollision = GetComponent<AssassinsLogicCollision>();
                logicCollision.Initiate();
                break;
            case CARDS.CardSubType.CHARACTER_VAMPIRE:
                logicCollision = GetComponent<VampireLogicCollision>();
                logicCollision.Initiate();
                break;
            case CARDS.CardSubType.CHARACTER_CACTUS:
                logicCollision = GetComponent<CactusLogicCollision>();
                logicCollision.Initiate();
                break;
            case CARDS.CardSubType.CHARACTER_THIEF:
                logicCollision = GetComponent<ThiefLogicCollision>();
                logicCollision.Initiate();
                break; 
            case CARDS.CardSubType.CHARACTER_BLACKSMITH:
                logicCollision = GetComponent<BlacksmithLogicCollision>();
                logicCollision.Initiate();
                break;
            case CARDS.CardSubType.CHARACTER_ALCHEMIST:
                logicCollision = GetComponent<AlchemistLogicCollision>();
                logicCollision.Initiate();
                break;
        }
    }



    /// <summary>
    /// Sets MENU and clears any power targeting; StartOrRestart replaces MENU with INITIALISING and
    /// WAITING a few steps later.
    /// </summary>
    void FillDataConnections(int level)
    {
        cards.FillConnections(level);
        gameState = GameState.MENU;
        powerState = PowerState.NULL;
    }


    /// <summary>
    /// Fully resets a level, in an order the later steps rely on. Data and components come first,
    /// then the card data array is filled, old card objects are removed, gold is reset and the new
    /// card objects are created. Powers, sound, tutorial, achievement counters and the weapon array
    /// follow. Last come one post-movement pass, the coin-row check, the weapon cell UI and a save.
    /// </summary>
    public void StartOrRestart(int level)
    {
        currentLevel = level;

        AssignDataBasedOnCharacterAndLevel(level);
        FillDataConnections(level);
        // Drops any card queued in the previous game so Update cannot replay it on the new board.
        cardDataInQueToInteract = null;

        timeSinceBattleStarted = 0;

        logicNewCard.PopulateCardsDataArray();
        graphics.KillAllCardObjectsQuicklyAndRmoveFromList();

        goldRecievedOnThisLevel.Variable = 0;
        fakeRecievedGold1 = 0;
        fakeRecievedGold2 = 0;
        logicData.IncreaseGoldAndCallGoldAnimation(0, graphics, this);

        // INITIALISING holds only while the card objects are being created; code reached during
        // that call sees it, and WAITING is set right after.
        gameState = GameState.INITIALISING;
        graphics.CreateCardsGameObjectsAtStart();
        gameState = GameState.WAITING;



        logicPowers.StartGameFieldData();
        TurnBattleSoundOnOrOfBasedOnPreferences();

        // The tutorial shows only on levels below 5, for example levels 0 to 4, and clearing the
        // flag keeps it from showing again. On level 5 or higher the flag stays set. TUTORIAL
        // blocks clashes until something sets WAITING again.
        if (gameAndCharacterData.showTutorial)
        {

            if(currentLevel < 5)
            {
                tutorial.ShowTutorial();
                gameAndCharacterData.showTutorial = false;
                gameState = GameState.TUTORIAL;
            }
        }



        achievements.NullifyTemporaryCountersInTheBeginningOfTheGame();





        logicCollision.NullifyWeaponArray();
        // The delay is thrown away because no coroutine is started here and the state is already
        // WAITING or TUTORIAL.
        float dummy = 0;
        logicCardChangesAfterMovement.ChangeAllCardsDataAfterMovementIsFinished(ref dummy);



        logicCheckForThreeCoinsInARow.CheckForMatchingRowsAndColumns();

        // The weapon cell shows only if the character has a positive attack and a weapon sub-type.
        // Its sprite is loaded from "Textures/Cards/" plus the enum name, so each weapon sub-type
        // needs a sprite with exactly that name.
        if (logicData.characterCardData.mainWeaponAttackValue > 0 && logicData.characterCardData.weaponSubTypeInPosession != CARDS.CardSubType.NULL)
        {
            menuManager.weaponCellGroup.SetActive(true);
            menuManager.weaponCellSprite.GetComponent<SpriteRenderer>().sprite =
               Resources.Load<Sprite>("Textures/Cards/" + logicData.characterCardData.weaponSubTypeInPosession.ToString());

        }
        else
        {
            menuManager.weaponCellGroup.SetActive(false);
        }

        gameAndCharacterData.SaveData3();
    }

    /// <summary>
    /// Sells the character's weapon. If a weapon is held, three special weapons first apply their
    /// effect. The attack value then turns into gold, the post-movement pass and death check run,
    /// and WAITING returns after the clash delay. gameState is not checked before any of this.
    /// </summary>
    public void WeaponSellWeaponClicked()
    {
        // Setting MOVING first lets SwitchToWaitingAfterDelay pass its guard, unless
        // CheckIfGameIsOver has switched the state to GAMEOVER by then.
        gameState = GameState.MOVING;

        if (logicData.characterCardData.mainWeaponAttackValue > 0 && logicData.characterCardData.weaponSubTypeInPosession != CARDS.CardSubType.NULL)
        {
            // проигрывание анимации для сумасшедшего оружия
            if (logicData.characterCardData.weaponSubTypeInPosession == CARDS.CardSubType.SWORD_HEALING)
            {
                // Heals 5, capped at maxHealth: health 8 with max 10 becomes 13 and is clamped to
                // 10.
                logicData.characterCardData.health += 5;

                if (logicData.characterCardData.health > logicData.characterCardData.maxHealth)
                {
                    logicData.characterCardData.health = logicData.characterCardData.maxHealth;
                }
                graphics.ExecuteCardAnimationForThisCardData(logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALING_EFFECT));
                graphics.ExecuteCardAnimationForThisCardData(logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_INCREASE));

            }
            else
            if (logicData.characterCardData.weaponSubTypeInPosession == CARDS.CardSubType.SWORD_HURRICANE)
            {
                logicCollision.ApplyHurricaneEffect(logicData.characterCardData, logicData.characterCardData.row, 0);

            }
            else
            if (logicData.characterCardData.weaponSubTypeInPosession == CARDS.CardSubType.WAND_FIRE_SPECIAL)
            {
                ExplodeBurningCards();
            }

        }

        // Runs even when no weapon is held; with an attack of 0 it adds 0 gold but still plays the
        // break animation and the coin sound.
        SellCharacterWeaponWithoutSpecialWEaponEffects();
        float clashDelay = 0;
        logicCardChangesAfterMovement.ChangeAllCardsDataAfterMovementIsFinished(ref clashDelay);

        // проверка на конец хода он же обязательно, если не так то не очевидные баги.
        CheckIfGameIsOver();
        StartCoroutine(SwitchToWaitingAfterDelay(clashDelay));
    }

    /// <summary>
    /// Goes over the whole rowWidth by rowWidth grid. Each BURNING card's health is halved,
    /// truncated toward zero, and then raised to at least 1, so the explosion never kills: 7
    /// becomes 3, and 1 becomes 0 and then 1. The sound plays once if any card burned.
    /// </summary>
    void ExplodeBurningCards()
    {
        bool burningCardFound = false;

        for (int i = 0; i < logicData.rowWidth; i++)
        {
            for (int j = 0; j < logicData.rowWidth; j++)
            {
                if (logicData.cardsDataArray[i, j].currentEffect == CardData.CardCurrentEffect.BURNING)
                {
                    burningCardFound = true;
                    logicData.cardsDataArray[i, j].health = (int)(logicData.cardsDataArray[i, j].health / 2f);
                    graphics.ExecuteCardAnimationForThisCardData(logicData.cardsDataArray[i, j], new CardAnimationInstruction(CardGraphics.AnimationType.FIRE_WAND_EXPLOSION_ON_HIT));
                    graphics.ExecuteCardAnimationForThisCardData(logicData.cardsDataArray[i, j], new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE));

                    if (logicData.cardsDataArray[i, j].health == 0)
                    {
                        logicData.cardsDataArray[i, j].health = 1;
                    }
                }
            }
        }

        if (burningCardFound)
        {
            sound.PlayFireExplosionSound(0);
        }
    }


    /// <summary>
    /// Turns the attack value into gold one to one, then clears the weapon: an attack of 6 gives 6
    /// gold and leaves attack 0 with no weapon sub-type.
    /// </summary>
    public void SellCharacterWeaponWithoutSpecialWEaponEffects()
    {
        logicData.IncreaseGoldAndCallGoldAnimation(logicData.characterCardData.mainWeaponAttackValue, graphics, this);
        logicData.characterCardData.mainWeaponAttackValue = 0;
        logicData.characterCardData.weaponSubTypeInPosession = CARDS.CardSubType.NULL;
        graphics.ExecuteCardAnimationForThisCardData(logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_USED_WEAPON_AND_IT_BROKE));
        graphics.ExecuteCardAnimationForThisCardData(logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_DECREASE));
        sound.PlayCoinSound(0);
    }

    /// <summary>
    /// Pays gold equal to the strength of a weapon the character does not hold.
    /// </summary>
    public void SellNonCharacterWeapon(int weaponStrength)
    {
        logicData.IncreaseGoldAndCallGoldAnimation(weaponStrength, graphics, this);
        sound.PlayCoinSound(0);
    }





    /// <summary>
    /// AudioListener.volume is global, so this setting mutes or restores all audio, not just battle
    /// sounds.
    /// </summary>
    void TurnBattleSoundOnOrOfBasedOnPreferences()
    {
        if(gameAndCharacterData.sounIsOn == true)
        {
            AudioListener.volume = 0.7f;
        }
        else
        {
            AudioListener.volume = 0;
        }
    }



    public void GiveUpAndMoveToMenu()
    {
        gameState = GameState.MENU;
        graphics.MoveCameraFromBattleSceneToMenu();
    }





    /// <summary>
    /// Runs once movement has stopped. It applies post-move changes and power timers, the one-time
    /// consistency check and the death check. It then waits for the longer of the two delays: a
    /// clash delay of 0.6 and a power delay of 1.2 wait 1.2 seconds.
    /// </summary>
    public void DoAfterCollisionLogicDoesItsThingAndAllMovementStops()
    {
        float clashDelay = 0, powerDelay = 0;
        logicCardChangesAfterMovement.ChangeAllCardsDataAfterMovementIsFinished(ref clashDelay);
        logicPowers.ActivatePowersIfTimersAreZero(ref powerDelay);
        CheckForCardsConsistency();

        CheckIfGameIsOver();

        // CheckIfGameIsOver runs before this, and StartCoroutine runs the coroutine up to its
        // first yield at once, so a game over set above is seen by the guard.
        StartCoroutine(SwitchToWaitingAfterDelay(Mathf.Max(powerDelay, clashDelay)));
    }

    /// <summary>
    /// MOVING is checked only once, before the wait. A state change during the wait does not stop
    /// it from running the coin-row check and the unlock check and then setting WAITING.
    /// </summary>
    private IEnumerator SwitchToWaitingAfterDelay(float delay)
    {
        if (gameState == GameState.MOVING)
        {
            yield return new WaitForSeconds(delay);

            logicCheckForThreeCoinsInARow.CheckForMatchingRowsAndColumns();


            checkForUnlocks.CheckForUnlocksAndShowPanels(currentLevel, goldRecievedOnThisLevel.Variable,
                gameAndCharacterData.characterSelected);

            gameState = GameState.WAITING;
        }
    }

    /// <summary>
    /// Death means health below 1, so 0 or any negative value ends the game.
    /// </summary>
    void CheckIfGameIsOver()
    {
    // проверка на смерть
        if (logicData.characterCardData.health < 1)
        {
            PrintWrapper.Print("Game over!");
            GameOver();
        }
    }

    /// <summary>
    /// Saves, sets GAMEOVER, asks graphics to destroy the cards after 0.1 seconds with the level
    /// and gold earned, and clears power targeting so no long press stays armed.
    /// </summary>
    public void GameOver()
    {
        gameAndCharacterData.SaveSecondData();

        gameState = GameState.GAMEOVER;
        graphics.DestroyAllCardsOnGameOverAfterThisDelay(0.1f, currentLevel, goldRecievedOnThisLevel.Variable);
        powerState = PowerState.NULL;
        menuManager.ShowPowersMessageOrGoldAndPowers();
    }



    /// <summary>
    /// Runs only while the battle screen is the active menu screen: it adds to the battle timer,
    /// reads arrow keys and retries the queued card each frame.
    /// </summary>
    private void Update()
    {
        if (menuManager.activeScreen == menuManager.battleScreen)
        {
            if (Input.GetKey(KeyCode.Q))
            {
                
            }
            if (Input.GetKey(KeyCode.P))
            {
                
            }

            timeSinceBattleStarted += Time.deltaTime;
            ProcessKeyboardInput();
            TryToInteractWithQuedCard();
        }
    }



    /// <summary>
    /// Runs after every move, but does work once per flag reset: the first move ending after 5
    /// seconds of battle compares card objects with the data array and sets the flag.
    /// </summary>
    void CheckForCardsConsistency()
    {
        if (timeSinceBattleStarted > 5.0f && !graphics.cardsConsistencyIsChecked)
        {
            graphics.CheckIfCardGameObjectsMatchCardDataArray();
            graphics.cardsConsistencyIsChecked = true;
        }
    }

    /// <summary>
    /// frameCounter counts the frames in the current window; both counters go back to zero as soon
    /// as the summed time reaches one second.
    /// </summary>
    void FPSCounter()
    {
        frameCounter++;

        deltaTime += Time.deltaTime;

        if (deltaTime >= 1f) // 1 second
        {
            frameCounter = 0;
            deltaTime = 0;
        }
    }



    /// <summary>
    /// Every arrow pressed in this frame is handled, in the order up, down, left, right.
    /// </summary>
    void ProcessKeyboardInput()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            ProcessKeyboardInput(Direction.UP);
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            ProcessKeyboardInput(Direction.DOWN);
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            ProcessKeyboardInput(Direction.LEFT);
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            ProcessKeyboardInput(Direction.RIGHT);
        }
    }



    /// <summary>
    /// Looks up the neighbour of the character card in that direction and passes it on as is, even
    /// when there is none.
    /// </summary>
    public void ProcessKeyboardInput(Direction direction)
    {
        CardData cardData = logicHelperMethods.GetCardInThisDirectionFromThisCard(logicData.characterCardData, direction);
        ClashWithThisCardOrQueIt(cardData);
    }

    public void ProcessClickedCard(CardData cardData)
    {
        ClashWithThisCardOrQueIt(cardData);
    }

    /// <summary>
    /// Hides the power text, then acts by power state. In the potion state it explodes the card,
    /// only in WAITING and only for the listed potion sub-types or any HEALTH card. The swap state
    /// has no gameState check. Otherwise it shows card info in WAITING. After an explosion or swap,
    /// coin rows and death are checked.
    /// </summary>
    public void ProcessLongPress(CardData cardData)
    {
        menuManager.powerTextShouldBeShown = false;
        menuManager.ShowPowersMessageOrGoldAndPowers();

        if (powerState == PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE)
        {
            if (gameState == GameState.WAITING)
            {
                if (cardData.cardSubType == CARDS.CardSubType.POISON_BOTTLE_BIG
                    || cardData.cardSubType == CARDS.CardSubType.POISON_BOTTLE_SMALL
                    || cardData.cardSubType == CARDS.CardSubType.EVIL_POTION_TO_1_HP
                    || cardData.cardSubType == CARDS.CardSubType.EVIL_POTION_MINUS_MAX
                    || cardData.cardType == CARDS.CardType.HEALTH
                    || cardData.cardSubType == CARDS.CardSubType.EVIL_POTION_TO_HALF_HP
                    || cardData.cardSubType == CARDS.CardSubType.BLINDNESS_POTION_BIG
                     || cardData.cardSubType == CARDS.CardSubType.BLINDNESS_POTION_SMALL)
                {
                    logicPowers.PotionCardClickedToExplode(cardData);
                    logicCheckForThreeCoinsInARow.CheckForMatchingRowsAndColumns();
                    // проверка на смерть
                    CheckIfGameIsOver();

                }
            }
        }
        else
        if (powerState == PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP)
        {
            PrintWrapper.Print("swapping cards after long press");
            logicPowers.CardClickedToTeleport(cardData);
            logicCheckForThreeCoinsInARow.CheckForMatchingRowsAndColumns();
            // проверка на смерть
            CheckIfGameIsOver();

        }
        else
        {
            if (gameState == GameState.WAITING)
            {
            menuManager.ShowCardInfo(cardData);
            }
        }

    }

    /// <summary>
    /// In WAITING, it clashes if the collision component allows it. If not, it plays the wrong-move
    /// sound and shows arrows toward the neighbours. In any other state the card replaces whatever
    /// was queued, so the last input wins.
    /// </summary>
    void ClashWithThisCardOrQueIt(CardData cardData)
    {
        menuManager.powerTextShouldBeShown = false;
        menuManager.ShowPowersMessageOrGoldAndPowers();

        if (gameState == GameState.WAITING)
        {
            if (logicCollision.CanClashWithThisCard(logicData.characterCardData, cardData))
            {
                ClashCardsDataAndStartCardsAnimations(logicData.characterCardData, cardData);

            }
            else
            {
                sound.PlayWrongMoveSound(0);
                ShowTutorialArrows();
            }
        }
        else
        {
            ChangeQuedCardToThisCard(cardData);
        }
    }

    /// <summary>
    /// Shows an arrow for each direction that has a neighbouring card, whether or not a clash with
    /// it is allowed.
    /// </summary>
    public void ShowTutorialArrows()
    {
        if (logicHelperMethods.GetCardInThisDirectionFromThisCard(logicData.characterCardData, Direction.UP) != null)
        {
            graphics.ExecuteCardAnimationForThisCardData(logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_TUTORIAL_ARROW_UP));
        }
        if (logicHelperMethods.GetCardInThisDirectionFromThisCard(logicData.characterCardData, Direction.RIGHT) != null)
        {
            graphics.ExecuteCardAnimationForThisCardData(logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_TUTORIAL_ARROW_RIGHT));
        }
        if (logicHelperMethods.GetCardInThisDirectionFromThisCard(logicData.characterCardData, Direction.DOWN) != null)
        {
            graphics.ExecuteCardAnimationForThisCardData(logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_TUTORIAL_ARROW_DOWN));
        }
        if (logicHelperMethods.GetCardInThisDirectionFromThisCard(logicData.characterCardData, Direction.LEFT) != null)
        {
            graphics.ExecuteCardAnimationForThisCardData(logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_TUTORIAL_ARROW_LEFT));
        }
    }

    void ChangeQuedCardToThisCard(CardData cardData)
    {
        cardDataInQueToInteract = cardData;
        graphics.RefreshAllCardsFrames();
    }

    /// <summary>
    /// Each frame in WAITING, the queued card is retried. It is dropped if a clash is not allowed.
    /// Without a weapon (attack of 0 or less), an enemy whose health is at least the character's is
    /// also dropped: enemy 5 against character 5 cancels, while enemy 4 against 5 goes ahead.
    /// </summary>
    void TryToInteractWithQuedCard()
    {
        if (gameState == GameState.WAITING)
        {
            if (cardDataInQueToInteract != null)
            {
                //checks if maneuver is possible
                if (logicCollision.CanClashWithThisCard(logicData.characterCardData, cardDataInQueToInteract))
                {
                    if (logicData.characterCardData.mainWeaponAttackValue <= 0)
                    {
                        if (cardDataInQueToInteract.cardType == CARDS.CardType.ENEMY)
                        {
                            if (cardDataInQueToInteract.health >= logicData.characterCardData.health)
                            {
                                CancelClshWithQuedCard();
                                return;
                            }
                        }
                    }

                    // Rotating traps follow the same health rule even when a weapon is held.
                    if (cards.listOfAllRotatingTraps.Contains(cardDataInQueToInteract.cardSubType))
                    {
                        if (cardDataInQueToInteract.health >= logicData.characterCardData.health)
                        {
                            CancelClshWithQuedCard();
                            return;
                        }
                    }

                    ClashCardsDataAndStartCardsAnimations(logicData.characterCardData, cardDataInQueToInteract);
                }
                else
                {
                    CancelClshWithQuedCard();
                }
            }
        }
    }

    void CancelClshWithQuedCard()
    {
        cardDataInQueToInteract = null;
        graphics.RefreshAllCardsFrames();
    }

    /// <summary>
    /// Only ClashCardsData on the collision component is called here.
    /// </summary>
    void ClashCardsDataAndStartCardsAnimations(CardData activeCharacterCardData, CardData otherCard)
    {
        logicCollision.ClashCardsData(activeCharacterCardData, otherCard);
    }

    public void FinishClashing()
    {
        graphics.CreateNewCardObjectFromLastCreatedCardData();
    }

    /// <summary>
    /// Restarts with the stored currentLevel, going through the full StartOrRestart reset.
    /// </summary>
    public void StartOver()
    {
        StartOrRestart(currentLevel);
    }

    /// <summary>
    /// Sets WAITING directly, without the coin-row and unlock checks that SwitchToWaitingAfterDelay
    /// runs first.
    /// </summary>
    public void SwitchStateToWaiting()
    {
        gameState = GameState.WAITING;
    }





    /// <summary>
    /// These four entry points map rune buttons 1 to 4 to the zero-based indexes 0 to 3.
    /// </summary>
    public void ClickOnRuneInBattle1()
    {
        ClickOnRuneInBattle(0);
    }

    public void ClickOnRuneInBattle2()
    {
        ClickOnRuneInBattle(1);
    }

    public void ClickOnRuneInBattle3()
    {
        ClickOnRuneInBattle(2);
    }

    public void ClickOnRuneInBattle4()
    {
        ClickOnRuneInBattle(3);
    }

    void ClickOnRuneInBattle(int RuneNumberInChosenRunesArray)
    {
        if (gameState == GameState.WAITING)
        {
        }
    }
}
