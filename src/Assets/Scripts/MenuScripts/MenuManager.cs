/*
 * Runs every menu and overlay of the card game from one MonoBehaviour, with one screen visible at
 * a time. SwitchScreenToThis records the target in activeScreen and starts a black-overlay
 * animation; when that animation ends, SceneTransitionFinished hides everything through
 * TurnOffAllScenesAndPanels, rebuilds the target from gameAndCharacterData and translationData,
 * and activates it. Button handlers change shared state, such as gold, the emerald balance kept in
 * data5, levels, unlock flags, selected powers, currentGameLevel, activePowerID and
 * characterIDShownInCharacterMenu, and then re-enter a screen so it redraws. Sign-in, leaderboard
 * and cloud-save results arrive later as events from playGame and cloudSaveLoad, which Awake
 * subscribes to. Battles start through levelControl with currentGameLevel, and game over shows
 * score, leaderboard, rewarded-ad and rate panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class MenuManager : MonoBehaviour
{

    /// <summary>
    /// Chooses between two layouts and feature sets across the class. When true, the sign-in panel,
    /// emerald counter, shop cart icons, dungeon leaderboards, emerald offers and ads can appear.
    /// When false they are hidden, and Start sets data2 to 1.
    /// </summary>
    bool currentPlatformIsAndroid;

    /// <summary>
    /// Signature of the callback that WaitAndExecuteNoParametersMethod runs after its delay.
    /// </summary>
    delegate void NoParametersDelegate();

    /// <summary>
    /// Although graphics, powers, cloudSaveLoad, playGame, translationData and levelControl are
    /// public, Awake replaces them with components found on this same GameObject. Values set for
    /// them in the inspector are therefore overwritten.
    /// </summary>
    public Graphics1 graphics;
    public CameraAspectScript cameraAspectScript;
    public POWERS powers; // script with all the powers that maybe are used in battle
    public CloudSaveLoad cloudSaveLoad;
    public PlayGameScript playGame;
    /// <summary>
    /// Holds all player progress this class reads and writes, including gold, levels, unlock flags,
    /// high scores and settings. Awake creates it with new, and SaveData is called after purchases
    /// and on every arrival at the main menu.
    /// </summary>
    public GameAndCharacterData gameAndCharacterData;
    public TransltionData translationData;
    public LevelControl levelControl;
    LevelsData levelsData;
    /// <summary>
    /// 1-based dungeon number from 1 to 9, used for the battle, the leaderboards and the game-over
    /// texts. Per-dungeon arrays such as thisDungeonHighScore are indexed with currentGameLevel -
    /// 1, so level 3 reads entry 2.
    /// </summary>
    int currentGameLevel;
    public Font regularSans;
    public Font boldSans;
    public Font PixelUniCode;
    /// <summary>
    /// Leaderboard period passed to playGame.GetLeaderboardScores, with 0 for the daily board and 1
    /// for the weekly one. Awake sets 1, and only the daily and weekly buttons change it.
    /// </summary>
    int leaderboardZeroForDayANd1ForWeek;
    /// <summary>
    /// Copy of the dungeon's stored high score, taken when a battle starts or restarts.
    /// GameOverShowGameOverPanel compares the run's gold against the record as it stood before the
    /// run.
    /// </summary>
    int previoushighScoreAtThisLevel;
    /// <summary>
    /// When this is true and a power is waiting for a target, the battle top panel is replaced by
    /// an instruction text. Start clears it, and BattlePowerInfoButtonClicked sets it.
    /// </summary>
    public bool powerTextShouldBeShown;
    /// <summary>
    /// Character browsed on the character and skins screens. It can differ from characterSelected
    /// until CharacterScreenSelectButtonClicked copies it over.
    /// </summary>
    int characterIDShownInCharacterMenu;
    /// <summary>
    /// Index of the power whose details fill the lower part of the powers screen. Start resets it
    /// to 0, and MakeThisPowerActive changes it.
    /// </summary>
    int activePowerID;
    /// <summary>
    /// Screen that BackButtonReturnToPreviousScreen and SetUpUnlockDungeonForThisDungeon return to.
    /// SwitchScreenToThis updates it on each switch, except when leaving the language, store, skins
    /// or unlock-dungeon screens.
    /// </summary>
    GameObject previousScreen;
    /// <summary>
    /// buy2kGoldFor1EmeraldConfirmationPanel belongs to the store's gold-for-one-emerald offer. The
    /// other three fields are filled by ShowPurchaseConfirmationPanel.
    /// </summary>
    [Header("Purchase confirmation panel")]
    public GameObject buy2kGoldFor1EmeraldConfirmationPanel;
    public GameObject purchaseConfirmationPanel;
    public GameObject purchaseCurrencySprite;
    public GameObject purchaseText;
    [Header("Character purchase confirmation panel")]
    public GameObject characterPurchaseConfirmationPanel;
    public GameObject characterPurchaseConfirmationValueText;
    public GameObject characterPurchaseConfirmationEmerald;
    [Header("Dungeon purchase confirmation panel")]
    public GameObject dungeonPurchaseConfirmationPanel;
    public GameObject dungeonPurchaseConfirmationValueText;
    public GameObject dungeonPurchaseConfirmationEmerald;
    /// <summary>
    /// 0-based dungeon index the unlock screen was built for. SetUpUnlockDungeonForThisDungeon
    /// copies it from dungeonSelectedForUnlocking, and the confirmation, approve and cancel
    /// handlers read it.
    /// </summary>
    int dungeonSelectedToUnlock;

    [Header("Store 2 (gold and emerald) screen")]
    public GameObject store2GoldAndEmeraldScreen;
    public GameObject store2NoAdsButton;
    public GameObject store2NoAdsSuccessSprite;
    public GameObject store2NoAdsText;
    /// <summary>
    /// Indexed per store offer. SetStore2 greys sprite 3 when the emerald balance is below 1.
    /// SetPricesInLocalCurrencies writes localized prices into texts 0, 1, 2, 4, 5 and 6.
    /// </summary>
    public GameObject[] storeBuyButtonSprites;
    public GameObject[] storeButtonTexts;

    [Header("Gold panel")]
    public GameObject goldPanel;
    public GameObject goldText;
    public GameObject goldPlusIcon;
    public GameObject emeraldGroup;
    public GameObject emeraldText;
    public GameObject emeraldPlusSign;
    public GameObject golddPlusSign;

    [Header("Google play panel")]
    public GameObject googlePlayPanel;
    public GameObject signOutPanel;
    public GameObject signInNameText;
    public GameObject signInLoadingDots1;
    public GameObject signInLoadingDots2;
    public GameObject signInLoadingDots3;

    [Header("Background panel")]
    public GameObject backgroundGroup;
    public GameObject backgroundFrameSprite;

    [Header("Main menu")]
    public GameObject mainMenuScreen;
    public GameObject title1Group;
    public GameObject title2Group;
    public GameObject mainMenuRuneSprite1;
    public GameObject mainMenuRuneSprite2;
    public GameObject mainMenuRuneSprite3;
    public GameObject mainMenuCharacterSpriteContainer;
    public GameObject mainMenuCharacterSprite;
    public GameObject mainMenuPowersGroup;
    public GameObject mainMenuTrophiesSpriteContainer;
    public GameObject mainMenuPlaySpriteContainer;
    public GameObject mainMenuShopSpriteContainer;
    public GameObject quitGamePanel;
    public GameObject mainMenuquitSprite;
    public GameObject mainMenuinfoSprite;
    public GameObject mainMenupreferencesSprite;

    [Header("Preferences")]
    public GameObject preferencesScreen;
    public GameObject preferencesLogInToSaveOrLoadPanel;
    public GameObject preferencesSuccessOrFailurePanel;
    public GameObject preferencesSuccessOrFailureText;
    public GameObject preferencesSaveButton;
    public GameObject preferencesLoadButton;
    public GameObject preferencesSaveDots;
    public GameObject preferencesSoundBox;
    public GameObject preferencesMusicBox;
    public GameObject preferencesTutorialBox;
    public GameObject preferencesShowCardNameBox;
    public GameObject preferencesStoreTextLink;
    public GameObject googleSaveLoadGroup;
    public GameObject otherSettingsGroup;

    [Header("Langue")]
    public GameObject languageScreen;
    public GameObject languageEngButton;
    public GameObject languageRuButton;
    public GameObject languageFrButton;
    public GameObject languageGerButton;
    public GameObject languagePortButton;
    public GameObject languageItaButton;
    public GameObject languageSpaButton;
    public GameObject languagePolButton;
    public GameObject languageHindButton;
    public GameObject languageKorButton;
    public GameObject languageJapButton;
    public GameObject languageChineseSimpButton;
    public GameObject languageChineseTraditionalButton;
    public GameObject languageDutchButton;
    public GameObject languageSwedenButton;
    public GameObject languageTurkishButton;

    [Header("Character screen")]
    public GameObject characterScreen;
    public GameObject characterSprite;
    public GameObject characterNameText;
    public GameObject characterLevelText;
    public GameObject characterHighScoreText;
    public GameObject characterStar1;
    public GameObject characterStar2;
    public GameObject characterStar3;
    public GameObject characterStarInfoPanel;
    public GameObject characterStarInfoIcon;
    public GameObject characterStarText1;
    public GameObject characterStarText2;
    public GameObject characterStarText3;
    public GameObject characterDescriptionObject;
    public GameObject characterDescriptionHealthText;
    public GameObject characterDescriptionUpgradeButtonSprite;
    public GameObject characterDescriptionUpgradeButtonText;
    public GameObject characterDescriptionUpgradeCostText;
    public GameObject characterDescriptionText;
    public GameObject characterUpgradeGroup;
    public GameObject characterUpgradeCart;
    public GameObject characterMaxLevelText;
    public GameObject characterUpgradeButtonGroup;
    public GameObject characterSkinButtonSprite;
    public GameObject characterLockObject;
    public GameObject unlockForAchievementsOrEmeraldsGroup;
    public GameObject characterLockText;
    public GameObject characterLockCartHolder1;
    public GameObject characterUnlockForEmeraldsButtonSprite;
    public GameObject characterUnlockForEmeraldsPriceText;
    public GameObject characterUnlockForEmeraldsGroup;
    public GameObject characterEmeraldSprite;
    public GameObject characterUnlockForGoldGroup;
    public GameObject characterUnlockForGoldPrice;
    public GameObject characterUnlockButtonSprite;
    public GameObject characterLockCartHolder2;
    public GameObject characterSelectButtonSprite;
    public GameObject characterSelectButtonText;

    [Header("Powers screen")]
    public GameObject powersScreen;
    public GameObject howManyPowersSelectedText;
    /// <summary>
    /// Parallel arrays indexed by power ID. ShowSelectedPowersOnPowerScreen walks them up to
    /// GameAndCharacterData.numberOfPowers, so each needs at least that many entries.
    /// </summary>
    public GameObject[] powersSpriteArray;
    public GameObject[] powersLockArray;
    public GameObject[] powersBackgroundArray;
    public GameObject[] powersFrameArray;
    public GameObject activePowerGroup;
    public GameObject unlockedPowerGroup;
    public GameObject lockedPowerGroup;
    public GameObject powerSelectButtonText;
    public GameObject powerSelectButtonSprite;
    public GameObject activePowerSprite;
    public GameObject activePowerNameText;
    public GameObject activePowerLevelText;
    public GameObject activePowerUpgradeButton;
    public GameObject activePowerPriceText;
    public GameObject activePowerEffectText;
    public GameObject activePowerReloadText;
    public GameObject textExplainingReload;
    public GameObject activePowerDescriptionText;
    public GameObject activePowerLockText;
    public GameObject powerUpgradeGroup;
    public GameObject powerUpgradeCart;
    public GameObject powerIsMaxLevelText;
    public GameObject powerSelectionAnimation;
    public GameObject unlockPowerForEmeraldsGroup;
    public GameObject unlockUsingEmeraldsText;
    public GameObject emeraldsSprite;
    public GameObject emeraldPriceText;
    public GameObject unlockButtonEmeraldSprite;
    public GameObject unlockButtonEmeraldTextOnTheButton;
    public GameObject cardHolderInPowerMenu;
    public GameObject purchaseValueText3;
    public GameObject purchasePowerConfirmationEmerald;
    public GameObject powerPurchaseConfirmationPanel;

    [Header("Battle screen")]
    public GameObject BattleDungeonText;
    public GameObject battleMultiplierText;
    public GameObject battleScreen;
    public GameObject backButtonInBattleMode;
    public GameObject battleTopPanelWithGoldAndPowers;
    public GameObject battleBottomPanelWithBackAndWeapons;
    public GameObject battlePowerEffectText;
    public GameObject weaponStackHolder;
    public GameObject weapon0Sprite;
    public GameObject weapon0Text;
    public GameObject weapon1Sprite;
    public GameObject weapon1Text;
    public GameObject weaponCellGroup;
    public GameObject weaponCellSprite;
    public GameObject battlePowerInfoButton;
    [Header("Battle power info panel")]
    public GameObject battlePowerInfoPanel;

    [Header("Other screens screen")]
    public GameObject quitLevelPanel;
    public GameObject menuMusic;
    public GameObject battleMusic;
    public GameObject creditsScreen;
    public GameObject rateTheGamePanel;

    [Header("Dungeons screen")]
    public GameObject selectDungeonScreen;
    /// <summary>
    /// Indexed 0 to 4 for the first five dungeons, matching entries 0 to 4 of thisDungeonUnlocked
    /// and thisDungeonHighScore.
    /// </summary>
    public GameObject[] dungeonNameTexts;
    public GameObject[] dungeonDescriptionTexts;
    public GameObject[] dungeonLockObjects;
    public GameObject leaderboardForDungeon3Sign;
    public GameObject leaderboardForDungeon4Sign;
    public GameObject leaderboardForDungeon5Sign;
    public GameObject dungeonShop2Sign;
    public GameObject dungeonShop3Sign;
    public GameObject dungeonShop4Sign;
    public GameObject dungeonShop5Sign;

    [Header("Dungeons screen 2")]
    public GameObject selectDungeonScreen2;
    /// <summary>
    /// Indexed 0 to 3 on the second dungeon screen. Slot i stands for dungeon index i + 5, so the
    /// slots cover levels 6 to 9.
    /// </summary>
    public GameObject[] dungeonNameTexts2;
    public GameObject[] dungeonDescriptionTexts2;
    public GameObject[] dungeonLockObjects2;
    public GameObject[] dungeonLeaderboardSigns2;
    public GameObject[] dungeonShopSigns2;

    [Header("Unlock dungeon screen")]
    public GameObject unlockDungeonScreen;
    public GameObject unlockDungeonNameText;
    public GameObject unlockDungeonForAchievementsText;
    public GameObject unlockDungeonForEmeraldsText;
    public GameObject unlockDungeonForEmeraldsPrice;
    public GameObject unlockDungeonEmeraldSprite;
    public GameObject unlockDungeonButtonSprite;
    public GameObject unlockDungeonCartSign;
    /// <summary>
    /// Set by UnlockDungeonButtonPressed before the screen switch. The unlock screen is built only
    /// later in SceneTransitionFinished and needs to know which dungeon was tapped.
    /// </summary>
    int dungeonSelectedForUnlocking;

    [Header("Achievements screen")]
    public GameObject achievementsScreen;
    public GameObject achievementsCounterText;
    /// <summary>
    /// Indexed by achievement number, up to GameAndCharacterData.numberOfAchievements.
    /// </summary>
    public GameObject[] achievementsNames;
    public GameObject[] achievementsTexts;
    public GameObject[] achievementsBoxes;

    [Header("Game over screen")]
    public GameObject gameOverPanel;
    public GameObject gameOverScoreText;
    public GameObject gameOverDungeonText;

    public GameObject gameOverWithScorePanel;
    public GameObject gameOverWithScoreScoreText;
    public GameObject LogInPanel;
    public GameObject gameOverLogInButton;
    public GameObject SendingScorePanel;
    public GameObject hiddenAccountPanel;
    public GameObject LeaderboardPanel;
    /// <summary>
    /// Five rows of the game-over leaderboard excerpt, filled by
    /// GameOverLeaderboardDataResievedSuccessfuly.
    /// </summary>
    public GameObject[] gameOverRankings;
    public GameObject[] gameOverNames;
    public GameObject[] gameOverScores;
    public GameObject gameOverLeaderboardDungeonText;
    public GameObject gameOverNoInternetConnectionText;

    public GameObject gameOverPreviousHighScoreText1;
    public GameObject gameOverPreviousHighScoreText2;

    [Header("Ads panel")]
    public GameObject adsPanel;
    public GameObject adsGoldText;
    public GameObject adsOfferGroup;
    public GameObject adsThankYouGroup;
    public GameObject adsGoldGroup;
    public GameObject adsErrorGroup;

    [Header("leaderboard screen")]
    public GameObject leaderboardScreen;
    public GameObject leaderboardLoginPanel;
    public GameObject leaderboardLoginButton;
    public GameObject leaderboardLoadingPanel;
    public GameObject leaderboardDailyButton;
    public GameObject leaderboardWeeklyButton;
    public GameObject leaderboardDotSeparator;
    /// <summary>
    /// Fifteen rows of the leaderboard screen, cleared by SetAllDataEntriesAsNull and filled by
    /// FillTopData.
    /// </summary>
    public GameObject[] gameOverRankings15;
    public GameObject[] gameOverNames15;
    public GameObject[] gameOverScores15;
    public GameObject leaderboardDungeonText;
    public GameObject leaderboardNoInternetConntectionText;

    [Header("Failed to log in panel")]
    public GameObject failedToLogInPanel;
    public GameObject failedToLogInNoInternetText;

    [Header("card info panel")]
    public GameObject cardInfoPanel;
    public GameObject cardInfoPanelSprite;
    public GameObject cardInfoPanelNameText;
    public GameObject cardInfoPanelDescriptionText;

    /// <summary>
    /// Fetched in Awake. MainMenuPlayButtonPressed calls its CheckUnlocksForAllDungeons before a
    /// dungeon screen is opened from the main menu.
    /// </summary>
    CheckForUnlocks checkForUnlocks;

    [Header("Skins")]
    public GameObject skinsScreen;
    /// <summary>
    /// Nine slots each, one per skin number 0 to 8, as used by ShowSkinsScreen and the
    /// SkinScreenTapOnScreen handlers.
    /// </summary>
    public GameObject[] skinSprites;
    public GameObject[] skinOutlines;
    public GameObject[] skinLockObjects;

    /// <summary>
    /// Created with new in Awake. It reads and rewrites the chosen skin of each character inside
    /// gameAndCharacterData.totalEnemiesSlayed.
    /// </summary>
    Skins skins;

    /// <summary>
    /// Fetched in Awake. Store prices are read through the static IAP.m_StoreController, not
    /// through this instance.
    /// </summary>
    IAP iap;

    public GameObject cameraBlackObjectForTransitions; // this is a black screen with zero opacity, the purpose is to cover the screen with black color after the transition animation until new scene is loaded and then back to transparency to show new content

    public GameObject activeScreen; // this is the currently displayed screen

    /// <summary>
    /// Set in Start and whenever the battle screen is built. ShowMenuAnimations plays the main menu
    /// animation once and clears the flag, so it plays after launch and after each battle, not on
    /// every menu visit.
    /// </summary>
    bool shouldShowMenuAnimations;

    LogicPowers logicPowers;

    /// <summary>
    /// Prefab asset loaded in Awake. The UnlockShow methods write a message into its TextMesh and
    /// then instantiate a copy.
    /// </summary>
    GameObject unlockedPrefab;

    /// <summary>
    /// Wires components and event handlers before Start runs. Start can already begin a sign-in, so
    /// the login handlers must be attached here.
    /// </summary>
    void Awake()
    {
        // Requests 60 frames per second. data7 in Update adds Time.deltaTime, so its total follows
        // elapsed seconds whatever the frame rate.
        Application.targetFrameRate = 60;

        currentPlatformIsAndroid = false;

        currentPlatformIsAndroid = true;

        cloudSaveLoad = GetComponent<CloudSaveLoad>();
        playGame = GetComponent<PlayGameScript>();
        // Three handlers share loginSucessfull. SignInWasSuccessfull updates the sign-in controls
        // every time, while LeaderboardLoggedIn and GameOverPlayerSignedIn act only if their
        // screen or panel is currently active.
        playGame.loginSucessfull += SignInWasSuccessfull;
        playGame.loginSucessfull += LeaderboardLoggedIn;
        playGame.loginSucessfull += GameOverPlayerSignedIn;
        playGame.loadingGameOverDataFailedBecauseOfHiddenAccount += ShowHiddenAccountPanel;
        playGame.loginFailed += LoginFailed;
        playGame.downloadingGameOverLeaderboardDataSuccessful += GameOverLeaderboardDataResievedSuccessfuly;
        playGame.downloadingLeaderboardDataSuccessful += LeaderboardDataResievedSuccessfuly;

        // These four handlers reset the save and load buttons. They show a message only while the
        // preferences screen is active, so saves requested from the main menu finish without a
        // panel.
        cloudSaveLoad.saveSuccessful += ShowSaveSuccessPanel;
        cloudSaveLoad.saveFail += ShowSaveFailurePanel;
        cloudSaveLoad.loadSuccessful += ShowLoadSuccessPanel;
        cloudSaveLoad.loadFail += ShowLoadFailurePanel;

        checkForUnlocks = GetComponent<CheckForUnlocks>();
        logicPowers = GetComponent<LogicPowers>();

        levelsData = GetComponent<LevelsData>(); // levelsData script manages a group of dungeons with different enemies (enemies are hard coded in a deck) and background images
        graphics = GetComponent<Graphics1>();

        // Created here because SetlanguageOnLoad, on the next call, reads
        // languageWasChangedInMenuBefore and writes languageID on this object.
        gameAndCharacterData = new GameAndCharacterData();

        // Must run before Start, because DesideIfAutoSignInOnLoad already indexes
        // translationsArray with the languageID chosen here.
        SetlanguageOnLoad();

        powers = GetComponent<POWERS>();

        translationData = GetComponent<TransltionData>();

        // Kept hidden until SwitchScreenToThis turns it on to play its transition.
        cameraBlackObjectForTransitions.SetActive(false);

        powers = GetComponent<POWERS>();
        levelControl = GetComponent<LevelControl>();

        AssignMenuFrameSpriteAccordingToScreenAspect();

        AudioListener.volume = 0.6f; // master volume of the game

        // The leaderboard screen opens on the weekly board until the daily button is pressed.
        leaderboardZeroForDayANd1ForWeek = 1;

        weaponStackHolder.SetActive(false);

        skins = new Skins();

        iap = GetComponent<IAP>();

        
        // Resources.Load returns null when nothing exists at this path. The UnlockShow methods
        // then fail on GetComponentInChildren.
        unlockedPrefab = (GameObject)Resources.Load("Prefabs/AchievementsAndUnlocks/BasicUnlockedPrefab");
    }

    void SetlanguageOnLoad() // we do this on awake because we need to know correct language before we turn on the screens
    {
        if (gameAndCharacterData.languageWasChangedInMenuBefore == false) // this is only if the language was not changed in menu before, like being English and playing in German at the start
        {
            // Maps the device language to a column of translationsArray. Codes 10 to 25 are used,
            // and Russian, Ukrainian and Belarusian all share 11. No branch here produces 18,
            // which only LanguageHindAbuttonPressed sets.
            if (Application.systemLanguage == SystemLanguage.English) 
            {
                gameAndCharacterData.languageID = 10;
            }
            else if (Application.systemLanguage == SystemLanguage.Russian)
            {
                gameAndCharacterData.languageID = 11;
            }
            else if (Application.systemLanguage == SystemLanguage.Ukrainian)
            {
                gameAndCharacterData.languageID = 11;
            }
            else if (Application.systemLanguage == SystemLanguage.Belarusian)
            {
                gameAndCharacterData.languageID = 11;
            }
            else if (Application.systemLanguage == SystemLanguage.French)
            {
                gameAndCharacterData.languageID = 12;
            }
            else if (Application.systemLanguage == SystemLanguage.German)
            {
                gameAndCharacterData.languageID = 13;
            }
            else if (Application.systemLanguage == SystemLanguage.Portuguese)
            {
                gameAndCharacterData.languageID = 14;
            }
            else if (Application.systemLanguage == SystemLanguage.Italian)
            {
                gameAndCharacterData.languageID = 15;
            }
            else if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                gameAndCharacterData.languageID = 16;
            }
            else if (Application.systemLanguage == SystemLanguage.Polish)
            {
                gameAndCharacterData.languageID = 17;
            }
            else if (Application.systemLanguage == SystemLanguage.Korean)
            {
                gameAndCharacterData.languageID = 19;
            }
            else if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                gameAndCharacterData.languageID = 20;
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                gameAndCharacterData.languageID = 21;
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
            {
                gameAndCharacterData.languageID = 22;
            }
            else if (Application.systemLanguage == SystemLanguage.Dutch)
            {
                gameAndCharacterData.languageID = 23;
            }
            else if (Application.systemLanguage == SystemLanguage.Swedish)
            {
                gameAndCharacterData.languageID = 24;
            }
            else if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                gameAndCharacterData.languageID = 25;
            }
            else
            {
                gameAndCharacterData.languageID = 10; // deault language is English
            }
        }
        
    }

    /// <summary>
    /// Runs after every Awake, so playGame, translationData and the event handlers are ready before
    /// auto sign-in and the first screen are chosen.
    /// </summary>
    void Start()
    {
        // Non-Android builds force data2 to 1. The store then shows the bonus as owned, and game
        // over grants the ad-sized gold reward at once instead of offering an ad.
        if (currentPlatformIsAndroid == false)
        {
            gameAndCharacterData.data2 = 1f;
        }

        cameraAspectScript = Camera.main.GetComponent<CameraAspectScript>();
        // Called before any screen is chosen, so it reads activeScreen as it stands at startup.
        // Menu music plays unless that is the battle screen.
        TurnMusicOnOrOff();

        shouldShowMenuAnimations = true;

        // Starts from a blank state so only the screen picked below appears.
        TurnOffAllScenesAndPanels();

        activePowerID = 0;

        // May start a sign-in at once. The result comes back later through playGame's login
        // events.
        DesideIfAutoSignInOnLoad();

        // On the first launch the game goes straight into a battle in dungeon 1 and clears
        // firstLaunch. Later launches build the main menu directly, without the black transition.
        if (gameAndCharacterData.firstLaunch == true)
        {
            currentGameLevel = 1; // 1 is the lowest level, 5 is the hardest level

            gameAndCharacterData.firstLaunch = false;

            // SwitchScreenToThis only starts the overlay animation. The level itself is created in
            // SceneTransitionFinished when the animation ends.
            SwitchScreenToThis(battleScreen);
        }
        else
        {
            
            // Shows the main menu immediately. ShowMenuAnimations plays because Start set
            // shouldShowMenuAnimations just above.
            ShowMainMenuElements();          
            mainMenuScreen.SetActive(true);
        }

        // custom analytics 

        long totalGold = gameAndCharacterData.totalGoldEarned;

        // Sends exactly one bucket event for lifetime gold. For example, 3000 falls into the
        // 1001–5000 bucket, while 1000 or less, including 0, falls into the first.
        if (gameAndCharacterData.totalGoldEarned <= 1000)
        {
            Analytics.CustomEvent("Total_Gold_1_0_1000");
        }
        else if (totalGold > 1000 && totalGold <= 5000)
        {
            Analytics.CustomEvent("Total_Gold_2_1001_5000");
        }
        else if (totalGold > 5000 && totalGold <= 20000)
        {
            Analytics.CustomEvent("Total_Gold_3_5001_20000");
        }
        else if (totalGold > 20000 && totalGold <= 50000)
        {
            Analytics.CustomEvent("Total_Gold_4_20001_50000");
        }
        else if (totalGold > 50000 && totalGold <= 100000)
        {
            Analytics.CustomEvent("Total_Gold_5_50001_100000");
        }
        else if (totalGold > 100000 && totalGold <= 200000)
        {
            Analytics.CustomEvent("Total_Gold_6_100001_200000");
        }
        else if (totalGold > 200000)
        {
            Analytics.CustomEvent("Total_Gold_7_200000_");
        }

        // Battles start with the normal gold-and-powers panel until the power info button asks for
        // the instruction text.
        powerTextShouldBeShown = false;
    }

    /// <summary>
    /// Runs every frame. It accumulates data7, maps the Escape key, which Unity also reports for
    /// the Android back button, to each screen's back action, and refreshes the no-internet hints.
    /// </summary>
    void Update()
    {
        // Grows by each frame's duration; at 60 fps one frame adds about 0.0167.
        gameAndCharacterData.data7 += Time.deltaTime;

        // GetKey is true on every frame the key is held, not only the first, so these branches run
        // on each of those frames.
        if (Input.GetKey("escape"))
        {
            // On the main menu, Escape only opens the quit confirmation instead of leaving at
            // once.
            if(activeScreen == mainMenuScreen)
            {
                quitGamePanel.SetActive(true);
            }
            else if (activeScreen == preferencesScreen)
            {
                SwitchScreenToThis(mainMenuScreen);
            }
            else if (activeScreen == characterScreen)
            {
                SwitchScreenToThis(mainMenuScreen);
            }
            else if (activeScreen == powersScreen)
            {
                SwitchScreenToThis(mainMenuScreen);
            }
            else if (activeScreen == creditsScreen)
            {
                SwitchScreenToThis(mainMenuScreen);
            }
            else if (activeScreen == achievementsScreen)
            {
                SwitchScreenToThis(mainMenuScreen);
            }
            else if (activeScreen == battleScreen)
            {
                // During a battle Escape is ignored while either game-over panel is up, so the
                // player leaves through that panel's buttons.
                if (gameOverPanel.activeSelf == false && gameOverWithScorePanel.activeSelf == false)
                {
                    BackButtonInBattleModePressed();
                }
            }
        }

        // Polled every frame, so the hints appear or disappear as soon as connectivity or the
        // panels change.
        ShowNoInternetTextIfLeaderboardPanelActive();
    }

    /// <summary>
    /// Shows each no-internet hint only while its waiting panel is active and TestForInternet
    /// reports no connection. The waiting panels are score sending on game over and loading on the
    /// leaderboard screen. Otherwise the hint is hidden, so it disappears as soon as the request
    /// finishes or the connection returns.
    /// </summary>
    void ShowNoInternetTextIfLeaderboardPanelActive()
    {
        if (SendingScorePanel.activeSelf == true)
        {
            if (TestForInternet.IsInternetReachable() == true)
            {
                gameOverNoInternetConnectionText.SetActive(false);
            }
            else
            {
                gameOverNoInternetConnectionText.SetActive(true);
            }
        }
        else
        {
            gameOverNoInternetConnectionText.SetActive(false);
        }
         
            if (leaderboardLoadingPanel.activeSelf == true)
            {
            if (TestForInternet.IsInternetReachable() == true)
            {
                leaderboardNoInternetConntectionText.SetActive(false);
            }
            else
            {
                leaderboardNoInternetConntectionText.SetActive(true);
            }
        }
        else
        {
            leaderboardNoInternetConntectionText.SetActive(false);
        }
    }

    void AssignMenuFrameSpriteAccordingToScreenAspect()
    {
    }

    /// <summary>
    /// Coroutine that waits the given delay in scaled time, since WaitForSeconds follows
    /// Time.timeScale, and then calls the method. It runs only when started with StartCoroutine.
    /// </summary>
    IEnumerator WaitAndExecuteNoParametersMethod(float delay, NoParametersDelegate noParametersMethod)
    {
        yield return new WaitForSeconds(delay);

        noParametersMethod();
    }

    /// <summary>
    /// Only records the target and starts the overlay's Transition trigger. The old screen stays
    /// visible, and the new one is built and shown in SceneTransitionFinished when the animation
    /// ends, so code after this call still sees the old screen's objects active.
    /// </summary>
    public void SwitchScreenToThis(GameObject screen)
    {
        
        // Leaving the language, store, skins or unlock-dungeon screen keeps the older
        // previousScreen, so Back from the next screen skips over them. Switching to the screen
        // that is already active stores that same screen as previousScreen.
        if(activeScreen != languageScreen && activeScreen != store2GoldAndEmeraldScreen && activeScreen != store2GoldAndEmeraldScreen && activeScreen != skinsScreen && activeScreen!= unlockDungeonScreen) // languageScreen cannot be remembered as previous screen that will return if the back button is pressed
        {
            previousScreen = activeScreen;
        }

        // activeScreen can be null before the first switch. The main menu then serves as the Back
        // target.
        if(previousScreen == null)
        {
            previousScreen = mainMenuScreen;
        }

        activeScreen = screen;

        // The overlay must be active before its Animator can run the Transition trigger.
        cameraBlackObjectForTransitions.SetActive(true);

        cameraBlackObjectForTransitions.GetComponent<Animator>().SetTrigger("Transition");
    }

    public void SceneTransitionFinished()// this is called after the black backround is animated to go from opaque to transparent - it is in Balck Screen animation
    {
        int selectedLanguageId = gameAndCharacterData.languageID;

        // Music follows activeScreen, which SwitchScreenToThis has already changed. Every screen
        // and panel is then hidden so only the one built below ends up visible.
        TurnMusicOnOrOff();
        TurnOffAllScenesAndPanels();

        // The background is shown for every menu screen; the battle branch below turns it off
        // again.
        backgroundGroup.SetActive(true);

        if (activeScreen == battleScreen)
        {
            shouldShowMenuAnimations = true;
            // Read before InstantiateLevel starts the run, so game over compares against the old
            // record. Level 1 reads entry 0.
            previoushighScoreAtThisLevel = gameAndCharacterData.thisDungeonHighScore[currentGameLevel - 1];
            backgroundGroup.SetActive(false);
            InstantiateLevel();
            ShowPowersMessageOrGoldAndPowers();
        }
        else if (activeScreen == mainMenuScreen)
        {
            // The sign-in panel is re-enabled here. ShowMainMenuElements then moves it and shows
            // or hides it per platform.
            googlePlayPanel.SetActive(true);
            // Progress is written locally on every arrival at the main menu, and then a cloud copy
            // under the AutoSave name is requested.
            gameAndCharacterData.SaveData();
            ShowMainMenuElements();
            if (preferencesScreen.activeSelf == false)
            {
                cloudSaveLoad.SaveToCloud("AutoSave");
            }
            // The panel shows the player's name when signed in, otherwise the sign-in prompt from
            // row 107.
            if (playGame.isPlayerSignedIn == true)
            {
                signInNameText.GetComponent<TextMesh>().text = playGame.playerName;
            }
            else
            {
                signInNameText.GetComponent<TextMesh>().text = translationData.translationsArray[107, selectedLanguageId];

            }
        }
        else if (activeScreen == characterScreen)
        {
            // Builds the character screen for characterIDShownInCharacterMenu, not necessarily the
            // selected character.
            UpdateAndEnableGoldText();
            SetCharacterScreenAccordingToShownCharacter();
        }
        else if (activeScreen == store2GoldAndEmeraldScreen)
        {
            // Each opening of the store is reported to analytics before its buttons and prices are
            // set.
            Analytics.CustomEvent("NewStoreWindowOpened");
            UpdateAndEnableGoldText();
            SetStore2();
        }
        else if (activeScreen == unlockDungeonScreen)
        {
            Analytics.CustomEvent("UnlockDungeonWindowOpened");
            UpdateAndEnableGoldText();
            // dungeonSelectedForUnlocking was stored by UnlockDungeonButtonPressed before this
            // transition began.
            SetUpUnlockDungeonForThisDungeon(dungeonSelectedForUnlocking);
        }
        else if (activeScreen == preferencesScreen)
        {
            // The sign-in panel is shared with the main menu. The preferences screen places it at
            // y 2.67, while ShowMainMenuElements uses 2.27.
            Vector3 newPosition = googlePlayPanel.GetComponent<Transform>().position;
            newPosition.y = 2.67f;
            googlePlayPanel.GetComponent<Transform>().position = newPosition;

            // The save and load buttons start unhighlighted. They light up only while a request
            // started from this screen is pending.
            preferencesSaveButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
            preferencesLoadButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
            preferencesSaveDots.SetActive(false);
            preferencesSuccessOrFailurePanel.SetActive(false);
            preferencesLogInToSaveOrLoadPanel.SetActive(false);
            LanguageTurnCorrectLanguageButton();
            PreferencesShowCardNamesBox();
    
            PreferencesShowSoundBox();
            PreferencesShowMusicBox();
            PreferencesShowTutorialBox();

            PreferencesSetupDependingOnPlatform();
        }
        else if (activeScreen == powersScreen)
            {
            // The gold counter is refreshed first, because the upgrade buttons drawn next compare
            // prices with gold on hand.
            UpdateAndEnableGoldText();
                ShowSelectedPowersOnPowerScreen();
                ShowActivePowerAndItsInfo();
            }
        else if (activeScreen == selectDungeonScreen)
            {
            // Remembers which dungeon screen was shown last, 0 for the first and 1 for the second,
            // so MainMenuPlayButtonPressed reopens it.
            PlayerPrefs.SetInt("lastDungeonScreen", 0);
            PlayerPrefs.Save();
            UpdateSelectDungeonScreen();
            }
        else if (activeScreen == selectDungeonScreen2)
            {
            PlayerPrefs.SetInt("lastDungeonScreen", 1);
            PlayerPrefs.Save();
            UpdateSelectDungeonScreen2();
            }
        else if (activeScreen == achievementsScreen)
            {
            // Achievement boxes and counters are redrawn from gameAndCharacterData on each visit.
            ShowAchievementsProgress();
            }
        else if (activeScreen == leaderboardScreen)
        {
            // Loads the board for currentGameLevel, which the dungeon leaderboard button set
            // before switching.
            InstantiateLeaderboardScreen();
        }
        else if (activeScreen == skinsScreen)
        {
            ShowSkinsScreen();
        }

        // Activated last, after its contents were filled in while it was still hidden.
        activeScreen.SetActive(true);
    }

    /// <summary>
    /// Keeps at most one music object on: battle music on the battle screen, menu music everywhere
    /// else, and neither when musicIsOn is false. The activeSelf checks leave music that is already
    /// on untouched.
    /// </summary>
    void TurnMusicOnOrOff()
    {
        if (gameAndCharacterData.musicIsOn == true)
        {
            if (activeScreen == battleScreen)
            {
                menuMusic.SetActive(false);
                if (battleMusic.activeSelf == false) 
                {
                    battleMusic.SetActive(true);
                }
            }
            else 
            {
                battleMusic.SetActive(false);
                if (menuMusic.activeSelf == false) 
                {
                    menuMusic.SetActive(true);
                }
            }
            
        }
        else
        {
            battleMusic.SetActive(false);
            menuMusic.SetActive(false);
        }
    }

    /// <summary>
    /// Hides every screen and overlay panel and destroys card objects through graphics, giving
    /// SceneTransitionFinished a blank state. A new screen or panel has to be added here as well,
    /// or it stays visible over the next screen.
    /// </summary>
    void TurnOffAllScenesAndPanels()
    {
        backgroundGroup.SetActive(false);
        battleScreen.SetActive(false);
        mainMenuScreen.SetActive(false);
        quitLevelPanel.SetActive(false);
        preferencesScreen.SetActive(false);
        languageScreen.SetActive(false);
        characterScreen.SetActive(false);
        powersScreen.SetActive(false);
        goldPanel.SetActive(false);
        selectDungeonScreen.SetActive(false);
        selectDungeonScreen2.SetActive(false);
        achievementsScreen.SetActive(false);
        gameOverPanel.SetActive(false);
        adsPanel.SetActive(false);
        gameOverWithScorePanel.SetActive(false);
        creditsScreen.SetActive(false);
        // Card objects are destroyed on every transition, so nothing from a battle survives into a
        // menu screen.
        graphics.KillAllCardObjectsQuicklyAndRmoveFromList();
        rateTheGamePanel.SetActive(false);
        quitGamePanel.SetActive(false);
        signOutPanel.SetActive(false);
        leaderboardScreen.SetActive(false);
        cardInfoPanel.SetActive(false);
        failedToLogInPanel.SetActive(false);
        hiddenAccountPanel.SetActive(false);
        skinsScreen.SetActive(false);
        battlePowerInfoPanel.SetActive(false);

        googlePlayPanel.SetActive(false);
        signInLoadingDots1.SetActive(false);
        signInLoadingDots2.SetActive(false);
        signInLoadingDots3.SetActive(false);
        preferencesSuccessOrFailurePanel.SetActive(false);
        characterStarInfoPanel.SetActive(false);
        store2GoldAndEmeraldScreen.SetActive(false);
        purchaseConfirmationPanel.SetActive(false);
        characterPurchaseConfirmationPanel.SetActive(false);
        powerPurchaseConfirmationPanel.SetActive(false);
        dungeonPurchaseConfirmationPanel.SetActive(false);
        unlockDungeonScreen.SetActive(false);
        buy2kGoldFor1EmeraldConfirmationPanel.SetActive(false);
    }

    /// <summary>
    /// Builds the main menu contents. It is called from SceneTransitionFinished and, on a non-first
    /// launch, directly from Start.
    /// </summary>
    void ShowMainMenuElements()
    {
            Vector3 newPosition = googlePlayPanel.GetComponent<Transform>().position;
            // Only the y coordinate changes; x and z keep their current values.
            newPosition.y = 2.27f;
            googlePlayPanel.GetComponent<Transform>().position = newPosition;
            ShowCorrectTitle();
            ShowMenuElementsOnTheCorrectPlacesDependingOnAPlatform();
            backgroundGroup.SetActive(true);
            ShowMainScreenPowerSprites();
            ShowOrHideShopSprite();
            ShowMenuAnimations();
            SetMainScreenCharacterSpriteAndGoldCounter();
            UpdateAndEnableGoldText();
    }

    /// <summary>
    /// Android builds show the first title group and other builds the second; exactly one of the
    /// two is active afterwards.
    /// </summary>
    public void ShowCorrectTitle()
    {
        if (currentPlatformIsAndroid == true)
        {
            title1Group.SetActive(true);
            title2Group.SetActive(false);
        }
        else
        {
            title1Group.SetActive(false);
            title2Group.SetActive(true);
        }
    }

    /// <summary>
    /// On non-Android builds the sign-in panel is hidden and the quit, info and preferences icons
    /// move up into its space, for example preferences from y 1.836 to 2.25.
    /// </summary>
    void ShowMenuElementsOnTheCorrectPlacesDependingOnAPlatform()
    {
        if (currentPlatformIsAndroid == false)
        {
            googlePlayPanel.SetActive(false);
            mainMenuquitSprite.GetComponent<Transform>().position = new Vector3(1.369f, 2.636f, 0.0f);
            mainMenuinfoSprite.GetComponent<Transform>().position = new Vector3(-1.35f,  2.25f, 0.0f);
            mainMenupreferencesSprite.GetComponent<Transform>().position = new Vector3(1.371f,  2.25f, 0.0f);
        }
        else
        {
            googlePlayPanel.SetActive(true);
            mainMenuquitSprite.GetComponent<Transform>().position = new Vector3(1.369f, 2.26f, 0.0f);
            mainMenuinfoSprite.GetComponent<Transform>().position = new Vector3(-1.35f,  1.87f, 0.0f);
            mainMenupreferencesSprite.GetComponent<Transform>().position = new Vector3(1.371f,  1.836f, 0.0f);
        }
    }

    /// <summary>
    /// Hides all three runes, asks gameAndCharacterData to fill threePowersSelected, and then shows
    /// a rune for each slot holding an ID below 20. A slot holding 20 or more stays hidden.
    /// </summary>
    void ShowMainScreenPowerSprites()
    {
        mainMenuRuneSprite1.SetActive(false);
        mainMenuRuneSprite2.SetActive(false);
        mainMenuRuneSprite3.SetActive(false);

        gameAndCharacterData.FillThreeSelectedPowersArray();

        if (gameAndCharacterData.threePowersSelected[0] < 20)
        {
            mainMenuRuneSprite1.SetActive(true);
            mainMenuRuneSprite1.GetComponent<SpriteRenderer>().sprite = powers.GetSpriteById(gameAndCharacterData.threePowersSelected[0]);
        }
        if (gameAndCharacterData.threePowersSelected[1] < 20)
        {
            mainMenuRuneSprite2.SetActive(true);
            mainMenuRuneSprite2.GetComponent<SpriteRenderer>().sprite = powers.GetSpriteById(gameAndCharacterData.threePowersSelected[1]);
        }
        if (gameAndCharacterData.threePowersSelected[2] < 20)
        {
            mainMenuRuneSprite3.SetActive(true);
            mainMenuRuneSprite3.GetComponent<SpriteRenderer>().sprite = powers.GetSpriteById(gameAndCharacterData.threePowersSelected[2]);
        }
    }

    void ShowOrHideShopSprite()
    {
        if(gameAndCharacterData.totalGoldEarned > 700 && currentPlatformIsAndroid == true)
        {
            mainMenuShopSpriteContainer.SetActive(false);
        }
        else
        {
            mainMenuShopSpriteContainer.SetActive(false);
        }
    }

    void ShowMenuAnimations()
    {
        if (shouldShowMenuAnimations == true)
        {
            graphics.AnimateMainMenuItems();
            shouldShowMenuAnimations = false;
        }
    }

    /// <summary>
    /// Uses the saved skin of the selected character, so the main menu shows the skin chosen on the
    /// skins screen.
    /// </summary>
    void SetMainScreenCharacterSpriteAndGoldCounter()
    {
        mainMenuCharacterSprite.GetComponent<SpriteRenderer>().sprite = GetSkinSpriteFromCharacterIDAndSavedSkinIndex(gameAndCharacterData.characterSelected);
    }

    /// <summary>
    /// Writes the gold count and, on Android, the emerald balance from data5. The plus icons are
    /// then placed by the measured width of each number, so they stay beside numbers of any length.
    /// </summary>
    void UpdateAndEnableGoldText()
    {
        goldText.GetComponent<TextMesh>().text = gameAndCharacterData.totalGoldInPosession.ToString();
        goldPanel.SetActive(true);

        emeraldGroup.SetActive(false);

        if (currentPlatformIsAndroid == true)
        {
            // Renderer bounds give the text's extent in world units for the number just written.
            Bounds goldTextBounds = goldText.GetComponent<Renderer>().bounds;

            Vector3 newGoldPlusIconPosition = goldPlusIcon.GetComponent<Transform>().position;

            newGoldPlusIconPosition.x = goldTextBounds.max.x + 0.09f;

            goldPlusIcon.GetComponent<Transform>().position = newGoldPlusIconPosition;

            // data5 is truncated for display, so 12.7 shows as 12.
            long emeraldsInPosession = (long)gameAndCharacterData.data5;

            emeraldText.GetComponent<TextMesh>().text = emeraldsInPosession.ToString();
            emeraldGroup.SetActive(true);

            Bounds emeraldTextBounds = emeraldText.GetComponent<Renderer>().bounds;

            Vector3 newEmeraldPlusSignPosition = emeraldPlusSign.GetComponent<Transform>().position;

            // The emerald plus sign sits 0.09 left of the emerald text's left edge; if that edge
            // is at 1.20, the sign moves to 1.11.
            newEmeraldPlusSignPosition.x = emeraldTextBounds.min.x - 0.09f;

            emeraldPlusSign.GetComponent<Transform>().position = newEmeraldPlusSignPosition;
        }
        else
        {
            goldPlusIcon.SetActive(false);
            emeraldPlusSign.SetActive(false);
            emeraldGroup.SetActive(false);
        }
    }

    /// <summary>
    /// Runs CheckUnlocksForAllDungeons before any dungeon screen is built, then reopens the screen
    /// stored in lastDungeonScreen. The first press stores 0; a stored value other than 0 or 1
    /// opens nothing.
    /// </summary>
    public void MainMenuPlayButtonPressed()
    {
        checkForUnlocks.CheckUnlocksForAllDungeons();
        // PlayerPrefs keeps this choice between launches.
        if (PlayerPrefs.HasKey("lastDungeonScreen"))
        {
            if (PlayerPrefs.GetInt("lastDungeonScreen") == 0)
            {
                SwitchScreenToThis(selectDungeonScreen);
            }
            else if (PlayerPrefs.GetInt("lastDungeonScreen") == 1)
            {
                SwitchScreenToThis(selectDungeonScreen2);
            }
        }
        else
        {
            PlayerPrefs.SetInt("lastDungeonScreen", 0);
            PlayerPrefs.Save();
            SwitchScreenToThis(selectDungeonScreen);
        }
    }

    public void MainMenuPowersClicked()
    {
        SwitchScreenToThis(powersScreen);
    }

    /// <summary>
    /// Browsing starts at the currently selected character, and the arrow buttons move away from
    /// it.
    /// </summary>
    public void MainMenuCharacterClicked()
    {
        characterIDShownInCharacterMenu = gameAndCharacterData.characterSelected;
        SwitchScreenToThis(characterScreen);
    }

    public void MainMenuPreferencesButtonClicked()
    {
        SwitchScreenToThis(preferencesScreen);
    }

    public void mainScreenClickOnAchievements()
    {
        SwitchScreenToThis(achievementsScreen);
    }

    public void mainSwitchToCreditsScreen()
    {
        Analytics.CustomEvent("ClickedInfoButton");
        SwitchScreenToThis(creditsScreen);
    }

    /// <summary>
    /// Writes the sign-in prompt, row 107, into the label. It then signs in automatically only when
    /// playerPrefersAutoSignIn is 1.
    /// </summary>
    void DesideIfAutoSignInOnLoad()
    {
        int selectedLanguageId = gameAndCharacterData.languageID;
        signInNameText.GetComponent<TextMesh>().text = translationData.translationsArray[107, selectedLanguageId];

            if (PlayerPrefs.HasKey("playerPrefersAutoSignIn"))
            {
                if (PlayerPrefs.GetInt("playerPrefersAutoSignIn") == 1)
                {
                    // The preference is cleared before trying. Only SignInWasSuccessfull sets it
                    // back to 1, so a sign-in that fails or never reports success leaves auto
                    // sign-in off for the next launch.
                    PlayerPrefs.SetInt("playerPrefersAutoSignIn", 0);
                    PlayerPrefs.Save();
                    TryToSignInToGoogle();
                }
            }
            else
            {
                // On the very first launch the key is created with 0, so no automatic sign-in
                // happens until one manual sign-in succeeds.
                PlayerPrefs.SetInt("playerPrefersAutoSignIn", 0);
                PlayerPrefs.Save();
            }
    }

    /// <summary>
    /// One button serves both cases: signed-out players start a sign-in, and signed-in players get
    /// the sign-out confirmation.
    /// </summary>
    public void PlaySignInPressed()
    {
        if (playGame.isPlayerSignedIn == false)
        {
            TryToSignInToGoogle();
        }
        else
        {
            ShowSignOutPanel();
        }
    }

    /// <summary>
    /// Replaces the name label and both login buttons with three loading dots. They stay until
    /// SignInWasSuccessfull or LoginFailed restores them when playGame reports the result.
    /// </summary>
    public void TryToSignInToGoogle()
    {
        PrintWrapper.Print("trying to sign in to play services xxx");
        signInNameText.SetActive(false);
        gameOverLogInButton.SetActive(false);
        leaderboardLoginButton.SetActive(false);
        signInLoadingDots1.SetActive(true);
        signInLoadingDots2.SetActive(true);
        signInLoadingDots3.SetActive(true);
        playGame.SignIn();
    }

    void ShowSignOutPanel()
    {
        signOutPanel.SetActive(true);
    }

    public void MainMenuHideSignOutPanel()
    {
        signOutPanel.SetActive(false);
    }

    /// <summary>
    /// Setting the preference to 0 keeps the next launch from signing in again. The label returns
    /// to the sign-in prompt in row 107.
    /// </summary>
    public void MainMenuSignOutButtonPressed()
    {
        int selectedLanguageId = gameAndCharacterData.languageID;

        PlayerPrefs.SetInt("playerPrefersAutoSignIn", 0);
        PlayerPrefs.Save();

        playGame.SignOut();

        signInNameText.GetComponent<TextMesh>().text = translationData.translationsArray[107, selectedLanguageId];

        signOutPanel.SetActive(false);
    }

    public void SignInWasSuccessfull()
    {
        // Storing 1 makes DesideIfAutoSignInOnLoad sign in automatically on the next launch.
        PlayerPrefs.SetInt("playerPrefersAutoSignIn", 1);
        PlayerPrefs.Save();
        PrintWrapper.Print("successfull sign in recieved");
        signInNameText.GetComponent<TextMesh>().text = playGame.playerName;
        signInNameText.SetActive(true);
        gameOverLogInButton.SetActive(true);
        leaderboardLoginButton.SetActive(true);
        signInLoadingDots1.SetActive(false);
        signInLoadingDots2.SetActive(false);
        signInLoadingDots3.SetActive(false);
    }

    /// <summary>
    /// Opens failedToLogInPanel, adding the no-internet line only when TestForInternet reports no
    /// connection. It restores the controls hidden by TryToSignInToGoogle, while the auto sign-in
    /// preference keeps the 0 set before trying.
    /// </summary>
    public void LoginFailed()
    {
        PrintWrapper.Print("failed to log in to google");
        failedToLogInPanel.SetActive(true);
        if(TestForInternet.IsInternetReachable() == false)
        {
            failedToLogInNoInternetText.SetActive(true);
        }
        else
        {
            failedToLogInNoInternetText.SetActive(false);
        }
        
        signInNameText.SetActive(true);
        gameOverLogInButton.SetActive(true);
        leaderboardLoginButton.SetActive(true);
        signInLoadingDots1.SetActive(false);
        signInLoadingDots2.SetActive(false);
        signInLoadingDots3.SetActive(false);
    }

    public void FailedToLogInClosePanel()
    {
        failedToLogInPanel.SetActive(false);
    }

    /// <summary>
    /// Application.Quit has no effect while running inside the Unity editor.
    /// </summary>
    public void QuitGame()
    {
        Application.Quit();
    }

    public void MainMenuQuitPressed()
    {
        quitGamePanel.SetActive(true);
    }

    public void MainMenuCloseQuitPanel()
    {
        quitGamePanel.SetActive(false);
    }

    public void MainMenuStore2IconClicked()
    {
        SwitchScreenToThis(store2GoldAndEmeraldScreen);
    }

    public void ShowPowersMessageOrGoldAndPowers() // before battle we have two screen options - show gold and powers in top panel or show message that you should pick the card to upgrade/destroy, this method decides which to show
    {
        int selectedLanguageId = gameAndCharacterData.languageID;

        // The instruction text, rows 601 and 602, replaces the top panel only after
        // powerTextShouldBeShown was set. Otherwise the panel stays and the pending power only
        // gets a pulsing outline.
        if (levelControl.powerState == LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE && powerTextShouldBeShown == true)
        {
            battleTopPanelWithGoldAndPowers.SetActive(false);
            battlePowerEffectText.GetComponent<TextMesh>().text = translationData.translationsArray[601, selectedLanguageId];
            battlePowerEffectText.SetActive(true);
        }
        else if (levelControl.powerState == LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP && powerTextShouldBeShown == true)
        {
            battleTopPanelWithGoldAndPowers.SetActive(false);
            battlePowerEffectText.GetComponent<TextMesh>().text = translationData.translationsArray[602, selectedLanguageId];
            battlePowerEffectText.SetActive(true);
        }
        else
        {
            battleTopPanelWithGoldAndPowers.SetActive(true);
            battlePowerEffectText.SetActive(false);

            // Outlines are cleared first. powerState holds a single state, so at most one of the
            // two draw calls below runs, with argument 5 or 8.
            logicPowers.TurnOffAllPulsingSprites();

            if (levelControl.powerState == LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE)
            {
                logicPowers.DrawPulsingOutlineForPendingPower(5);
            }

            if (levelControl.powerState == LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP)
            {
                logicPowers.DrawPulsingOutlineForPendingPower(8);
            }
        }
    }

    /// <summary>
    /// Puts levelControl into WAITING, starts or restarts the level with the 1-based
    /// currentGameLevel, then writes the dungeon label and places the power info button.
    /// </summary>
    void InstantiateLevel()
    {
        levelControl.gameState = LevelControl.GameState.WAITING;
        levelControl.StartOrRestart(currentGameLevel);
        ShowDungeonLevelText();
        DrawPowerInfoButton();
    }

    void DrawPowerInfoButton()
    {
        // Moves 0.44 to the right per selected power: 0 powers give x −1.52, and 3 powers give
        // −0.2.
        float powerPositionX = -1.52f + logicPowers.numberOfSelectedPowers * 0.44f;

        battlePowerInfoButton.GetComponent<Transform>().position = new Vector3(powerPositionX, 2.44f, 0.0f);
    }

    /// <summary>
    /// While no power can be used, the tap explains this in battlePowerInfoPanel. Otherwise it
    /// switches the top panel to the instruction text for the pending power.
    /// </summary>
    public void BattlePowerInfoButtonClicked()
    {
        if (levelControl.powerState == LevelControl.PowerState.PLAYER_CANNOT_USE_POWER)
        { 
            battlePowerInfoPanel.SetActive(true);
        }
        else
        {
            powerTextShouldBeShown = true;
            ShowPowersMessageOrGoldAndPowers();
        }
    }

    public void BattlePowerInfoPanelClosed()
    {
        battlePowerInfoPanel.SetActive(false);
    }

    /// <summary>
    /// Levels 1 to 9 map to translation rows 901 to 909. Any other value leaves BattleDungeonText
    /// unchanged.
    /// </summary>
    void ShowDungeonLevelText()
    {
        int selectedLanguageId = gameAndCharacterData.languageID;

        switch (currentGameLevel)
        {
            case 1:
                BattleDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[901, selectedLanguageId];
                break;
            case 2:
                BattleDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[902, selectedLanguageId];
                break;
            case 3:
                BattleDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[903, selectedLanguageId];
                break;
            case 4:
                BattleDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[904, selectedLanguageId];
                break;
            case 5:
                BattleDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[905, selectedLanguageId];
                break;
            case 6:
                BattleDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[906, selectedLanguageId];
                break;
            case 7:
                BattleDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[907, selectedLanguageId];
                break;
            case 8:
                BattleDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[908, selectedLanguageId];
                break;
            case 9:
                BattleDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[909, selectedLanguageId];
                break;
        }
    }

    /// <summary>
    /// Opens the quit dialog only while the character still has health above 0 and neither the
    /// dialog nor the power info panel is open. At 0 health, leaving goes through the game-over
    /// panels.
    /// </summary>
    public void BackButtonInBattleModePressed()
    {
        if (levelControl.logicData.characterCardData.health > 0)
        {
            if (quitLevelPanel.activeSelf == false && battlePowerInfoPanel.activeSelf == false)
            {
                quitLevelPanel.SetActive(true);
            }
        }
    }

    public void BattleQuitPanelNo()
    {
        quitLevelPanel.SetActive(false);
    }

    /// <summary>
    /// Sets levelControl to MENU and removes its card objects at once. The main menu itself is
    /// built after the transition.
    /// </summary>
    public void BattleQuitPanelYes()
    {
        levelControl.gameState = LevelControl.GameState.MENU;

        levelControl.graphics.KillAllCardObjectsQuicklyAndRmoveFromList();

       SwitchScreenToThis(mainMenuScreen);
    }

    /// <summary>
    /// Together these three calls decide what the preferences screen offers on this platform.
    /// </summary>
    void PreferencesSetupDependingOnPlatform()
    {
        if (currentPlatformIsAndroid == true)
        {
            googlePlayPanel.SetActive(true);
        }
        else
        {
            googlePlayPanel.SetActive(false);
        }

        PreferencesShowOrHideStoreLink();

        PreferencesShowOrHideSaveLoadDependingOnPlatform();
    }

    void PreferencesShowOrHideStoreLink()
    {
        if (currentPlatformIsAndroid == true)
        {
            preferencesStoreTextLink.SetActive(true);
        }
        else
        {
            preferencesStoreTextLink.SetActive(false);
        }
    }

    /// <summary>
    /// Without the cloud save group, the other settings move up to y 0.64 to fill the gap. On
    /// Android they sit at −0.20, below that group.
    /// </summary>
    void PreferencesShowOrHideSaveLoadDependingOnPlatform()
    {
        if (currentPlatformIsAndroid == true)
        {
            googleSaveLoadGroup.SetActive(true);
            otherSettingsGroup.SetActive(true);

            googleSaveLoadGroup.GetComponent<Transform>().position = new Vector3(0.0f, 0.00f, 0.0f);
            otherSettingsGroup.GetComponent<Transform>().position = new Vector3(0.0f, -0.20f, 0.0f);
        }
        else
        {
            googleSaveLoadGroup.SetActive(false);
            otherSettingsGroup.SetActive(true);

            googleSaveLoadGroup.GetComponent<Transform>().position = new Vector3(0.0f, 0.00f, 0.0f);
            otherSettingsGroup.GetComponent<Transform>().position = new Vector3(0.0f, 0.64f, 0.0f);
        }
    }

    public void PreferencesStoreLinkClicked()
    {
        SwitchScreenToThis(store2GoldAndEmeraldScreen);
    }

    /// <summary>
    /// Signed-out players get a hint panel. Signed-in players get cloudSaveLoad's load chooser, and
    /// the load button stays highlighted until ShowLoadSuccessPanel or ShowLoadFailurePanel resets
    /// it.
    /// </summary>
    public void PreferencesClickOnSaveOrLoadButton()
    {
        PrintWrapper.Print("load button clicked");
        Analytics.CustomEvent("LoadButtonPressed");

        if (playGame.isPlayerSignedIn == false)
        {
            preferencesLogInToSaveOrLoadPanel.SetActive(true);
        }
        else
        {
            cloudSaveLoad.ShowSelectUI();

            PrintWrapper.Print("showing save ui");

            preferencesLoadButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/ACTIVE_BUTTON");
        }
    }

    public void PreferencesClickedOnSaveButton()
    {
        Analytics.CustomEvent("SaveButtonPressed");

        PrintWrapper.Print("save button clicked");

        if (playGame.isPlayerSignedIn == false)
        {
            preferencesLogInToSaveOrLoadPanel.SetActive(true);
        }
        else
        {
            // A manual save uses the name GameSave, separate from the AutoSave requested on each
            // main menu visit. The dots show until saveSuccessful or saveFail fires.
            cloudSaveLoad.SaveToCloud("GameSave");

            preferencesSaveButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/ACTIVE_BUTTON");
            preferencesSaveDots.SetActive(true);
        }
    }

    public void preferencesLogInToSaveOrLoadPanelOKClicked()
    {
        preferencesLogInToSaveOrLoadPanel.SetActive(false);
    }

    /// <summary>
    /// Each preference toggle flips its flag, sets the box sprite, and re-enters the preferences
    /// screen through a transition. That transition redraws every box from the flags.
    /// </summary>
    public void PreferencesTutorialBoxClicked()
    {
        if (gameAndCharacterData.showTutorial == true)
        {
            gameAndCharacterData.showTutorial = false;
            preferencesTutorialBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_OFF");
        }
        else
        {
            gameAndCharacterData.showTutorial = true;
            preferencesTutorialBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_ON");
        }
        SwitchScreenToThis(preferencesScreen);
    }

    /// <summary>
    /// Re-entering the screen also runs TurnMusicOnOrOff, so menu music stops or starts with the
    /// new setting.
    /// </summary>
    public void PreferencesMusicBoxClicked()
    {
        if (gameAndCharacterData.musicIsOn == true)
        {
            Analytics.CustomEvent("ClickedMusicOff");
            gameAndCharacterData.musicIsOn = false;
            preferencesMusicBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_OFF");
        }
        else
        {
            Analytics.CustomEvent("ClickedMusicOn");
            gameAndCharacterData.musicIsOn = true;
            preferencesMusicBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_ON");
        }
        SwitchScreenToThis(preferencesScreen);
    }

    public void PreferencesSoundBoxClicked()
    {
        if (gameAndCharacterData.sounIsOn == true)
        {
            gameAndCharacterData.sounIsOn = false;
            preferencesSoundBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_OFF");
        }
        else
        {
            gameAndCharacterData.sounIsOn = true;
            preferencesSoundBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_ON");
        }
        SwitchScreenToThis(preferencesScreen);
    }

    /// <summary>
    /// data3 toggles between 1 and 0. Here only exactly 1 counts as on, while
    /// PreferencesShowCardNamesBox draws any value other than 0 as on.
    /// </summary>
    public void PreferencesShowCardNamesBoxClicked()
    {
        if (gameAndCharacterData.data3 == 1)
        {
            gameAndCharacterData.data3 = 0f;
            preferencesShowCardNameBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_OFF");
        }
        else
        {
            gameAndCharacterData.data3 = 1f;
            preferencesShowCardNameBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_ON");
        }
        SwitchScreenToThis(preferencesScreen);
    }

    /// <summary>
    /// These four only read flags and set box sprites, without changing any state.
    /// SceneTransitionFinished calls them when the preferences screen opens.
    /// </summary>
    void PreferencesShowTutorialBox()
    {
        if (gameAndCharacterData.showTutorial == false)
        {
            preferencesTutorialBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_OFF");
        }
        else
        {
            preferencesTutorialBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_ON");
        }
    }

    void PreferencesShowMusicBox()
    {
        if (gameAndCharacterData.musicIsOn == false)
        {
            preferencesMusicBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_OFF");
        }
        else
        {
            preferencesMusicBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_ON");
        }
    }

    void PreferencesShowSoundBox()
    {
        if (gameAndCharacterData.sounIsOn == false)
        {
            preferencesSoundBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_OFF");
        }
        else
        {
            preferencesSoundBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_ON");
        }
    }

    void PreferencesShowCardNamesBox()
    {
        if (gameAndCharacterData.data3 == 0)
        {
            preferencesShowCardNameBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_OFF");
        }
        else
        {
            preferencesShowCardNameBox.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_ON");
        }
    }

    /// <summary>
    /// Returns to whatever SwitchScreenToThis last stored, so the excluded screens are never the
    /// target.
    /// </summary>
    public void BackButtonReturnToPreviousScreen()
    {
        SwitchScreenToThis(previousScreen);
    }

    public void BackButtonReturnToMainMenuScreen()
    {
        SwitchScreenToThis(mainMenuScreen);
    }

    public void PreferencesChooseLanguageButtonClicked()
    {
        SwitchScreenToThis(languageScreen);
    }

    #region save/load UI things

    /// <summary>
    /// Handler for cloudSaveLoad.saveSuccessful. Row 711 is shown only on the preferences screen,
    /// while the buttons and save dots are reset in every case.
    /// </summary>
    void ShowSaveSuccessPanel()
    {
        int selectedLanguageId = gameAndCharacterData.languageID;

        if (preferencesScreen.activeSelf == true)
        {
            preferencesSuccessOrFailureText.GetComponent<TextMesh>().text = translationData.translationsArray[711, selectedLanguageId];
            preferencesSuccessOrFailurePanel.SetActive(true);
        }

        preferencesSaveButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        preferencesLoadButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        preferencesSaveDots.SetActive(false);
    }

    /// <summary>
    /// Handler for saveFail, the same as the success handler except that it shows row 712.
    /// </summary>
    void ShowSaveFailurePanel()
    {
        int selectedLanguageId = gameAndCharacterData.languageID;

        if (preferencesScreen.activeSelf == true)
        {
            preferencesSuccessOrFailureText.GetComponent<TextMesh>().text = translationData.translationsArray[712, selectedLanguageId];
            preferencesSuccessOrFailurePanel.SetActive(true);
        }
        preferencesSaveButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        preferencesLoadButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        preferencesSaveDots.SetActive(false);
    }


    /// <summary>
    /// Handler for loadSuccessful. It shows row 713 on the preferences screen and resets both
    /// buttons. Unlike the save handlers it does not touch the save dots.
    /// </summary>
    void ShowLoadSuccessPanel()
    {
        Analytics.CustomEvent("LoadSuccess");

        int selectedLanguageId = gameAndCharacterData.languageID;

        if (preferencesScreen.activeSelf == true)
        {
            preferencesSuccessOrFailureText.GetComponent<TextMesh>().text = translationData.translationsArray[713, selectedLanguageId];
            preferencesSuccessOrFailurePanel.SetActive(true);
        }
        preferencesSaveButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        preferencesLoadButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
    }

    /// <summary>
    /// Handler for loadFail. It shows row 714 on the preferences screen and resets both buttons.
    /// </summary>
    void ShowLoadFailurePanel()
    {
        Analytics.CustomEvent("LoadFailure");

        int selectedLanguageId = gameAndCharacterData.languageID;

        if (preferencesScreen.activeSelf == true)
        {
            preferencesSuccessOrFailureText.GetComponent<TextMesh>().text = translationData.translationsArray[714, selectedLanguageId];
            preferencesSuccessOrFailurePanel.SetActive(true);
        }
        preferencesSaveButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        preferencesLoadButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
    }

    public void PreferencesCloseSaveOrLoadMessagePanel()
    {
        preferencesSuccessOrFailurePanel.SetActive(false);
    }

    /// <summary>
    /// Highlights the button for the current languageID. An ID outside 10 to 25 leaves every button
    /// as it was.
    /// </summary>
    void LanguageTurnCorrectLanguageButton()
    {
        switch (gameAndCharacterData.languageID)
        {
            case 10:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageEngButton);
                break;
            case 11:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageRuButton);
                break;
            case 12:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageFrButton);
                break;
            case 13:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageGerButton);
                break;
            case 14:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languagePortButton);
                break;
            case 15:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageItaButton);
                break;
            case 16:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageSpaButton);
                break;
            case 17:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languagePolButton);
                break;
            case 18:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageHindButton);
                break;
            case 19:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageKorButton);
                break;
            case 20:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageJapButton);
                break;
            case 21:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageChineseSimpButton);
                break;
            case 22:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageChineseTraditionalButton);
                break;
            case 23:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageDutchButton);
                break;
            case 24:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageSwedenButton);
                break;
            case 25:
                SetAllLanguageButtonsBlack();
                SetThisLanguageButtonWhite(languageTurkishButton);
                break;
        }
    }

    /// <summary>
    /// Each language button passes a fixed code. The codes are the same ones SetlanguageOnLoad
    /// derives from the system language.
    /// </summary>
    public void LanguageENGbuttonPressed()
    {
        LanguageSwitchToThisCode(10);
    }

    public void LanguageRUbuttonPressed()
    {
        LanguageSwitchToThisCode(11);
    }

    public void LanguageFRbuttonPressed()
    {
        LanguageSwitchToThisCode(12);
    }

    public void LanguageGERbuttonPressed()
    {
        LanguageSwitchToThisCode(13);
    }

    public void LanguagePORTbuttonPressed()
    {
        LanguageSwitchToThisCode(14);
    }

    public void LanguageITAbuttonPressed()
    {
        LanguageSwitchToThisCode(15);
    }

    public void LanguageSpaAbuttonPressed()
    {
        LanguageSwitchToThisCode(16);
    }

    public void LanguagePolAbuttonPressed()
    {
        LanguageSwitchToThisCode(17);
    }

    public void LanguageHindAbuttonPressed()
    {
        LanguageSwitchToThisCode(18);
    }

    public void LanguageKorAbuttonPressed()
    {
        LanguageSwitchToThisCode(19);
    }

    public void LanguageJapAbuttonPressed()
    {
        LanguageSwitchToThisCode(20);
    }

    public void LanguageChiSimpAbuttonPressed()
    {
        LanguageSwitchToThisCode(21);
    }

    public void LanguageChiTradAbuttonPressed()
    {
        LanguageSwitchToThisCode(22);
    }

    public void LanguageDutchAbuttonPressed()
    {
        LanguageSwitchToThisCode(23);
    }

    public void LanguageSwedAbuttonPressed()
    {
        LanguageSwitchToThisCode(24);
    }

    public void LanguageTurkishButtonPressed()
    {
        LanguageSwitchToThisCode(25);
    }

    /// <summary>
    /// Stores the code and highlights the new button. It then re-enters the language screen so its
    /// texts redraw in the new language.
    /// </summary>
    void LanguageSwitchToThisCode(int code)
    {
        gameAndCharacterData.languageID = code;
        // While this flag is true, SetlanguageOnLoad keeps languageID instead of reading the
        // system language.
        gameAndCharacterData.languageWasChangedInMenuBefore = true;
        SetAllLanguageButtonsBlack();

        switch (code)
        {
            case 10:
                SetThisLanguageButtonWhite(languageEngButton);
                break;
            case 11:
                SetThisLanguageButtonWhite(languageRuButton);
                break;
            case 12:
                SetThisLanguageButtonWhite(languageFrButton);
                break;
            case 13:
                SetThisLanguageButtonWhite(languageGerButton);
                break;
            case 14:
                SetThisLanguageButtonWhite(languagePortButton);
                break;
            case 15:
                SetThisLanguageButtonWhite(languageItaButton);
                break;
            case 16:
                SetThisLanguageButtonWhite(languageSpaButton);
                break;
            case 17:
                SetThisLanguageButtonWhite(languagePolButton);
                break;
            case 18:
                SetThisLanguageButtonWhite(languageHindButton);
                break;
            case 19:
                SetThisLanguageButtonWhite(languageKorButton);
                break;
            case 20:
               SetThisLanguageButtonWhite(languageJapButton);
                break;
            case 21:
                SetThisLanguageButtonWhite(languageChineseSimpButton);
                break;
            case 22:
                SetThisLanguageButtonWhite(languageChineseTraditionalButton);
                break;
            case 23:
                SetThisLanguageButtonWhite(languageDutchButton);
                break;
            case 24:
                SetThisLanguageButtonWhite(languageSwedenButton);
                break;
            case 25:
                SetThisLanguageButtonWhite(languageTurkishButton);
                break;
        }
        // Leaving the language screen for itself keeps previousScreen as it was, and the language
        // back button goes to preferences explicitly.
        SwitchScreenToThis(languageScreen);
    }

    /// <summary>
    /// Resets all sixteen buttons to the inactive sprite; SetThisLanguageButtonWhite then lights
    /// one.
    /// </summary>
    void SetAllLanguageButtonsBlack()
    {
        languageEngButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageRuButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageFrButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageGerButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languagePortButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageItaButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageSpaButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languagePolButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageHindButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageKorButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageJapButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageChineseSimpButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageChineseTraditionalButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageDutchButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageSwedenButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
        languageTurkishButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/INACTIVE_BUTTON");
    }

    void SetThisLanguageButtonWhite(GameObject languageBttonObject)
    {
        languageBttonObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/ACTIVE_BUTTON");
    }

    /// <summary>
    /// Returns to preferences directly, because the language screen never becomes previousScreen.
    /// </summary>
    public void LanguageScreenBackButtonClicked()
    {
        SwitchScreenToThis(preferencesScreen);
    }
    #endregion

    #region character and unlock

    void SetCharacterScreenAccordingToShownCharacter()// for example what description should be shown, scale of stages etc.
    {
        // The skins button works only for unlocked characters.
        SetSkinButton();

        // Both cart icons start hidden and reappear below only when an offer is unaffordable on
        // Android.
        characterLockCartHolder1.SetActive(false);
        characterLockCartHolder2.SetActive(false);

        int selectedLanguageId = gameAndCharacterData.languageID;
        int IDandSpriteNumberOnSheet = characterIDShownInCharacterMenu;

        FillCharacterDescription(characterIDShownInCharacterMenu);

       
        UpdateAndEnableGoldText();


        characterSprite.GetComponent<SpriteRenderer>().sprite = GetSkinSpriteFromCharacterIDAndSavedSkinIndex(IDandSpriteNumberOnSheet);
        // Names sit at rows 401 + ID, so character 2 reads row 403.
        characterNameText.GetComponent<TextMesh>().text = translationData.translationsArray[401 + IDandSpriteNumberOnSheet, selectedLanguageId];
        // The level line joins row 415 with the character's level, and the high-score line joins
        // row 418 with the character's best score.
        characterLevelText.GetComponent<TextMesh>().text = translationData.translationsArray[415, selectedLanguageId] + " " + gameAndCharacterData.characterLevels[IDandSpriteNumberOnSheet].ToString();
        characterHighScoreText.GetComponent<TextMesh>().text = translationData.translationsArray[418, selectedLanguageId] + " " + gameAndCharacterData.thisCharacterHighScore[IDandSpriteNumberOnSheet].ToString();

        DoEverythingRelatedToCharacterStars(IDandSpriteNumberOnSheet);

        // An unlocked character is drawn fully opaque, can be selected, and shows the upgrade
        // group.
        if (gameAndCharacterData.thisCharacterUnlocked[IDandSpriteNumberOnSheet] == true)
        {
            characterSelectButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
            characterSelectButtonSprite.GetComponent<BoxCollider2D>().enabled = true;
            characterLockObject.SetActive(false);

            characterUpgradeGroup.SetActive(true);
            CharacterRedrawUpgradeGroup();

            characterSprite.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            characterLockObject.SetActive(true);
            // A locked character is drawn at alpha 70/255, about 27 %, with a greyed select button
            // and its collider off, so it cannot be picked.
            characterSprite.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 70f/255f);
            characterSelectButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON_GREY");
            characterSelectButtonSprite.GetComponent<BoxCollider2D>().enabled = false;
            characterUpgradeGroup.SetActive(false);

            // Characters with a gold price only offer the gold unlock; the others show the
            // achievement condition and an emerald offer.
            if (gameAndCharacterData.thisCharacterIsUnlockedByGold[IDandSpriteNumberOnSheet] == true)
            {
                characterUnlockForGoldPrice.GetComponent<TextMesh>().text = gameAndCharacterData.goldToUnlockCharacters[IDandSpriteNumberOnSheet].ToString();
                int characterPrice = gameAndCharacterData.goldToUnlockCharacters[IDandSpriteNumberOnSheet];

                // Example: price 3000 with 3500 gold on hand enables the button, while 2500 greys
                // it and disables its collider.
                if (characterPrice <= gameAndCharacterData.totalGoldInPosession)
                {
                    characterUnlockButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
                    characterUnlockButtonSprite.GetComponent<BoxCollider2D>().enabled = true;
                }
                else
                {
                    if (currentPlatformIsAndroid == true)
                    {
                        characterLockCartHolder2.SetActive(true);
                    }
                        characterUnlockButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON_GREY");
                        characterUnlockButtonSprite.GetComponent<BoxCollider2D>().enabled = false;
                }

                characterUnlockForGoldGroup.SetActive(true);
                unlockForAchievementsOrEmeraldsGroup.SetActive(false);
                characterLockText.SetActive(false);
            }
            else
            {
                // The condition text joins row 412, the required score, row 413 and the dungeon
                // level from dungeonLevelsToUnlockCharacters, ending with a full stop.
                characterLockText.GetComponent<TextMesh>().text = translationData.translationsArray[412, selectedLanguageId] + " " + gameAndCharacterData.scoreToUnlockCaracters[IDandSpriteNumberOnSheet].ToString() + " " + translationData.translationsArray[413, selectedLanguageId] + " " + gameAndCharacterData.dungeonLevelsToUnlockCharacters[IDandSpriteNumberOnSheet].ToString() + ".";

                // The emerald offer appears only on Android and once lifetime gold earned is at
                // least 10.
                if (gameAndCharacterData.totalGoldEarned >= 10 && currentPlatformIsAndroid == true)
                {
                    characterUnlockForEmeraldsGroup.SetActive(true);
                }
                else
                {

                    characterUnlockForEmeraldsGroup.SetActive(false);
                }



                int price = gameAndCharacterData.emeraldsToUnlockCharacters[IDandSpriteNumberOnSheet];
                characterUnlockForEmeraldsPriceText.GetComponent<TextMesh>().text = price.ToString();

                Bounds purchaseCurrencyValueBounds = characterUnlockForEmeraldsPriceText.GetComponent<Renderer>().bounds;

                Vector3 purchaseCurrencySpritePosition = characterEmeraldSprite.GetComponent<Transform>().position;

                // The emerald icon goes 0.11 left of the price text's left edge, so a longer price
                // pushes it further left.
                purchaseCurrencySpritePosition.x = purchaseCurrencyValueBounds.min.x - 0.11f;

                characterEmeraldSprite.GetComponent<Transform>().position = purchaseCurrencySpritePosition;


                // The balance is truncated before comparing, so with 4.9 emeralds a price of 5
                // stays greyed.
                if (price <= (long)gameAndCharacterData.data5)
                {
                    characterUnlockForEmeraldsButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
                    characterUnlockForEmeraldsButtonSprite.GetComponent<BoxCollider2D>().enabled = true;
                }
                else
                {
                    if(currentPlatformIsAndroid == true)
                    {
                        characterLockCartHolder1.SetActive(true);
                    }

                    characterUnlockForEmeraldsButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON_GREY");
                    characterUnlockForEmeraldsButtonSprite.GetComponent<BoxCollider2D>().enabled = false;
                }

                characterUnlockForGoldGroup.SetActive(false);
                unlockForAchievementsOrEmeraldsGroup.SetActive(true);
                characterLockText.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Checks the balance again, writes the price into the confirmation panel with its emerald icon
    /// 0.11 left of it, and opens the panel. The purchase itself happens in
    /// CharacterUnlockForEmeraldsWasConfirmed.
    /// </summary>
    public void CharacterUnlockForEmeraldsButtonClicked()
    {
        int characterId = characterIDShownInCharacterMenu;
        int price = gameAndCharacterData.emeraldsToUnlockCharacters[characterId];

        if (price <= gameAndCharacterData.data5)
        {
            characterPurchaseConfirmationValueText.GetComponent<TextMesh>().text = price.ToString();

            Bounds purchaseCurrencyValueBounds = characterPurchaseConfirmationValueText.GetComponent<Renderer>().bounds;

            Vector3 purchaseCurrencySpritePosition = characterPurchaseConfirmationEmerald.GetComponent<Transform>().position;

            purchaseCurrencySpritePosition.x = purchaseCurrencyValueBounds.min.x - 0.11f;

            characterPurchaseConfirmationEmerald.GetComponent<Transform>().position = purchaseCurrencySpritePosition;

            characterPurchaseConfirmationPanel.SetActive(true);
        }
        else
        {
            PrintWrapper.Print("ERROR: should not be able to press button if not enough emeralds");
        }
    }

    /// <summary>
    /// Charges the price, marks the character unlocked, re-enters the character screen to redraw
    /// it, and saves at once. The Change trigger animates the emerald counter.
    /// </summary>
    public void CharacterUnlockForEmeraldsWasConfirmed()
    {
        int characterId = characterIDShownInCharacterMenu;
        int price = gameAndCharacterData.emeraldsToUnlockCharacters[characterId];

        // Relies on the balance check in CharacterUnlockForEmeraldsButtonClicked. A result below 0
        // is raised to 0.
        gameAndCharacterData.data5 -= price;

        if (gameAndCharacterData.data5 < 0)
        {
            gameAndCharacterData.data5 = 0;
        }

        gameAndCharacterData.thisCharacterUnlocked[characterId] = true;

        // Re-entering the screen also hides the confirmation panel, since
        // TurnOffAllScenesAndPanels closes it.
        SwitchScreenToThis(characterScreen);

        emeraldText.GetComponent<Animator>().SetTrigger("Change");

        gameAndCharacterData.SaveData();

    }

    public void CharacterUnlockForEmeraldsWasCancelled()
    {
        characterPurchaseConfirmationPanel.SetActive(false);
    }

    /// <summary>
    /// Only unlocked characters get an active skins button; locked ones get a grey one with its
    /// collider off.
    /// </summary>
    void SetSkinButton()
    {
        if (gameAndCharacterData.thisCharacterUnlocked[characterIDShownInCharacterMenu] == true)
        {
            characterSkinButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
            characterSkinButtonSprite.GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            characterSkinButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON_GREY");
            characterSkinButtonSprite.GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    /// <summary>
    /// The cart icons shown next to unaffordable offers lead to the store.
    /// </summary>
    public void CharacterClickOnTheCartLogo()
    {
        SwitchScreenToThis(store2GoldAndEmeraldScreen);
    }

    /// <summary>
    /// Star captions use row 418 with the fixed thresholds 1000, 2500 and 5500. SetCharacterStars
    /// and IsThisSkinAvailable test the same limits.
    /// </summary>
    void DoEverythingRelatedToCharacterStars(int ID)
    {
        int selectedLanguageId = gameAndCharacterData.languageID;

        characterStarText1.GetComponent<TextMesh>().text = translationData.translationsArray[418, selectedLanguageId] + " > 1000";
        characterStarText2.GetComponent<TextMesh>().text = translationData.translationsArray[418, selectedLanguageId] + " > 2500";
        characterStarText3.GetComponent<TextMesh>().text = translationData.translationsArray[418, selectedLanguageId] + " > 5500";

        ShowOrHideInfoIconSprite();

        SetCharacterStars(ID);
    }

    public void CharacterCloseStarsInfoPanel()
    {
        characterStarInfoPanel.SetActive(false);
    }

    /// <summary>
    /// Opens the star info panel. starInfoWasShown is set to 1 here only when the key already
    /// exists.
    /// </summary>
    public void CharacterShowStarsInfoPanel()
    {
        if (PlayerPrefs.HasKey("starInfoWasShown"))
        {
            PlayerPrefs.SetInt("starInfoWasShown", 1);
            PlayerPrefs.Save();
        }

        PlayerPrefs.Save();

        characterStarInfoPanel.SetActive(true);
    }

    /// <summary>
    /// On the first visit the key is missing, so the info icon is shown and 0 is stored. Afterwards
    /// the icon shows while the stored value is 0 and hides once it is 1.
    /// </summary>
    void ShowOrHideInfoIconSprite()
    {
        if (PlayerPrefs.HasKey("starInfoWasShown"))
        {
            if (PlayerPrefs.GetInt("starInfoWasShown") == 0)
            {
                characterStarInfoIcon.GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                characterStarInfoIcon.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        else
        {
            characterStarInfoIcon.GetComponent<SpriteRenderer>().enabled = true;

            PlayerPrefs.SetInt("starInfoWasShown", 0);
            PlayerPrefs.Save();

        }
    }

    /// <summary>
    /// Resets all three stars to grey, then lights each threshold the high score strictly exceeds.
    /// A score of 2600 lights two stars, while exactly 2500 lights only one.
    /// </summary>
    void SetCharacterStars(int ID)
    {
        characterStar1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/STAR_GREY");
        characterStar2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/STAR_GREY");
        characterStar3.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/STAR_GREY");

        if (gameAndCharacterData.thisCharacterHighScore[ID] > 1000)
        {
            characterStar1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/STAR_WHITE");
        }
        if (gameAndCharacterData.thisCharacterHighScore[ID] > 2500)
        {
            characterStar2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/STAR_WHITE");
        }
        if (gameAndCharacterData.thisCharacterHighScore[ID] > 5500)
        {
            characterStar3.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/STAR_WHITE");
        }
    }

    void FillCharacterDescription(int ID)
    {
        int selectedLanguageId = gameAndCharacterData.languageID;

        // Displayed health is base health plus level, so base 5 at level 3 shows 8. Each upgrade
        // raises it by 1.
        int cardsHealthValue = gameAndCharacterData.characterREALBaseHealth[ID] + gameAndCharacterData.characterLevels[ID];
        characterDescriptionHealthText.GetComponent<TextMesh>().text = cardsHealthValue.ToString();

        // Descriptions sit at rows 430 + ID.
        characterDescriptionText.GetComponent<TextMesh>().text = translationData.translationsArray[430 + ID, selectedLanguageId];
    }

    /// <summary>
    /// Shows the upgrade price and button while the character is below maxLevelOfCharacter. At the
    /// maximum the button group is replaced by the max-level text.
    /// </summary>
    void CharacterRedrawUpgradeGroup()
    {
        characterUpgradeCart.SetActive(false);

        int characterID = characterIDShownInCharacterMenu;
        if (gameAndCharacterData.characterLevels[characterID] < gameAndCharacterData.maxLevelOfCharacter[characterID])// this means character is not at max level
        {
            characterMaxLevelText.SetActive(false);
            characterUpgradeButtonGroup.SetActive(true);

            int currentLevelOfThisCharacter = gameAndCharacterData.characterLevels[characterID];
            // The price is indexed by the current level, so a level-2 character pays entry 2 to
            // reach level 3.
            int priceToUpgradeThisCharacterToTheNextLevel = gameAndCharacterData.pricesToUpgradeCharacter[currentLevelOfThisCharacter];

            characterDescriptionUpgradeCostText.GetComponent<TextMesh>().text = priceToUpgradeThisCharacterToTheNextLevel.ToString();

            if (priceToUpgradeThisCharacterToTheNextLevel <= gameAndCharacterData.totalGoldInPosession)
            {
                characterUpgradeCart.SetActive(false);
                characterDescriptionUpgradeButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
                characterDescriptionUpgradeButtonSprite.GetComponent<BoxCollider2D>().enabled = true;
            }
            else
            {
                if (currentPlatformIsAndroid == true)
                {
                    characterUpgradeCart.SetActive(true);
                }
                characterDescriptionUpgradeButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON_GREY");
                characterDescriptionUpgradeButtonSprite.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        else
        {
            characterUpgradeCart.SetActive(false);
            characterUpgradeButtonGroup.SetActive(false);
            characterMaxLevelText.SetActive(true);
        }
    }

    /// <summary>
    /// With N characters, moving right from N − 1 wraps to 0. Each move re-enters the screen so it
    /// redraws through the transition.
    /// </summary>
    public void CharacterMenuRightButtonClick()
    {
        characterIDShownInCharacterMenu++;

        if (characterIDShownInCharacterMenu >= GameAndCharacterData.numberOfCharacters)
        {
            characterIDShownInCharacterMenu = 0;
        }

         SwitchScreenToThis(characterScreen);
        
    }

    /// <summary>
    /// Moving left from 0 wraps to N − 1.
    /// </summary>
    public void CharacterMenuLeftButtonClick()
    {
        characterIDShownInCharacterMenu--;

        if (characterIDShownInCharacterMenu < 0)
        {
            characterIDShownInCharacterMenu = GameAndCharacterData.numberOfCharacters - 1;
        }

         SwitchScreenToThis(characterScreen);
        
    }

    /// <summary>
    /// Selecting returns to the main menu, which saves progress and shows the new character with
    /// its skin.
    /// </summary>
    public void CharacterScreenSelectButtonClicked()
    {
        gameAndCharacterData.characterSelected = characterIDShownInCharacterMenu;
        SwitchScreenToThis(mainMenuScreen);
    }

    /// <summary>
    /// Charges gold and raises the level, rejecting the tap if gold falls short. Example: 500 gold
    /// and a price of 300 leave 200 gold.
    /// </summary>
    public void CharacterUpgradeButtonClicked()
    {
        int characterID = characterIDShownInCharacterMenu;
        int currentLevelOfThisCharacter = gameAndCharacterData.characterLevels[characterID];
        int priceToUpgradeThisCharacterToTheNextLevel = gameAndCharacterData.pricesToUpgradeCharacter[currentLevelOfThisCharacter];

        if (priceToUpgradeThisCharacterToTheNextLevel <= gameAndCharacterData.totalGoldInPosession)
        {
            gameAndCharacterData.totalGoldInPosession -= priceToUpgradeThisCharacterToTheNextLevel;
            gameAndCharacterData.characterLevels[characterID]++;
            // Calls SceneTransitionFinished directly to redraw without the black transition and
            // without touching previousScreen. The Change triggers fire after the redraw, so they
            // animate the new gold, health and price.
            SceneTransitionFinished();

            goldText.GetComponent<Animator>().SetTrigger("Change");
            characterDescriptionHealthText.GetComponent<Animator>().SetTrigger("Change");
            characterDescriptionUpgradeCostText.GetComponent<Animator>().SetTrigger("Change");
        }
        else
        {
            PrintWrapper.Print("ERROR: should not be able to press button if not enough gold");
        }
    }

    /// <summary>
    /// Charges the gold price and unlocks the shown character, then redraws directly through
    /// SceneTransitionFinished.
    /// </summary>
    public void CharacterUnlockButtonClicked()
    {
        int characterId = characterIDShownInCharacterMenu;
        int price = gameAndCharacterData.goldToUnlockCharacters[characterId];

        if (price <= gameAndCharacterData.totalGoldInPosession)
        {
            gameAndCharacterData.totalGoldInPosession -= price;
            gameAndCharacterData.thisCharacterUnlocked[characterId] = true;

            SceneTransitionFinished();

            goldText.GetComponent<Animator>().SetTrigger("Change");
        }
        else
        {
            PrintWrapper.Print("ERROR: should not be able to press button if not enough gold");
        }
    }

    /// <summary>
    /// The skins screen uses characterIDShownInCharacterMenu, the character being browsed.
    /// </summary>
    public void CharacterScreenSkinButtonClicked()
    {
        SwitchScreenToThis(skinsScreen);
    }
#endregion

    #region powers


    /// <summary>
    /// Redraws every power slot: locked powers keep their sprite with a lock on top, and selected
    /// ones get a frame.
    /// </summary>
    void ShowSelectedPowersOnPowerScreen()
    {
        int selectedLanguageId = gameAndCharacterData.languageID;

        for (int i = 0; i < GameAndCharacterData.numberOfPowers; i++)
        {
            powersSpriteArray[i].GetComponent<SpriteRenderer>().sprite = powers.GetSpriteById(i);
            powersBackgroundArray[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/POWER_BACKGROUND_1");

            powersBackgroundArray[i].SetActive(true);
            powersFrameArray[i].SetActive(false);

            // A locked power's sprite stays visible under its lock icon.
            if(gameAndCharacterData.thisPowerUnlocked[i] == false)
            {
                powersSpriteArray[i].SetActive(true);
                powersLockArray[i].SetActive(true);
            }
            else
            {
                powersSpriteArray[i].SetActive(true);
                powersLockArray[i].SetActive(false);
            }

            if(gameAndCharacterData.thisPowerSelected[i] == true)
            {
                powersBackgroundArray[i].SetActive(true);
                powersFrameArray[i].SetActive(true);
            }

            
        }

        // The header reads "[n / 3 " followed by row 511 and a bracket, for example "[2 / 3 …]".
        int howManyPowersSelected = GetNumberOfSelectedPowers();

        howManyPowersSelectedText.GetComponent<TextMesh>().text = "[" + howManyPowersSelected.ToString() + " / 3 " + translationData.translationsArray[511, selectedLanguageId] + "]";
    }

    /// <summary>
    /// Fills the details panel for activePowerID: description row 514 + ID, name row 502 + ID, and
    /// the level with row 415. Power 3 reads rows 517 and 505.
    /// </summary>
    void ShowActivePowerAndItsInfo()
    {
        int activePowerDescriptionId = 514 + activePowerID;
        int selectedLanguageId = gameAndCharacterData.languageID;
        activePowerDescriptionText.SetActive(false);
        activePowerDescriptionText.GetComponent<TextMesh>().text = translationData.translationsArray[activePowerDescriptionId, selectedLanguageId];
        activePowerDescriptionText.SetActive(true);

        activePowerGroup.SetActive(true);
        foreach(GameObject powerBackground in powersBackgroundArray)
        {
            powerBackground.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/POWER_BACKGROUND_1");
        }
        // All slot backgrounds are reset, and the selection animation moves to the active slot,
        // shifted 0.31 down and 0.3 along −z.
        powerSelectionAnimation.GetComponent<Transform>().position = powersBackgroundArray[activePowerID].GetComponent<Transform>().position - new Vector3(0.0f, 0.31f, 0.3f); 

        activePowerSprite.GetComponent<SpriteRenderer>().sprite = powers.GetSpriteById(activePowerID);
        int powerNameId = 502 + activePowerID;
        activePowerNameText.GetComponent<TextMesh>().text = translationData.translationsArray[powerNameId, selectedLanguageId];
        activePowerLevelText.GetComponent<TextMesh>().text = translationData.translationsArray[415, selectedLanguageId] + " " + gameAndCharacterData.powersLevels[activePowerID];

        // Unlocked powers show select and upgrade controls. Locked ones hide the big sprite and
        // show the unlock condition and emerald offer.
        if (gameAndCharacterData.thisPowerUnlocked[activePowerID] == true)
        {
            ShowUnlockedPowerElements();
            unlockedPowerGroup.SetActive(true);
            activePowerSprite.SetActive(true);
            lockedPowerGroup.SetActive(false);
        }
        else
        {
            ShowActivePowerLockGroup();
            unlockedPowerGroup.SetActive(false);
            activePowerSprite.SetActive(false);
            lockedPowerGroup.SetActive(true);
        }
    }

    /// <summary>
    /// Counts true entries among the first 20 of thisPowerSelected. The powers screen uses this
    /// count for the limit of 3.
    /// </summary>
    int GetNumberOfSelectedPowers()
    {
        int nubmerOfSelectedPowers = 0;

        for (int i = 0; i < 20; i++)
        {
            if (gameAndCharacterData.thisPowerSelected[i] == true)
            {
                nubmerOfSelectedPowers++;
            }
        }

        return nubmerOfSelectedPowers;
    }

    /// <summary>
    /// Sets the select button to one of three states and fills in the effect, reload and price
    /// texts for the power's current level.
    /// </summary>
    void ShowUnlockedPowerElements()
    {
        int selectedLanguageId = gameAndCharacterData.languageID;

        // With 3 powers selected, an unselected power gets a grey, disabled button, while a
        // selected power can always be deselected.
        if (gameAndCharacterData.thisPowerSelected[activePowerID] == false && GetNumberOfSelectedPowers() < 3)
        {
            powerSelectButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
            powerSelectButtonSprite.GetComponent<Collider2D>().enabled = true;
            powerSelectButtonText.GetComponent<TextMesh>().text = translationData.translationsArray[414, selectedLanguageId];
        }
        else if (gameAndCharacterData.thisPowerSelected[activePowerID] == false && GetNumberOfSelectedPowers() >= 3)
        {
            powerSelectButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON_GREY");
            powerSelectButtonSprite.GetComponent<Collider2D>().enabled = false;
            powerSelectButtonText.GetComponent<TextMesh>().text = translationData.translationsArray[414, selectedLanguageId];
        }
        else if (gameAndCharacterData.thisPowerSelected[activePowerID] == true)
        {
            powerSelectButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
            powerSelectButtonSprite.GetComponent<Collider2D>().enabled = true;
            powerSelectButtonText.GetComponent<TextMesh>().text = translationData.translationsArray[416, selectedLanguageId];
        }

        int activePowerLevel = gameAndCharacterData.powersLevels[activePowerID];
        activePowerEffectText.GetComponent<TextMesh>().text = translationData.translationsArray[512, selectedLanguageId] + ": " + powers.GetPowerStrengthByIDAndLevel(activePowerID, activePowerLevel).ToString();

        // Reload time appears only for powers IsPowerActive reports as active. The explanation
        // switches between rows 540 and 541 accordingly.
        if(powers.IsPowerActive(activePowerID) == true)
        {
            activePowerReloadText.GetComponent<TextMesh>().text = translationData.translationsArray[513, selectedLanguageId] + ": " + powers.GetRechargeTimeByIDAndLevel(activePowerID, activePowerLevel).ToString();
            activePowerReloadText.SetActive(true);
            textExplainingReload.GetComponent<TextMesh>().text = translationData.translationsArray[540, selectedLanguageId];
        }
        else
        {
            activePowerReloadText.SetActive(false);
            textExplainingReload.GetComponent<TextMesh>().text = translationData.translationsArray[541, selectedLanguageId];
        }
        activePowerPriceText.GetComponent<TextMesh>().text = powers.GetPriceToUpgradePowerFromThisLevel(activePowerID, activePowerLevel).ToString();

        ShowPowerUpgradeCost();
    }

    void ShowPowerUpgradeCost() // mostly for cart element
    {
        powerUpgradeCart.SetActive(false); // this is the default state
        // At or above the power's max level, the upgrade group is swapped for the max-level text.
        if (gameAndCharacterData.powersLevels[activePowerID] >= powers.GetMaxLevelByPowerID(activePowerID))
        {
            powerUpgradeCart.SetActive(false);
            powerUpgradeGroup.SetActive(false);
            powerIsMaxLevelText.SetActive(true);
        }
        else
        {
            powerUpgradeGroup.SetActive(true);
            powerIsMaxLevelText.SetActive(false);

            int level = gameAndCharacterData.powersLevels[activePowerID];
            int upgradeCost = powers.GetPriceToUpgradePowerFromThisLevel(activePowerID, level);

            // Below the max level, the button is greyed and disabled when the price exceeds gold
            // on hand, with the cart icon added on Android.
            if (upgradeCost > gameAndCharacterData.totalGoldInPosession)
            {
                if (currentPlatformIsAndroid == true)
                {
                    powerUpgradeCart.SetActive(true);
                }
                activePowerUpgradeButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON_GREY");
                activePowerUpgradeButton.GetComponent<Collider2D>().enabled = false;
            }
            else
            {
                powerUpgradeCart.SetActive(false);
                activePowerUpgradeButton.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
                activePowerUpgradeButton.GetComponent<Collider2D>().enabled = true;
            }
        }
    }

    /// <summary>
    /// The lock text follows the same pattern as locked characters: row 412, the score, row 413,
    /// the dungeon number and a full stop.
    /// </summary>
    void ShowActivePowerLockGroup()
    {
        int selectedLanguageId = gameAndCharacterData.languageID;
        activePowerLockText.SetActive(false);
        activePowerLockText.GetComponent<TextMesh>().text = translationData.translationsArray[412, selectedLanguageId] + " " + powers.GetScoreToUnlockThisPower(activePowerID).ToString() + " " + translationData.translationsArray[413, selectedLanguageId] + " " + powers.GetDungeonNumberToUnlockThisPower(activePowerID).ToString() + ".";
        activePowerLockText.SetActive(true);

        ShowUnlockForEmeraldsGroup();
    }

    void ShowUnlockForEmeraldsGroup()
    {
        cardHolderInPowerMenu.SetActive(false);
        // The same rules as for characters apply: the emerald offer shows only on Android with at
        // least 10 lifetime gold, and the button greys when the truncated balance is below the
        // price.
        if (gameAndCharacterData.totalGoldEarned >= 10 && currentPlatformIsAndroid == true)
        {
            unlockPowerForEmeraldsGroup.SetActive(true);
        }
        else
        {
            
            unlockPowerForEmeraldsGroup.SetActive(false);
        }

        int unlockPowerCostInEmeralds = gameAndCharacterData.emeraldsToUnlockPowers[activePowerID];
        emeraldPriceText.GetComponent<TextMesh>().text = unlockPowerCostInEmeralds.ToString();

        Bounds purchaseCurrencyValueBounds = emeraldPriceText.GetComponent<Renderer>().bounds;

        Vector3 purchaseCurrencySpritePosition = emeraldsSprite.GetComponent<Transform>().position;

        purchaseCurrencySpritePosition.x = purchaseCurrencyValueBounds.min.x - 0.11f;

        emeraldsSprite.GetComponent<Transform>().position = purchaseCurrencySpritePosition;

        if (unlockPowerCostInEmeralds <= (long)gameAndCharacterData.data5)
        {
            unlockButtonEmeraldSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
            unlockButtonEmeraldSprite.GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            if (currentPlatformIsAndroid == true)
            {
                cardHolderInPowerMenu.SetActive(true);
            }
            unlockButtonEmeraldSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON_GREY");
            unlockButtonEmeraldSprite.GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    /// <summary>
    /// Checks the balance again, fills the confirmation panel with the price and its icon 0.11 to
    /// the left, and opens it. The unlock itself happens in PowerUnlockForEmeraldsWasConfirmed.
    /// </summary>
    public void PowerUnlockForEmeraldsButtonClicked()
    {
        int unlockPowerCostInEmeralds = gameAndCharacterData.emeraldsToUnlockPowers[activePowerID];

        print("unlockPowerCostInEmeralds = " + unlockPowerCostInEmeralds);
        print("gameAndCharacterData.data5 = " + gameAndCharacterData.data5);

        if (unlockPowerCostInEmeralds <= gameAndCharacterData.data5)
        {
            purchaseValueText3.GetComponent<TextMesh>().text = unlockPowerCostInEmeralds.ToString();

            Bounds purchaseCurrencyValueBounds = purchaseValueText3.GetComponent<Renderer>().bounds;

            Vector3 purchaseCurrencySpritePosition = purchasePowerConfirmationEmerald.GetComponent<Transform>().position;

            purchaseCurrencySpritePosition.x = purchaseCurrencyValueBounds.min.x - 0.11f;

            purchasePowerConfirmationEmerald.GetComponent<Transform>().position = purchaseCurrencySpritePosition;

            powerPurchaseConfirmationPanel.SetActive(true);

        }
        else
        {
            print("ERROR: should not be able to press button if not enough emeralds");
        }
    }

    /// <summary>
    /// Charges the price, raising a negative result back to 0, and unlocks the power. It then
    /// re-enters the powers screen, which also closes the panel, and saves.
    /// </summary>
    public void PowerUnlockForEmeraldsWasConfirmed()
    {
        int unlockPowerCostInEmeralds = gameAndCharacterData.emeraldsToUnlockPowers[activePowerID];

        gameAndCharacterData.data5 -= unlockPowerCostInEmeralds;

        if (gameAndCharacterData.data5 < 0)
        {
            gameAndCharacterData.data5 = 0;
        }

        gameAndCharacterData.thisPowerUnlocked[activePowerID] = true;

        SwitchScreenToThis(powersScreen);

        emeraldText.GetComponent<Animator>().SetTrigger("Change");

        gameAndCharacterData.SaveData();

    }

    public void PowerUnlockForEmeraldsWasCancelled()
    {
        powerPurchaseConfirmationPanel.SetActive(false);
    }

    /// <summary>
    /// Toggles selection without checking the limit or the unlock state. It relies on
    /// ShowUnlockedPowerElements disabling the button's collider when 3 powers are already chosen.
    /// </summary>
    public void PowersSelectButtonPressed()
    {
        if (gameAndCharacterData.thisPowerSelected[activePowerID] == true)
        {
            gameAndCharacterData.thisPowerSelected[activePowerID] = false;
        }
        else
        {
            gameAndCharacterData.thisPowerSelected[activePowerID] = true;
        }

        ShowSelectedPowersOnPowerScreen();
        ShowActivePowerAndItsInfo();
    }

    /// <summary>
    /// Charges the price for the current level and raises the level, then redraws both parts of the
    /// powers screen in place without a transition.
    /// </summary>
    public void PowersUpgradeButtonPressed()
    {
        int activePowerLevel = gameAndCharacterData.powersLevels[activePowerID];
        int priceToUpgradeThisPowerToTheNextLevel = powers.GetPriceToUpgradePowerFromThisLevel(activePowerID, activePowerLevel);

        if (priceToUpgradeThisPowerToTheNextLevel <= gameAndCharacterData.totalGoldInPosession)
        {
            gameAndCharacterData.totalGoldInPosession -= priceToUpgradeThisPowerToTheNextLevel;
            gameAndCharacterData.powersLevels[activePowerID]++;

            ShowSelectedPowersOnPowerScreen();
            ShowActivePowerAndItsInfo();

            // Gold is written directly here rather than through UpdateAndEnableGoldText. The
            // Change triggers then animate the new values.
            goldText.GetComponent<TextMesh>().text = gameAndCharacterData.totalGoldInPosession.ToString();

            goldText.GetComponent<Animator>().SetTrigger("Change");
            activePowerEffectText.GetComponent<Animator>().SetTrigger("Change");
            activePowerReloadText.GetComponent<Animator>().SetTrigger("Change");
            activePowerPriceText.GetComponent<Animator>().SetTrigger("Change");
        }
        else
        {
            print("ERROR: should not be able to press button if not enough gold");
        }
    }

    /// <summary>
    /// Only redraws the details panel; the slot grid keeps its current state.
    /// </summary>
    public void MakeThisPowerActive(int powerID)
    {
        activePowerID = powerID;
        ShowActivePowerAndItsInfo();
    }

    /// <summary>
    /// Checks its own conditions, unlike PowersSelectButtonPressed: selecting needs fewer than 3
    /// selected and an unlocked power, and deselecting needs neither. Only the slot grid is
    /// redrawn.
    /// </summary>
    public void PowersSelectThisPower()
    {
        if (gameAndCharacterData.thisPowerSelected[activePowerID] == false)
        {
            if (GetNumberOfSelectedPowers() < 3)
            {
                if (gameAndCharacterData.thisPowerUnlocked[activePowerID] == true)
                {
                    gameAndCharacterData.thisPowerSelected[activePowerID] = true;
                }
            }
        }
        else
        {
            gameAndCharacterData.thisPowerSelected[activePowerID] = false;
        }

        ShowSelectedPowersOnPowerScreen();
    }


    /// <summary>
    /// Each slot handler passes its fixed ID, from 0 to 8.
    /// </summary>
    public void ClickOnPower0InMenu()
    {
        MakeThisPowerActive(0);
    }

    public void ClickOnPower1InMenu()
    {
        MakeThisPowerActive(1);
    }

    public void ClickOnPower2InMenu()
    {
        MakeThisPowerActive(2);
    }

    public void ClickOnPower3InMenu()
    {
        MakeThisPowerActive(3);
    }

    public void ClickOnPower4InMenu()
    {
        MakeThisPowerActive(4);
    }

    public void ClickOnPower5InMenu()
    {
        MakeThisPowerActive(5);
    }

    public void ClickOnPower6InMenu()
    {
        MakeThisPowerActive(6);
    }

    public void ClickOnPower7InMenu()
    {
        MakeThisPowerActive(7);
    }

    public void ClickOnPower8InMenu()
    {
        MakeThisPowerActive(8);
    }
    #endregion

    #region dungeons
    /// <summary>
    /// For dungeons 0 to 4, an unlocked entry gets its tap collider, a light name colour and the
    /// stored high score. A locked entry gets the lock, grey text, no collider and its unlock
    /// condition.
    /// </summary>
    void UpdateSelectDungeonScreen()
    {
        ShowOrHideLeaderboardIconsDependingOnThePlatform();

        int selectedLanguageId = gameAndCharacterData.languageID;

        for (int i = 0; i < 5; i++)
        {
            if (gameAndCharacterData.thisDungeonUnlocked[i] == true)
            {
                dungeonLockObjects[i].SetActive(false);
                dungeonNameTexts[i].GetComponent<Collider2D>().enabled = true;
                // Colour channels are written as value/255 because Unity's Color takes 0–1 floats.
                dungeonNameTexts[i].GetComponent<TextMesh>().color = new Color(255f / 255f, 233f / 255f, 176f / 255f);
                dungeonDescriptionTexts[i].GetComponent<TextMesh>().text = translationData.translationsArray[418, selectedLanguageId] + " " + gameAndCharacterData.thisDungeonHighScore[i].ToString();
            }
            else
            {
                dungeonLockObjects[i].SetActive(true);
                dungeonNameTexts[i].GetComponent<Collider2D>().enabled = false;
                dungeonNameTexts[i].GetComponent<TextMesh>().color = new Color(125f/255f, 125f / 255f, 125f / 255f);
                dungeonDescriptionTexts[i].GetComponent<TextMesh>().text = GetUnlockTextForThisDungeon(i);
            }
        }
    }

    /// <summary>
    /// On Android a locked dungeon shows a shop sign, and dungeons 3 to 5 show a leaderboard sign
    /// once unlocked. Dungeon 1 gets neither sign, and other platforms show none.
    /// </summary>
    void ShowOrHideLeaderboardIconsDependingOnThePlatform()
    {
        print("show leaderboards signs method");
        if(currentPlatformIsAndroid == true)
        {
            if(gameAndCharacterData.thisDungeonUnlocked[1] == false)
            {
                dungeonShop2Sign.SetActive(true);
            }
            else
            {
                dungeonShop2Sign.SetActive(false);
            }

            if (gameAndCharacterData.thisDungeonUnlocked[2] == false)
            {
                dungeonShop3Sign.SetActive(true);
                leaderboardForDungeon3Sign.SetActive(false);
            }
            else
            {
                dungeonShop3Sign.SetActive(false);
                leaderboardForDungeon3Sign.SetActive(true);
            }

            if (gameAndCharacterData.thisDungeonUnlocked[3] == false)
            {
                dungeonShop4Sign.SetActive(true);
                leaderboardForDungeon4Sign.SetActive(false);
            }
            else
            {
                dungeonShop4Sign.SetActive(false);
                leaderboardForDungeon4Sign.SetActive(true);
            }

            if (gameAndCharacterData.thisDungeonUnlocked[4] == false)
            {
                dungeonShop5Sign.SetActive(true);
                leaderboardForDungeon5Sign.SetActive(false);
            }
            else
            {
                dungeonShop5Sign.SetActive(false);
                leaderboardForDungeon5Sign.SetActive(true);
            }
        }
        else
        {
            leaderboardForDungeon3Sign.SetActive(false);
            leaderboardForDungeon4Sign.SetActive(false);
            leaderboardForDungeon5Sign.SetActive(false);

            dungeonShop2Sign.SetActive(false);
            dungeonShop3Sign.SetActive(false);
            dungeonShop4Sign.SetActive(false);
            dungeonShop5Sign.SetActive(false);
        }
    }

    public void DungeonClickOnBackButton()
    {
        SwitchScreenToThis(mainMenuScreen);
    }

    /// <summary>
    /// Each dungeon button stores its 1-based level and opens the battle screen, where
    /// SceneTransitionFinished builds the level.
    /// </summary>
    public void DungeonClickOnDungeon1()
    {
        currentGameLevel = 1;
        SwitchScreenToThis(battleScreen);
    }

    public void DungeonClickOnDungeon2()
    {
        currentGameLevel = 2;
        SwitchScreenToThis(battleScreen);
    }

    public void DungeonClickOnDungeon3()
    {
        currentGameLevel = 3;
        SwitchScreenToThis(battleScreen);
    }

    /// <summary>
    /// Leaderboard buttons store the level too, so the leaderboard screen loads the matching board.
    /// </summary>
    public void Dungeon3LeaderboardButton()
    {
        currentGameLevel = 3;
        SwitchScreenToThis(leaderboardScreen);
    }

    public void DungeonClickOnDungeon4()
    {
        currentGameLevel = 4;
        SwitchScreenToThis(battleScreen);
    }

    public void Dungeon4LeaderboardButton()
    {
        currentGameLevel = 4;
        SwitchScreenToThis(leaderboardScreen);
    }

    public void DungeonClickOnDungeon5()
    {
        currentGameLevel = 5;
        SwitchScreenToThis(battleScreen);
    }

    public void Dungeon5LeaderboardButton()
    {
        currentGameLevel = 5;
        SwitchScreenToThis(leaderboardScreen);
    }

    /// <summary>
    /// Reaching the second screen stores 1 in lastDungeonScreen when it opens.
    /// </summary>
    public void DungeonScreenNextScreenPressed()
    {
        SwitchScreenToThis(selectDungeonScreen2);
    }

    /// <summary>
    /// Works like the first screen for dungeon indices 5 to 8. Slot i reads entry i + 5, so slot 0
    /// is level 6.
    /// </summary>
    void UpdateSelectDungeonScreen2()
    {
        

        ShowOrHideLeaderboardIconsDependingOnThePlatform2();

        int selectedLanguageId = gameAndCharacterData.languageID;

        for (int i = 0; i < 4; i++)
        {
            if (gameAndCharacterData.thisDungeonUnlocked[i + 5] == true)
            {
                dungeonLockObjects2[i].SetActive(false);
                dungeonNameTexts2[i].GetComponent<Collider2D>().enabled = true;
                dungeonNameTexts2[i].GetComponent<TextMesh>().color = new Color(255f / 255f, 233f / 255f, 176f / 255f);
                dungeonDescriptionTexts2[i].GetComponent<TextMesh>().text = translationData.translationsArray[418, selectedLanguageId] + " " + gameAndCharacterData.thisDungeonHighScore[i + 5].ToString();
            }
            else
            {
                dungeonLockObjects2[i].SetActive(true);
                dungeonLockObjects2[i].SetActive(true);
                dungeonNameTexts2[i].GetComponent<Collider2D>().enabled = false;
                dungeonNameTexts2[i].GetComponent<TextMesh>().color = new Color(125f / 255f, 125f / 255f, 125f / 255f);
                dungeonDescriptionTexts2[i].GetComponent<TextMesh>().text = GetUnlockTextForThisDungeon(i + 5);
            }
        }
    }

    /// <summary>
    /// On Android, slots 0, 2 and 3 follow the first screen's rule: a shop sign while locked and a
    /// leaderboard sign once unlocked.
    /// </summary>
    void ShowOrHideLeaderboardIconsDependingOnThePlatform2()
    {

        if (currentPlatformIsAndroid == true)
        {
            if (gameAndCharacterData.thisDungeonUnlocked[5] == false)
            {
                dungeonShopSigns2[0].SetActive(true);
                dungeonLeaderboardSigns2[0].SetActive(false);
            }
            else
            {
                dungeonShopSigns2[0].SetActive(false);
                dungeonLeaderboardSigns2[0].SetActive(true);
            }

            if (gameAndCharacterData.thisDungeonUnlocked[7] == false)
            {
                dungeonShopSigns2[2].SetActive(true);
                dungeonLeaderboardSigns2[2].SetActive(false);
            }
            else
            {
                dungeonShopSigns2[2].SetActive(false);
                dungeonLeaderboardSigns2[2].SetActive(true);
            }

            if (gameAndCharacterData.thisDungeonUnlocked[8] == false)
            {
                dungeonShopSigns2[3].SetActive(true);
                dungeonLeaderboardSigns2[3].SetActive(false);
            }
            else
            {
                dungeonShopSigns2[3].SetActive(false);
                dungeonLeaderboardSigns2[3].SetActive(true);
            }

            // Slot 1, dungeon index 6, shows its leaderboard sign and no shop sign regardless of
            // its unlock state.
            dungeonLeaderboardSigns2[1].SetActive(true);
            dungeonShopSigns2[1].SetActive(false);
        }
        else
        {
            dungeonLeaderboardSigns2[0].SetActive(false);
            dungeonLeaderboardSigns2[1].SetActive(false);
            dungeonLeaderboardSigns2[2].SetActive(false);
            dungeonLeaderboardSigns2[3].SetActive(false);

            dungeonShopSigns2[0].SetActive(false);
            dungeonShopSigns2[1].SetActive(false);
            dungeonShopSigns2[2].SetActive(false);
            dungeonShopSigns2[3].SetActive(false);

        }
    }

    /// <summary>
    /// This button stands for level 6, dungeon index 5.
    /// </summary>
    public void DungeonClickOnDungeon44()
    {
        currentGameLevel = 6;
        SwitchScreenToThis(battleScreen);
    }

    public void DungeonClickOnDungeon7()
    {
        currentGameLevel = 7;
        SwitchScreenToThis(battleScreen);
    }

    public void DungeonClickOnDungeon8()
    {
        currentGameLevel = 8;
        SwitchScreenToThis(battleScreen);
    }

    public void DungeonClickOnDungeon9()
    {
        currentGameLevel = 9;
        SwitchScreenToThis(battleScreen);
    }

    /// <summary>
    /// Opens the level-6 leaderboard, matching DungeonClickOnDungeon44.
    /// </summary>
    public void Dungeon44LeaderboardButton()
    {
        currentGameLevel = 6;
        SwitchScreenToThis(leaderboardScreen);
    }

    public void Dungeon7LeaderboardButton()
    {
        currentGameLevel = 7;
        SwitchScreenToThis(leaderboardScreen);
    }

    public void Dungeon8LeaderboardButton()
    {
        currentGameLevel = 8;
        SwitchScreenToThis(leaderboardScreen);
    }

    public void Dungeon9LeaderboardButton()
    {
        currentGameLevel = 9;
        SwitchScreenToThis(leaderboardScreen);
    }

    /// <summary>
    /// Goes back to the first dungeon screen, which then stores 0 in lastDungeonScreen.
    /// </summary>
    public void DungeonScreen2PreviousScreenPressed()
    {
        SwitchScreenToThis(selectDungeonScreen);
    }

    /// <summary>
    /// Builds the unlock screen for a 0-based dungeon index: the name, the achievement condition,
    /// and the emerald price with its icon 0.11 to the left. The buy button is greyed, with a cart
    /// sign, when data5 is below the price.
    /// </summary>
    void SetUpUnlockDungeonForThisDungeon(int dungeon)
    {
        dungeonSelectedToUnlock = dungeon;

        if (gameAndCharacterData.thisDungeonUnlocked[dungeon] == true)
        {
            PrintWrapper.Print("ERROR: trying to buy dungeon that was allready unlocked");
            // A dungeon that is already unlocked sends the player back to previousScreen, starting
            // another transition.
            SwitchScreenToThis(previousScreen);
        }
        else
        {
            unlockDungeonNameText.GetComponent<TextMesh>().text = GetDungeonName(dungeon);
            unlockDungeonForAchievementsText.GetComponent<TextMesh>().text = GetUnlockTextForThisDungeon(dungeon);
            unlockDungeonForEmeraldsPrice.GetComponent<TextMesh>().text = gameAndCharacterData.emeraldsToUnlockDungeons[dungeon].ToString();

            Bounds purchaseCurrencyValueBounds = unlockDungeonForEmeraldsPrice.GetComponent<Renderer>().bounds;

            Vector3 purchaseCurrencySpritePosition = unlockDungeonEmeraldSprite.GetComponent<Transform>().position;

            purchaseCurrencySpritePosition.x = purchaseCurrencyValueBounds.min.x - 0.11f;

            unlockDungeonEmeraldSprite.GetComponent<Transform>().position = purchaseCurrencySpritePosition;

            // Unlike the character and power offers, this compares the untruncated balance, so 4.9
            // emeralds against a price of 5 also greys the button.
            if (gameAndCharacterData.data5 < gameAndCharacterData.emeraldsToUnlockDungeons[dungeon])
            {
                unlockDungeonButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON_GREY");
                unlockDungeonButtonSprite.GetComponent<BoxCollider2D>().enabled = false;
                unlockDungeonCartSign.SetActive(true);
            }
            else
            {
                unlockDungeonButtonSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
                unlockDungeonButtonSprite.GetComponent<BoxCollider2D>().enabled = true;
                unlockDungeonCartSign.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Writes the price and routes the confirmation panel through SwitchScreenToThis, so it becomes
    /// activeScreen and appears alone after the transition. Its emerald icon is placed 0.17 left of
    /// the price text.
    /// </summary>
    public void ShowUnlockDungeonConfirmationWindow()
    {
        dungeonPurchaseConfirmationValueText.GetComponent<TextMesh>().text = gameAndCharacterData.emeraldsToUnlockDungeons[dungeonSelectedToUnlock].ToString();

        SwitchScreenToThis(dungeonPurchaseConfirmationPanel);

        Bounds purchaseCurrencyValueBounds = dungeonPurchaseConfirmationValueText.GetComponent<Renderer>().bounds;

        Vector3 purchaseCurrencySpritePosition = dungeonPurchaseConfirmationEmerald.GetComponent<Transform>().position;

        purchaseCurrencySpritePosition.x = purchaseCurrencyValueBounds.min.x - 0.17f;

        dungeonPurchaseConfirmationEmerald.GetComponent<Transform>().position = purchaseCurrencySpritePosition;

    }

    /// <summary>
    /// Indices above 4, meaning levels 6 to 9, return to the second dungeon screen and the rest to
    /// the first. Index 7 opens selectDungeonScreen2.
    /// </summary>
    public void DungeonUnlockCancelled()
    {
        if(dungeonSelectedToUnlock > 4)
        {
            SwitchScreenToThis(selectDungeonScreen2);
        }
        else
        {
            SwitchScreenToThis(selectDungeonScreen);
        }
        
    }

    /// <summary>
    /// Marks the dungeon unlocked, subtracts its emerald price and saves, refreshes the counters,
    /// and raises a negative balance to 0. It then returns to the matching dungeon list as a cancel
    /// would.
    /// </summary>
    public void DungeonUnlockApproved()
    {
        gameAndCharacterData.thisDungeonUnlocked[dungeonSelectedToUnlock] = true;
        gameAndCharacterData.data5 -= gameAndCharacterData.emeraldsToUnlockDungeons[dungeonSelectedToUnlock];
        gameAndCharacterData.SaveData();
        UpdateAndEnableGoldText();
        if (gameAndCharacterData.data5 < 0f)
        {
            gameAndCharacterData.data5 = 0f;
        }
        DungeonUnlockCancelled();
    }

    /// <summary>
    /// The 0-based index plus 901 gives the same row ShowDungeonLevelText uses for the 1-based
    /// level, so index 2 and level 3 both read row 903.
    /// </summary>
    string GetDungeonName(int dungeon)
    {
        int selectedLanguageId = gameAndCharacterData.languageID;
        return translationData.translationsArray[901 + dungeon, selectedLanguageId];
    }

    /// <summary>
    /// Index 0 needs no text. Indices 1 to 4 show the score from scoreToUnlockDungeons followed by
    /// the index itself, so index 2 prints 2. Indices 5 and 6 use rows 913 and 914, 7 prints the
    /// index minus one, 8 quotes the name in row 908, and any other value returns empty.
    /// </summary>
    string GetUnlockTextForThisDungeon(int dungeon)
    {
        int selectedLanguageId = gameAndCharacterData.languageID;

        switch (dungeon)
        {
            case 0:
                return string.Empty;
            case 1:
                return translationData.translationsArray[412, selectedLanguageId] + " " + gameAndCharacterData.scoreToUnlockDungeons[dungeon].ToString() + " " + translationData.translationsArray[413, selectedLanguageId] + " " + dungeon.ToString();
            case 2:
                return translationData.translationsArray[412, selectedLanguageId] + " " + gameAndCharacterData.scoreToUnlockDungeons[dungeon].ToString() + " " + translationData.translationsArray[413, selectedLanguageId] + " " + dungeon.ToString();
            case 3:
                return translationData.translationsArray[412, selectedLanguageId] + " " + gameAndCharacterData.scoreToUnlockDungeons[dungeon].ToString() + " " + translationData.translationsArray[413, selectedLanguageId] + " " + dungeon.ToString();
            case 4:
                return translationData.translationsArray[412, selectedLanguageId] + " " + gameAndCharacterData.scoreToUnlockDungeons[dungeon].ToString() + " " + translationData.translationsArray[413, selectedLanguageId] + " " + dungeon.ToString();
            case 5:
                return translationData.translationsArray[913, selectedLanguageId];
            case 6:
                return translationData.translationsArray[914, selectedLanguageId];
            case 7:
                return translationData.translationsArray[412, selectedLanguageId] + " " + gameAndCharacterData.scoreToUnlockDungeons[dungeon].ToString() + " " + translationData.translationsArray[413, selectedLanguageId] + " " + (dungeon - 1).ToString();
            case 8:
                return translationData.translationsArray[412, selectedLanguageId] + " " + gameAndCharacterData.scoreToUnlockDungeons[dungeon].ToString() + " " + translationData.translationsArray[413, selectedLanguageId] + " '" + translationData.translationsArray[908, selectedLanguageId] + "'";


        }
        return string.Empty;
    }

    /// <summary>
    /// Button N passes index N − 1, so UnlockDungeon2ButtonPressed passes 1.
    /// </summary>
    public void UnlockDungeon2ButtonPressed()
    {
        UnlockDungeonButtonPressed(1);
    }

    public void UnlockDungeon3ButtonPressed()
    {
        UnlockDungeonButtonPressed(2);
    }

    public void UnlockDungeon4ButtonPressed()
    {
        UnlockDungeonButtonPressed(3);
    }

    public void UnlockDungeon5ButtonPressed()
    {
        UnlockDungeonButtonPressed(4);
    }

    public void UnlockDungeon6ButtonPressed()
    {
        UnlockDungeonButtonPressed(5);
    }

    public void UnlockDungeon8ButtonPressed()
    {
        UnlockDungeonButtonPressed(7);
    }

    public void UnlockDungeon9ButtonPressed()
    {
        UnlockDungeonButtonPressed(8);
    }

    /// <summary>
    /// The index is stored before switching because SetUpUnlockDungeonForThisDungeon reads it only
    /// after the transition.
    /// </summary>
    void UnlockDungeonButtonPressed(int dungeon)
    {
        dungeonSelectedForUnlocking = dungeon;
        SwitchScreenToThis(unlockDungeonScreen);
    }

    #endregion

    #region achievements
    /// <summary>
    /// Reports the visit to analytics, then draws the same progress as the achievements branch of
    /// SceneTransitionFinished.
    /// </summary>
    void ShowAchievementsScreen() // both dungeon and character achievements here
    {
        Analytics.CustomEvent("EnteringTrophiesMenu");
        ShowAchievementsProgress();
    }
    
    /// <summary>
    /// Counts the true entries of achievementUnlocked up to numberOfAchievements.
    /// </summary>
    public int GetAchievementsCount()
    {
        int achievementsOpen = 0;

        for (int i = 0; i < GameAndCharacterData.numberOfAchievements; i++)
        {
            if (gameAndCharacterData.achievementUnlocked[i] == true)
            {
                achievementsOpen++;
            }
        }

        return achievementsOpen;
    }

    /// <summary>
    /// The counter shows unlocked out of total, for example "7 / 20". Unlocked boxes get the
    /// checked sprite and no progress text.
    /// </summary>
    void ShowAchievementsProgress()
    {
        achievementsCounterText.GetComponent<TextMesh>().text = GetAchievementsCount().ToString() + " / " + GameAndCharacterData.numberOfAchievements.ToString();

        for (int i = 0; i < GameAndCharacterData.numberOfAchievements; i++)
        {
            if (gameAndCharacterData.achievementUnlocked[i] == true)
            {
                achievementsTexts[i].GetComponent<MeshRenderer>().enabled = false;
                achievementsBoxes[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_ON");
            }
            else
            {
                achievementsBoxes[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/SHOW_TUTORIAL_BOX_OFF");

                // A locked achievement with a target of 0 shows no progress. Others show
                // progress/target, such as "3/10".
                if(gameAndCharacterData.achievementTargetValue[i] == 0)
                {
                    achievementsTexts[i].GetComponent<MeshRenderer>().enabled = false;
                }
                else
                {
                    achievementsTexts[i].GetComponent<MeshRenderer>().enabled = true;
                    achievementsTexts[i].GetComponent<TextMesh>().text = gameAndCharacterData.achievementProgress[i].ToString() + "/" + gameAndCharacterData.achievementTargetValue[i].ToString();
                }
            }
        }
    }


    #endregion

    #region game over screen
    /// <summary>
    /// Chooses how the previous high score is presented, reports the run to analytics, writes the
    /// score into both game-over panels and hands over to ShowGameOverAndAdsPanel.
    /// </summary>
    public void GameOverShowGameOverPanel()
    {
        int selectedLanguageId = gameAndCharacterData.languageID;
        // Not beating the record, a tie included, shows the stored record with row 114 at size 2.
        // Beating it shows row 115 at size 3.2 in a different colour. Example: record 800 and run
        // 800 take the first branch.
        if (levelControl.goldRecievedOnThisLevel.Variable <= previoushighScoreAtThisLevel)
        {
            gameOverPreviousHighScoreText1.GetComponent<SharpTextOnStart>().sizeInUnits = 2f;
            gameOverPreviousHighScoreText2.GetComponent<SharpTextOnStart>().sizeInUnits = 2f;
            gameOverPreviousHighScoreText1.GetComponent<TextMesh>().font = PixelUniCode;
            gameOverPreviousHighScoreText2.GetComponent<TextMesh>().font = PixelUniCode;

            gameOverPreviousHighScoreText1.GetComponent<MeshRenderer>().material = PixelUniCode.material;
            gameOverPreviousHighScoreText2.GetComponent<MeshRenderer>().material = PixelUniCode.material;

            gameOverPreviousHighScoreText1.GetComponent<TextMesh>().color = new Color(195f / 255f, 159f / 255f, 188f / 255f, 1.0f);
            gameOverPreviousHighScoreText2.GetComponent<TextMesh>().color = new Color(195f / 255f, 159f / 255f, 188f / 255f, 1.0f);
            gameOverPreviousHighScoreText1.GetComponentInChildren<TextMesh>().text = translationData.translationsArray[114, selectedLanguageId] + " " + gameAndCharacterData.thisDungeonHighScore[currentGameLevel - 1].ToString();
            gameOverPreviousHighScoreText2.GetComponentInChildren<TextMesh>().text = translationData.translationsArray[114, selectedLanguageId] + " " + gameAndCharacterData.thisDungeonHighScore[currentGameLevel - 1].ToString();
        }
        else
        {
            gameOverPreviousHighScoreText1.GetComponent<SharpTextOnStart>().sizeInUnits = 3.2f;
            gameOverPreviousHighScoreText2.GetComponent<SharpTextOnStart>().sizeInUnits = 3.2f;
            gameOverPreviousHighScoreText1.GetComponent<TextMesh>().font = PixelUniCode;
            gameOverPreviousHighScoreText2.GetComponent<TextMesh>().font = PixelUniCode;

            gameOverPreviousHighScoreText1.GetComponent<MeshRenderer>().material = PixelUniCode.material;
            gameOverPreviousHighScoreText2.GetComponent<MeshRenderer>().material = PixelUniCode.material;

            gameOverPreviousHighScoreText1.GetComponent<TextMesh>().color = new Color(114f / 255f, 212f / 255f, 83f / 255f, 1.0f);
            gameOverPreviousHighScoreText2.GetComponent<TextMesh>().color = new Color(114f / 255f, 212f / 255f, 83f / 255f, 1.0f);
            gameOverPreviousHighScoreText1.GetComponentInChildren<TextMesh>().text = translationData.translationsArray[115, selectedLanguageId];
            gameOverPreviousHighScoreText2.GetComponentInChildren<TextMesh>().text = translationData.translationsArray[115, selectedLanguageId];
        }

        // Analytics receive the 1-based level, this run's gold and the selected character.
        SendGameOverDataToAnalytics(currentGameLevel, levelControl.goldRecievedOnThisLevel.Variable, gameAndCharacterData.characterSelected);

        gameOverScoreText.GetComponent<TextMesh>().text = levelControl.goldRecievedOnThisLevel.Variable.ToString();
        gameOverWithScoreScoreText.GetComponent<TextMesh>().text = levelControl.goldRecievedOnThisLevel.Variable.ToString();
        ShowGameOverAndAdsPanel();
    }

    /// <summary>
    /// Offers a rewarded ad only when lifetime gold is above 850, a rewarded video is ready, data2
    /// is not 1 and the build is Android. Levels 1 and 2, and non-Android builds, get the simple
    /// panel, and other levels get the panel with the leaderboard. Either panel moves up when the
    /// ads panel shows below it.
    /// </summary>
    void ShowGameOverAndAdsPanel()
    {
        Analytics.CustomEvent("GameOver");
        int goldReward = GetGoldRewardForAdsAmount();

        // Reached through levelControl.menuManager, this condition needs more than 850 lifetime
        // gold.
        bool firstMetCondition = levelControl.menuManager.gameAndCharacterData.totalGoldEarned > 850L;
        if (firstMetCondition == true)
        {
            Analytics.CustomEvent("GameOverCondition1Met");
        }

        bool secondMetCondition = false;
        if (Advertisement.isSupported == true && Application.isEditor == false) // this is crashin in unity
        {
            // IsReady only checks for a loaded rewarded video; nothing is shown here.
            secondMetCondition = Advertisement.IsReady("rewardedVideo");
        }
        if (secondMetCondition == true)
        {
            Analytics.CustomEvent("GameOverCondition2Met");
        }

        // With data2 equal to 1, shouldShowAd is false and the else branches below grant the
        // reward directly, showing the thank-you group.
        bool hasRateMyAppBeenShown = (int)gameAndCharacterData.data2 == 1 ? true : false;

        bool shouldShowAd = firstMetCondition && secondMetCondition && hasRateMyAppBeenShown == false && currentPlatformIsAndroid == true;

        PrintWrapper.Print("shouldShowAd = " + shouldShowAd);

        // All ad groups are reset to the offer state before the panel choice below.
        adsPanel.SetActive(false);
        adsGoldGroup.SetActive(true);
        adsOfferGroup.SetActive(true);
        adsThankYouGroup.SetActive(false);
        adsErrorGroup.SetActive(false);

        // The amount shown matches what ActivateAdsReward later adds, since both come from
        // GetGoldRewardForAdsAmount.
        adsGoldText.GetComponentInChildren<TextMesh>().text = goldReward.ToString();

        // Level below 3 or a non-Android build picks the simple panel; everything else gets the
        // score panel with the leaderboard.
        if (currentGameLevel < 3 || currentPlatformIsAndroid == false)
        {
            gameOverPanel.SetActive(true);
            if (shouldShowAd == true)
            {
                gameOverPanel.GetComponent<Transform>().position = new Vector3(0.0f, 0.85f, 0.0f);
                adsPanel.GetComponent<Transform>().position = new Vector3(0.0f, -1.02f, 0.0f);
                adsPanel.SetActive(true);
                Analytics.CustomEvent("GameOverAdsPanelShown");
            }
            else
            {
                gameOverPanel.GetComponent<Transform>().position = new Vector3(0.0f, 0.0f, 0.0f);
                adsPanel.SetActive(false);

                // The ads panel moves below the game-over panel at y −1.02, with the game-over
                // panel raised to 0.85.
                if(hasRateMyAppBeenShown == true)
                {
                    adsPanel.SetActive(true);
                    gameOverPanel.GetComponent<Transform>().position = new Vector3(0.0f, 0.85f, 0.0f);
                    adsPanel.GetComponent<Transform>().position = new Vector3(0.0f, -1.02f, 0.0f);
                    ActivateAdsReward();
                }
            }
        }
        else
        {
            gameOverWithScorePanel.SetActive(true);
            // Shows the login panel or starts sending the score, depending on the sign-in state.
            GameOverShowRightSignInPanelOnStart();
            if (shouldShowAd == true)
            {
                gameOverWithScorePanel.GetComponent<Transform>().position = new Vector3(0.0f, 0.73f, 0.0f);
                adsPanel.GetComponent<Transform>().position = new Vector3(0.0f, -1.8f, 0.0f);
                adsPanel.SetActive(true);
                Analytics.CustomEvent("GameOverAdsPanelShown");
            }
            else
            {
                gameOverWithScorePanel.GetComponent<Transform>().position = new Vector3(0.0f, 0.0f, 0.0f);
                adsPanel.SetActive(false);

                if (hasRateMyAppBeenShown == true)
                {
                    adsPanel.SetActive(true);
                    gameOverWithScorePanel.GetComponent<Transform>().position = new Vector3(0.0f, 0.73f, 0.0f);
                    adsPanel.GetComponent<Transform>().position = new Vector3(0.0f, -1.8f, 0.0f);
                    ActivateAdsReward();
                }
            }
        }
    }

    /// <summary>
    /// The reward depends on whether data2 is 0 or not, and is based on this run's gold.
    /// </summary>
    int GetGoldRewardForAdsAmount()
    {
        if ((int)gameAndCharacterData.data2 == 0)
        {
            // With data2 at 0, gold is rounded down to a multiple of 50 with a floor of 200. For
            // example, 437 gives 400, while 120 gives 100 and then the floor of 200.
            return Mathf.Max(levelControl.goldRecievedOnThisLevel.Variable - levelControl.goldRecievedOnThisLevel.Variable % 50, 200);
        }
        else
        {
            // Otherwise gold is rounded down to a multiple of 10 and 10 is added, so 437 gives 440
            // and 430 also gives 440.
            return levelControl.goldRecievedOnThisLevel.Variable - levelControl.goldRecievedOnThisLevel.Variable % 10 + 10;
        }
    }

    /// <summary>
    /// In the editor or without ad support the tap goes straight to the error message. If no video
    /// is ready, it only logs and leaves the offer on screen.
    /// </summary>
    public void adsButtonShowClicked()
    {
        Analytics.CustomEvent("GameOverWatchButtonClicked");
        if (Advertisement.isSupported == false || Application.isEditor == true) // this is crashin in unity
        {
            ShowAdsErrorMessage();
            return;
        }

        if (Advertisement.IsReady("rewardedVideo"))
        {
            PrintWrapper.Print("tying to show ads...");
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);

        }
        else
        {
            PrintWrapper.Print("ads not ready");
        }
    }

    /// <summary>
    /// Callback from Advertisement.Show. Finished and Skipped both grant the reward, and only
    /// Failed shows the error group.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                PrintWrapper.Print("The ad was successfully shown");
                ActivateAdsReward();
                Analytics.CustomEvent("GameOverAdWasShown");
                break;
            case ShowResult.Skipped:
                PrintWrapper.Print("The ad was skipped before reaching the end");
                Analytics.CustomEvent("GameOverAdWasSkipped");
                ActivateAdsReward();
                break;
            case ShowResult.Failed:
                PrintWrapper.Print("The ad failed to be shown");
                ShowAdsErrorMessage();
                break;
        }
    }

    /// <summary>
    /// Adds the reward to both gold on hand and lifetime gold through levelControl.menuManager,
    /// then swaps the offer for the thank-you group.
    /// </summary>
    void ActivateAdsReward()
    {
        int goldReward = GetGoldRewardForAdsAmount();
        levelControl.menuManager.gameAndCharacterData.totalGoldInPosession += goldReward;
        levelControl.menuManager.gameAndCharacterData.totalGoldEarned += goldReward;

        adsGoldGroup.SetActive(true);
        adsOfferGroup.SetActive(false);
        adsThankYouGroup.SetActive(true);
        adsErrorGroup.SetActive(false);
    }

    void ShowAdsErrorMessage()
    {
        Analytics.CustomEvent("GameOverAdWasNotShownBecauseOfError");
        adsGoldGroup.SetActive(false);
        adsOfferGroup.SetActive(false);
        adsThankYouGroup.SetActive(false);
        adsErrorGroup.SetActive(true);
    }

    /// <summary>
    /// Runs with more than 5000 gold on any level except 6 and reports the character used. A
    /// per-level score event is sent only for levels 1 to 4.
    /// </summary>
    void SendGameOverDataToAnalytics(int level, int score, int selectedCharacterID)
    {
        if (score > 5000 && level!=6 )
        {
            string eventName = "UsedCharacterIfTheScoreMoreThan5000";

            var parameters5 = new Dictionary<string, object>();

            parameters5.Add("characterID", selectedCharacterID);

            Analytics.CustomEvent(eventName, parameters5);
        }

        // Levels 5 to 9 send no per-level event.
        switch (level)
        {
            case 1:

                string eventName = "gameOverDungeon1";
                var parameters = new Dictionary<string, object>();
                parameters.Add("score", score);
                Analytics.CustomEvent(eventName, parameters);
                PrintWrapper.Print("custom event 1 triggered");
                break;
            case 2:
                string eventName2 = "gameOverDungeon2";
                var parameters2 = new Dictionary<string, object>();
                parameters2.Add("score", score);
                Analytics.CustomEvent(eventName2, parameters2);
                break;
            case 3:
                string eventName3 = "gameOverDungeon3";
                var parameters3 = new Dictionary<string, object>();
                parameters3.Add("score", score);
                Analytics.CustomEvent(eventName3, parameters3);
                break;
            case 4:
                string eventName4 = "gameOverDungeon4";
                var parameters4 = new Dictionary<string, object>();
                parameters4.Add("score", score);
                Analytics.CustomEvent(eventName4, parameters4);
                break;
        }
    }

    /// <summary>
    /// The text is written into the loaded prefab asset itself, then Instantiate copies it, so the
    /// clone shows row 110. The power and dungeon variants use rows 112 and 111.
    /// </summary>
    public void UnlockShowCharacterUnlockedPanel()
    {
        int selectedLanguageId = gameAndCharacterData.languageID;
        unlockedPrefab.GetComponentInChildren<TextMesh>().text = translationData.translationsArray[110, selectedLanguageId];
        Instantiate(unlockedPrefab);
    }

    public void UnlockShowPowerUnlockedPanel()
    {
        int selectedLanguageId = gameAndCharacterData.languageID;
        unlockedPrefab.GetComponentInChildren<TextMesh>().text = translationData.translationsArray[112, selectedLanguageId];
        Instantiate(unlockedPrefab);
    }

    public void UnlockShowDungeonUnlockedPanel()
    {
        int selectedLanguageId = gameAndCharacterData.languageID;
        unlockedPrefab.GetComponentInChildren<TextMesh>().text = translationData.translationsArray[111, selectedLanguageId];
        Instantiate(unlockedPrefab);
    }

    /// <summary>
    /// Hides both game-over panels, whichever one was showing.
    /// </summary>
    public void UnlockCloseUnlockPanel()
    {
        gameOverPanel.SetActive(false);
        gameOverWithScorePanel.SetActive(false);
    }

    /// <summary>
    /// Reads this run's gold before StartOrRestart and hides the panels. It then clears the cards
    /// and restarts levelControl.currentLevel.
    /// </summary>
    public void GameOverRestartLevel()
    {
        int levelGoldSnapshot = levelControl.goldRecievedOnThisLevel.Variable;
        gameOverPanel.SetActive(false);
        gameOverWithScorePanel.SetActive(false);
        adsPanel.SetActive(false);
        levelControl.graphics.KillAllCardObjectsQuicklyAndRmoveFromList();
        levelControl.StartOrRestart(levelControl.currentLevel);
        // Read again so the next game over compares against the stored high score as it is now.
        previoushighScoreAtThisLevel = gameAndCharacterData.thisDungeonHighScore[currentGameLevel - 1];

        // Uses the gold of the run just finished, read before the restart.
        ShowRateGameIfConditionsAreMet(levelGoldSnapshot);
    }

    /// <summary>
    /// Removes this run's cards before the transition back to the main menu.
    /// </summary>
    public void GameOverQuitToMenu()
    {
        levelControl.graphics.KillAllCardObjectsQuicklyAndRmoveFromList();
        SwitchScreenToThis(mainMenuScreen);
    }


    /// <summary>
    /// Signed-out players see the login panel. Signed-in players see the sending panel while the
    /// score and level are submitted, with the result arriving through
    /// downloadingGameOverLeaderboardDataSuccessful or the hidden-account event.
    /// </summary>
    void GameOverShowRightSignInPanelOnStart()
    {
        if (playGame.isPlayerSignedIn == false)
        {
            LogInPanel.SetActive(true);
            SendingScorePanel.SetActive(false);
            LeaderboardPanel.SetActive(false);
        }
        else
        {
            LogInPanel.SetActive(false);
            SendingScorePanel.SetActive(true);
            LeaderboardPanel.SetActive(false);
            playGame.GameOverSendDataToLeaderboardAndGetResults(levelControl.goldRecievedOnThisLevel.Variable, currentGameLevel);
        }
    }

    /// <summary>
    /// Handler on loginSucessfull. If the player signs in from the score panel, the score is
    /// submitted right away with the same arguments.
    /// </summary>
    void GameOverPlayerSignedIn()
    {
        if (gameOverWithScorePanel.activeSelf == true)
        {
            LogInPanel.SetActive(false);
            SendingScorePanel.SetActive(true);
            LeaderboardPanel.SetActive(false);
            playGame.GameOverSendDataToLeaderboardAndGetResults(levelControl.goldRecievedOnThisLevel.Variable, currentGameLevel);
        }
    }

    /// <summary>
    /// Shows the dungeon name from row 900 + level and fills up to five rows. Rows past the number
    /// of returned scores are emptied.
    /// </summary>
    void GameOverLeaderboardDataResievedSuccessfuly()
    {
        PrintWrapper.Print("recieved leadrboard data");

        int selectedLanguageId = gameAndCharacterData.languageID;

        gameOverLeaderboardDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[900 + currentGameLevel, selectedLanguageId];
        LogInPanel.SetActive(false);
        SendingScorePanel.SetActive(false);
        LeaderboardPanel.SetActive(true);

        for (int i = 0; i < 5; i++)
        {
            if(i < playGame.gameOverLeaderboardData.Scores.Length)
            {
                gameOverRankings[i].GetComponent<TextMesh>().text = "#" + playGame.gameOverLeaderboardData.Scores[i].rank.ToString();
                gameOverNames[i].GetComponent<TextMesh>().text = playGame.gameOverNames[i].ToString(); // overkill - can just use gameOverLeaderboardData.Scores[i].userID?
                gameOverScores[i].GetComponent<TextMesh>().text = playGame.gameOverLeaderboardData.Scores[i].value.ToString();

                // The player's own row is found by comparing userID with PlayerScore.userID and
                // gets brighter colours.
                if (playGame.gameOverLeaderboardData.Scores[i].userID == playGame.gameOverLeaderboardData.PlayerScore.userID)
                {
                    gameOverRankings[i].GetComponent<TextMesh>().color =  new Color(205f / 255f, 205f / 255f, 205f / 255f, 255f/255f);
                    gameOverNames[i].GetComponent<TextMesh>().color = new Color(233f / 255f, 215f / 255f, 146f / 255f, 255f/255f);
                    gameOverScores[i].GetComponent<TextMesh>().color = new Color(255f / 255f, 146f / 255f, 233f / 255f, 255f/255f);
                }
                else
                {
                    gameOverRankings[i].GetComponent<TextMesh>().color = new Color(140f / 255f, 140f / 255f, 140f / 255f);
                    gameOverNames[i].GetComponent<TextMesh>().color = new Color(195f / 255f, 189f / 255f, 168f / 255f, 255f/255f);
                    gameOverScores[i].GetComponent<TextMesh>().color = new Color(181f / 255f, 162f / 255f, 195f / 255f, 255f/255f);
                }
            }
            else
            {
                gameOverRankings[i].GetComponent<TextMesh>().text = string.Empty;
                gameOverNames[i].GetComponent<TextMesh>().text = string.Empty;
                gameOverScores[i].GetComponent<TextMesh>().text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Handler for loadingGameOverDataFailedBecauseOfHiddenAccount. It replaces the login, sending
    /// and leaderboard panels with the hidden-account panel.
    /// </summary>
    public void ShowHiddenAccountPanel()
    {
        LogInPanel.SetActive(false);
        SendingScorePanel.SetActive(false);
        hiddenAccountPanel.SetActive(true);
        LeaderboardPanel.SetActive(false);
    }

    /// <summary>
    /// Opens a store link through Application.OpenURL.
    /// </summary>
    public void GameOverOpenPlayGamesApp()
    {
        Application.OpenURL("market://details?id=com.google.android.play.games");
    }

    /// <summary>
    /// Shows the dungeon name and highlights the active period. Signed-out players get the login
    /// panel; signed-in players get the loading panel while scores are requested.
    /// </summary>
    void InstantiateLeaderboardScreen()
    {
        int selectedLanguageId = gameAndCharacterData.languageID;

        leaderboardDungeonText.GetComponent<TextMesh>().text = translationData.translationsArray[900 + currentGameLevel, selectedLanguageId];

        LeaderboardSHowActivePeriodButton();

        if (playGame.isPlayerSignedIn == false)
        {
            leaderboardLoginPanel.SetActive(true);
            leaderboardLoadingPanel.SetActive(false);
        }
        else
        {
            leaderboardLoginPanel.SetActive(false);
            leaderboardLoadingPanel.SetActive(true);
            // The result arrives later through downloadingLeaderboardDataSuccessful, which calls
            // LeaderboardDataResievedSuccessfuly.
            playGame.GetLeaderboardScores(currentGameLevel, leaderboardZeroForDayANd1ForWeek);
        }
    }

    /// <summary>
    /// Only the sprite of the active period's button is enabled: 0 shows the daily one and 1 the
    /// weekly one.
    /// </summary>
    void LeaderboardSHowActivePeriodButton()
    {
        if (leaderboardZeroForDayANd1ForWeek == 0)
        {
            leaderboardDailyButton.GetComponent<SpriteRenderer>().enabled = true;
            leaderboardWeeklyButton.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            leaderboardDailyButton.GetComponent<SpriteRenderer>().enabled = false;
            leaderboardWeeklyButton.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    /// <summary>
    /// Handler on loginSucessfull. It requests scores only while the leaderboard screen is open.
    /// </summary>
    void LeaderboardLoggedIn()
    {
        print("leaderboard logged in");
        if (leaderboardScreen.activeSelf == true)
        {
            leaderboardLoginPanel.SetActive(false);
            leaderboardLoadingPanel.SetActive(true);
            playGame.GetLeaderboardScores(currentGameLevel, leaderboardZeroForDayANd1ForWeek);
        }
    }

    /// <summary>
    /// Rows are cleared before filling so entries from an earlier, longer list do not remain.
    /// </summary>
    void LeaderboardDataResievedSuccessfuly()
    {
        leaderboardLoginPanel.SetActive(false);
        leaderboardLoadingPanel.SetActive(false);
        SetAllDataEntriesAsNull();
        FillTopData();
    }

    void SetAllDataEntriesAsNull()
    {
        leaderboardDotSeparator.SetActive(false);
        for (int i = 0; i < 15; i++)
        {
            gameOverRankings15[i].GetComponent<TextMesh>().text = string.Empty;
            gameOverNames15[i].GetComponent<TextMesh>().text = string.Empty;
            gameOverScores15[i].GetComponent<TextMesh>().text = string.Empty;
        }
    }

    /// <summary>
    /// Writes up to 15 rows from leaderboardTop15Data, taking names from leaderboardTopNames and
    /// highlighting the player's own row. A null result leaves the cleared rows empty.
    /// </summary>
    void FillTopData()
    {
        if(playGame.leaderboardTop15Data != null)
        {
            for (int i = 0; i < 15; i++)
            {
                if (i < playGame.leaderboardTop15Data.Scores.Length)
                {
                    gameOverRankings15[i].GetComponent<TextMesh>().text = "#" + playGame.leaderboardTop15Data.Scores[i].rank.ToString();
                    gameOverNames15[i].GetComponent<TextMesh>().text = playGame.leaderboardTopNames[i].ToString(); // overkill - can just use gameOverLeaderboardData.Scores[i].userID?
                    gameOverScores15[i].GetComponent<TextMesh>().text = playGame.leaderboardTop15Data.Scores[i].value.ToString();

                    if (playGame.leaderboardTop15Data.Scores[i].userID == playGame.leaderboardTop15Data.PlayerScore.userID)
                    {
                        gameOverRankings15[i].GetComponent<TextMesh>().color = new Color(205f / 255f, 205f / 255f, 205f / 255f, 255f / 255f); // number
                        gameOverNames15[i].GetComponent<TextMesh>().color = new Color(233f / 255f, 215f / 255f, 146f / 255f, 255f / 255f); // name
                        gameOverScores15[i].GetComponent<TextMesh>().color = new Color(255f / 255f, 146f / 255f, 233f / 255f, 255f / 255f); // score
                    }
                    else
                    {
                        gameOverRankings15[i].GetComponent<TextMesh>().color = new Color(140f / 255f, 140f / 255f, 140f / 255f);
                        gameOverNames15[i].GetComponent<TextMesh>().color = new Color(195f / 255f, 189f / 255f, 168f / 255f, 255f / 255f);
                        gameOverScores15[i].GetComponent<TextMesh>().color = new Color(181f / 255f, 162f / 255f, 195f / 255f, 255f / 255f);
                    }
                }
            }
        }
        else
        {
            print("leaderboard top 10 data is null");
        }
        
    }

    /// <summary>
    /// Clears rows 10 to 14 and hides the dot separator.
    /// </summary>
    void FillCenteredDataWithBlankValues()
    {
        leaderboardDotSeparator.SetActive(false);
        for (int i = 10; i < 15; i++)
        {
            gameOverRankings15[i].GetComponent<TextMesh>().text = string.Empty;
            gameOverNames15[i].GetComponent<TextMesh>().text = string.Empty;
            gameOverScores15[i].GetComponent<TextMesh>().text = string.Empty;
        }
    }

    /// <summary>
    /// Re-entering the screen reloads the scores for the new period through
    /// InstantiateLeaderboardScreen.
    /// </summary>
    public void LeaderboardDailyButtonPressed()
    {
        leaderboardZeroForDayANd1ForWeek = 0;
        SwitchScreenToThis(leaderboardScreen);
    }

    public void LeaderboardWeeklyButtonPressed()
    {
        leaderboardZeroForDayANd1ForWeek = 1;
        SwitchScreenToThis(leaderboardScreen);
    }

    /// <summary>
    /// Goes back to the first dungeon screen.
    /// </summary>
    public void LeaderboardScreenBackButton()
    {
        SwitchScreenToThis(selectDungeonScreen);
    }

    /// <summary>
    /// The rate panel needs the stored flag to be unset, more than 7000 lifetime gold, more than
    /// 450 gold in the run just finished, a connection, and a level above 1. Showing it stores 1 in
    /// PlayerPrefs, so it appears at most once. For example, 8000 lifetime and 500 this run on
    /// level 2 shows it, but not on level 1.
    /// </summary>
    void ShowRateGameIfConditionsAreMet(int goldEarned)
    {
        bool rateMyAppWasShownBool = true;

        if (PlayerPrefs.HasKey("rateMyAppWasShownBoolPref"))
        {
            if(PlayerPrefs.GetInt("rateMyAppWasShownBoolPref") == 1)
            {
                rateMyAppWasShownBool = true;
            }
            else
            {
                rateMyAppWasShownBool = false;
            }
        }
        else
        {
            rateMyAppWasShownBool = false;
            PlayerPrefs.SetInt("rateMyAppWasShownBoolPref", 0);
            PlayerPrefs.Save();
        }

        // currentGameLevel is still the finished run's level, since a restart keeps the same
        // dungeon.
        if(rateMyAppWasShownBool == false && gameAndCharacterData.totalGoldEarned > 7000 && goldEarned > 450 && TestForInternet.IsInternetReachable() == true && currentGameLevel > 1)
        {
            Analytics.CustomEvent("PleaseRateWindowShown");
            PlayerPrefs.SetInt("rateMyAppWasShownBoolPref", 1);
            PlayerPrefs.Save();
            rateTheGamePanel.SetActive(true);
        }
    }

    /// <summary>
    /// Closes the panel; the PlayerPrefs flag is already 1, so it is not offered again.
    /// </summary>
    public void RatePanelNoButton()
    {
        Analytics.CustomEvent("PleaseRateNoClick");
        rateTheGamePanel.SetActive(false);
    }

    /// <summary>
    /// Opens the store page for the platform with Application.OpenURL and closes the panel.
    /// </summary>
    public void RatePanelYesButton()
    {
        Analytics.CustomEvent("PleaseRateYesClick");
        if (currentPlatformIsAndroid == true)
        {
            Application.OpenURL("market://details?id=com.example.DungeonCards");
        }
        else
        {
            Application.OpenURL("itms-apps://itunes.apple.com/us/app/rogue-cards/id0000000000");
        }
            rateTheGamePanel.SetActive(false);
    }
    #endregion

    // credits screen

    public void creditsOpenLookYourLoor()
    {
        // On platforms other than Android the tap only sends the analytics event.
        Analytics.CustomEvent("ClickedLyLLink");
        if (currentPlatformIsAndroid == true)
        {
            Application.OpenURL("market://details?id=com.example.hamster");
        }
        else
        {
        }
    }

    /// <summary>
    /// Each credits link opens its fixed address with Application.OpenURL.
    /// </summary>
    public void creditsOpenTileSet()
    {
        Application.OpenURL("https://tileset-artist.example/16x16-dungeon-tileset");
    }

    public void creditsSoundsPack()
    {
        Application.OpenURL("https://opengameart.org/content/rpg-sound-pack");
    }

    public void creditsZapslatCom()
    {
        Application.OpenURL("https://www.zapsplat.com");
    }

    public void creditsMusic()
    {
        Application.OpenURL("https://music-artist.example");
    }

    /// <summary>
    /// The mailto scheme hands the address to the device's mail app.
    /// </summary>
    public void creditsEmail()
    {
        string email = "contact@studio.example";
        Application.OpenURL("mailto:" + email);
    }

    /// <summary>
    /// Opens the store page matching the platform, like RatePanelYesButton, but leaves no panel to
    /// close.
    /// </summary>
    public void creditsRateTheApp()
    {
        Analytics.CustomEvent("ClickedRateGame");
        if (currentPlatformIsAndroid == true)
        {
            Application.OpenURL("market://details?id=com.example.DungeonCards");
        }
        else
        {
            Application.OpenURL("itms-apps://itunes.apple.com/us/app/rogue-cards/id0000000000");
        }
    }

    /// <summary>
    /// Reports the tap to analytics before opening the link.
    /// </summary>
    public void creditsRedditLinkClicked()
    {
        Analytics.CustomEvent("ClickedRedditLink");
        Application.OpenURL("https://www.reddit.com/r/DungeonCards/");
    }

    #region card info

    /// <summary>
    /// Builds one lookup key from the card. The sprite is loaded from Textures/CARDS/ plus the key,
    /// and the name and description rows are found by the key and the key plus "_DESCRIPTION".
    /// </summary>
    public void ShowCardInfo(CardData card)
    {
        Analytics.CustomEvent("Seing card info on a long-press");
        int selectedLanguageId = gameAndCharacterData.languageID;
        string cardSubtypeAsString = string.Empty;

        // For a character card holding a weapon, one with a main attack value above 0, the
        // weapon's subtype is described instead of the character.
        if(card.cardType != CARDS.CardType.CHARACTER)
        {
            cardSubtypeAsString = card.cardSubType.ToString();
        }
        else
        {
            if(card.mainWeaponAttackValue > 0)
            {
                cardSubtypeAsString = card.weaponSubTypeInPosession.ToString();
            }
            else
            {
                cardSubtypeAsString = card.cardSubType.ToString();
            }
        }

        // Example: a subtype named X looks up rows for "X" and "X_DESCRIPTION".
        string descriptionString = cardSubtypeAsString + "_DESCRIPTION";
        int nameId = translationData.GetIDBasedOnThisName(cardSubtypeAsString);
        int descriptionId = translationData.GetIDBasedOnThisName(descriptionString);
        cardInfoPanelSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/CARDS/" + cardSubtypeAsString);
        cardInfoPanelNameText.GetComponent<TextMesh>().text = translationData.translationsArray[nameId, selectedLanguageId];
        cardInfoPanelDescriptionText.GetComponent<TextMesh>().text = translationData.translationsArray[descriptionId, selectedLanguageId];
        cardInfoPanelDescriptionText.SetActive(false);
        cardInfoPanelDescriptionText.SetActive(true);

        cardInfoPanel.SetActive(true);
    }

    public void cardInfoPanelClose()
    {
        cardInfoPanel.SetActive(false);
    }

    #endregion

    #region store methods

    /// <summary>
    /// Sets the bonus offer text from row 151 and the state of button 3, then fills in store
    /// prices.
    /// </summary>
    void SetStore2()
    {
        int selectedLanguageId = gameAndCharacterData.languageID;

        store2NoAdsText.GetComponent<TextMesh>().text = translationData.translationsArray[151, selectedLanguageId];

        // Only the sprite changes here; Buy2KGoldFor1Emerald checks the balance again when tapped.
        if (gameAndCharacterData.data5 < 1)
        {
            storeBuyButtonSprites[3].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON_GREY");
        }
        else
        {
            storeBuyButtonSprites[3].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/UPGRADE_BUTTON");
        }

        // data2 equal to 1 shows the bonus as owned: grey text, no buy button, and the success
        // sprite.
        if ((int)gameAndCharacterData.data2 == 1)
        {
            PrintWrapper.Print("constant gold bonus is activated");
            store2NoAdsText.GetComponent<TextMesh>().color = new Color(166f / 255f, 166f / 255f, 166f / 255f);
            store2NoAdsButton.SetActive(false);
            store2NoAdsSuccessSprite.SetActive(true);
        }
        else
        {
            store2NoAdsText.GetComponent<TextMesh>().color = new Color(219f / 255f, 219f / 255f, 219f / 255f);
            store2NoAdsButton.SetActive(true);
            store2NoAdsSuccessSprite.SetActive(false);
        }

        SetPricesInLocalCurrencies();
    }

    /// <summary>
    /// Does nothing until IAP.m_StoreController is set. Otherwise each non-empty localized price
    /// string is copied to its button text, and text 3, whose button SetStore2 greys by emerald
    /// balance, gets no store price.
    /// </summary>
    void SetPricesInLocalCurrencies()
    {
        if (IAP.m_StoreController != null)
        {
            // Reading one product's currency code works as a probe. If it throws, the method
            // returns and the default button texts stay.
            try
            {
                string currenncyCode = IAP.m_StoreController.products.WithID("10000_gold").metadata.isoCurrencyCode;
            }
            catch
            {
                return;
            }

            // An empty price string leaves that button's text unchanged.
            if (IAP.m_StoreController.products.WithID("constant_gold_bonus").metadata.localizedPriceString.ToString() != string.Empty)
            {
                storeButtonTexts[0].GetComponent<TextMesh>().text = (IAP.m_StoreController.products.WithID("constant_gold_bonus").metadata.localizedPriceString).ToString();
            }
            if (IAP.m_StoreController.products.WithID("10000_gold").metadata.localizedPriceString.ToString() != string.Empty)
            {
                storeButtonTexts[1].GetComponent<TextMesh>().text = (IAP.m_StoreController.products.WithID("10000_gold").metadata.localizedPriceString).ToString();
            }
            if (IAP.m_StoreController.products.WithID("100000_gold").metadata.localizedPriceString.ToString() != string.Empty)
            {
                storeButtonTexts[2].GetComponent<TextMesh>().text = (IAP.m_StoreController.products.WithID("100000_gold").metadata.localizedPriceString).ToString();
            }
            if (IAP.m_StoreController.products.WithID("10_emeralds").metadata.localizedPriceString.ToString() != string.Empty)
            {
                storeButtonTexts[4].GetComponent<TextMesh>().text = (IAP.m_StoreController.products.WithID("10_emeralds").metadata.localizedPriceString).ToString();
            }
            if (IAP.m_StoreController.products.WithID("50_emeralds").metadata.localizedPriceString.ToString() != string.Empty)
            {
                storeButtonTexts[5].GetComponent<TextMesh>().text = (IAP.m_StoreController.products.WithID("50_emeralds").metadata.localizedPriceString).ToString();
            }
            if (IAP.m_StoreController.products.WithID("100_emeralds").metadata.localizedPriceString.ToString() != string.Empty)
            {
                storeButtonTexts[6].GetComponent<TextMesh>().text = (IAP.m_StoreController.products.WithID("100_emeralds").metadata.localizedPriceString).ToString();
            }
        }
    }


    /// <summary>
    /// Opens the confirmation only with at least one emerald; otherwise the tap does nothing beyond
    /// the log line.
    /// </summary>
    public void Buy2KGoldFor1Emerald()
    {
        PrintWrapper.Print("Buy2KGoldFor1Emerald");
        if (gameAndCharacterData.data5 >= 1)
        {
            buy2kGoldFor1EmeraldConfirmationPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Example: 3 emeralds and 500 gold become 2 and 2500, and lifetime gold also rises by 2000.
    /// Re-entering the store closes the panel and redraws the buttons, then progress is saved.
    /// </summary>
    public void Buy2kGoldOK()
    {
        gameAndCharacterData.data5 -= 1;
        gameAndCharacterData.totalGoldInPosession += 2000;
        gameAndCharacterData.totalGoldEarned += 2000;
        SwitchScreenToThis(store2GoldAndEmeraldScreen);
        gameAndCharacterData.SaveData();
    }

    public void Buy2kGoldCancel()
    {
        buy2kGoldFor1EmeraldConfirmationPanel.SetActive(false);
    }

    /// <summary>
    /// true selects the coin sprite and false the emerald sprite, each with its own text colour.
    /// value is shown as plain digits, for example 10000.
    /// </summary>
    public void ShowPurchaseConfirmationPanel(bool trueForGoldAndFalseForEmeralds, long value)
    {
        if (trueForGoldAndFalseForEmeralds == true)
        {
            purchaseCurrencySprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/Cards/COIN_1");
            purchaseText.GetComponent<TextMesh>().color = new Color(0.992f, 0.92f, 0.516f, 1.0f);
        }
        else
        {
            purchaseCurrencySprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/Cards/EMERALD");
            purchaseText.GetComponent<TextMesh>().color = new Color(0.264f, 0.92f, 0.364f, 1.0f);
        }

        purchaseText.GetComponent<TextMesh>().text = value.ToString();
        purchaseConfirmationPanel.SetActive(true);
    }
    #endregion

#region Skins

    /// <summary>
    /// Loads each of the browsed character's nine skin sprites, shows the available ones and locks
    /// the rest, then outlines the saved choice.
    /// </summary>
    public void ShowSkinsScreen()
    {
        int characterID = characterIDShownInCharacterMenu;

        skinSprites[0].SetActive(true);

        for (int i = 0; i < 9; i++)
        {
            skinOutlines[i].SetActive(false);

            skinSprites[i].GetComponent<SpriteRenderer>().sprite = GetSkinSpriteFromCharacterIDAndSkinID(characterID, i);

            if (IsThisSkinAvailable(characterID, i))
            {
                skinSprites[i].SetActive(true);
                skinLockObjects[i].SetActive(false);
            }
            else
            {
                skinSprites[i].SetActive(false);
                skinLockObjects[i].SetActive(true);
            }
        }

        // The skin ID read back from skins must be between 0 and 8 to index skinOutlines.
        int skinID = skins.GetSelectedSkinIDFromThisCharacterAndThisStringOfValues(characterID, gameAndCharacterData.totalEnemiesSlayed);
        skinOutlines[skinID].SetActive(true);
    }

    /// <summary>
    /// Skin 0 is always available. Skins 1–2 need a high score above 1000, skins 3–5 above 2500,
    /// and skins 6–8 above 5500, so a high score of 3000 unlocks skins 0 to 5.
    /// </summary>
    bool IsThisSkinAvailable(int characterID, int skinNumber)
    {
        if(skinNumber == 0)
        {
            return true;
        }
        
        if(gameAndCharacterData.thisCharacterHighScore[characterID] > 1000 && skinNumber > 0 && skinNumber < 3)
        {
            return true;
        }

        if (gameAndCharacterData.thisCharacterHighScore[characterID] > 2500 && skinNumber > 2 && skinNumber < 6)
        {
            return true;
        }

        if (gameAndCharacterData.thisCharacterHighScore[characterID] > 5500 && skinNumber > 5 && skinNumber < 9)
        {
            return true;
        }

        return false;
    }

    string GetCharacterBaseNameWithoutSprite(int characterID) // for example CHARACTER_MAGE
    {
        string baseName = string.Empty;

        // IDs 0 to 8 have names; any other ID leaves baseName empty.
        switch (characterID)
        {
            case 0:
                baseName = "CHARACTER_KNIGHT";
                break;
            case 1:
                baseName = "CHARACTER_MAGE";
                break;
            case 2:
                baseName = "CHARACTER_VIKING";
                break;
            case 3:
                baseName = "CHARACTER_ROGUE";
                break;
            case 4:
                baseName = "CHARACTER_VAMPIRE";
                break;
            case 5:
                baseName = "CHARACTER_CACTUS";
                break;
            case 6:
                baseName = "CHARACTER_THIEF";
                break;
            case 7:
                baseName = "CHARACTER_BLACKSMITH";
                break;
            case 8:
                baseName = "CHARACTER_ALCHEMIST";
                break;
        }

        return baseName;
    }

    /// <summary>
    /// Builds the path Textures/Cards/, base name, underscore, skin number; character 1 with skin 4
    /// gives Textures/Cards/CHARACTER_MAGE_4. Resources.Load returns null when no such sprite
    /// exists.
    /// </summary>
    public Sprite GetSkinSpriteFromCharacterIDAndSkinID(int characterID, int spriteID)
    {
        return Resources.Load<Sprite>("Textures/Cards/" + GetCharacterBaseNameWithoutSprite(characterID) + "_" + spriteID);
    }

    /// <summary>
    /// Reverse of GetCharacterBaseNameWithoutSprite. Any subtype not listed returns 0, the knight's
    /// ID, and so gets the knight's skin.
    /// </summary>
    public int GetCharacterIdBySybType(CARDS.CardSubType characterSubType)
    {
        switch (characterSubType)
        {
            case CARDS.CardSubType.CHARACTER_KNIGHT:
                return 0;
            case CARDS.CardSubType.CHARACTER_MAGE:
                return 1;
            case CARDS.CardSubType.CHARACTER_VIKING:
                return 2;
            case CARDS.CardSubType.CHARACTER_ROGUE:
                return 3;
            case CARDS.CardSubType.CHARACTER_VAMPIRE:
                return 4;
            case CARDS.CardSubType.CHARACTER_CACTUS:
                return 5;
            case CARDS.CardSubType.CHARACTER_THIEF:
                return 6;
            case CARDS.CardSubType.CHARACTER_BLACKSMITH:
                return 7;
            case CARDS.CardSubType.CHARACTER_ALCHEMIST:
                return 8;
        }

        return 0;
    }

    /// <summary>
    /// Combines the saved skin choice with the sprite lookup; the main menu and character screen
    /// use it.
    /// </summary>
    public Sprite GetSkinSpriteFromCharacterIDAndSavedSkinIndex(int characterID)
    {
        int spriteID = skins.GetSelectedSkinIDFromThisCharacterAndThisStringOfValues(characterID, gameAndCharacterData.totalEnemiesSlayed);

        return GetSkinSpriteFromCharacterIDAndSkinID(characterID, spriteID);
    }

    /// <summary>
    /// Lets card code get a character sprite from its subtype, with the skin chosen in the menu.
    /// </summary>
    public Sprite GetSkinSpriteFromCharacterSubType(CARDS.CardSubType subType)
    {
        int characterID = GetCharacterIdBySybType(subType);

        return GetSkinSpriteFromCharacterIDAndSavedSkinIndex(characterID);
    }

    /// <summary>
    /// Returns to the character screen, because skinsScreen is never stored as previousScreen.
    /// </summary>
    public void SkinsScreenBackButonClicked()
    {
        SwitchScreenToThis(characterScreen);
    }

    /// <summary>
    /// Each tap handler passes its slot number from 0 to 8.
    /// </summary>
    public void SkinScreenTapOnScreen0()
    {
        SkinWasClicked(0);
    }

    public void SkinScreenTapOnScreen1()
    {
        SkinWasClicked(1);
    }

    public void SkinScreenTapOnScreen2()
    {
        SkinWasClicked(2);
    }

    public void SkinScreenTapOnScreen3()
    {
        SkinWasClicked(3);
    }

    public void SkinScreenTapOnScreen4()
    {
        SkinWasClicked(4);
    }

    public void SkinScreenTapOnScreen5()
    {
        SkinWasClicked(5);
    }

    public void SkinScreenTapOnScreen6()
    {
        SkinWasClicked(6);
    }

    public void SkinScreenTapOnScreen7()
    {
        SkinWasClicked(7);
    }

    public void SkinScreenTapOnScreen8()
    {
        SkinWasClicked(8);
    }

    /// <summary>
    /// An available skin is stored and saved at once, then the screen is re-entered so the outline
    /// moves.
    /// </summary>
    void SkinWasClicked(int skinID)
    {
        if (IsThisSkinAvailable(characterIDShownInCharacterMenu, skinID))
        {
            // The choice is written by rewriting totalEnemiesSlayed through skins.
            gameAndCharacterData.totalEnemiesSlayed = skins.GetNewMasterValueWithThisSkinForThisCharacter(gameAndCharacterData.totalEnemiesSlayed, characterIDShownInCharacterMenu, skinID);
            gameAndCharacterData.SaveData();

            SwitchScreenToThis(skinsScreen);

            PrintWrapper.Print("skin is available for this skin: " + skinID);
        }
        else
        {
            // Tapping a locked skin opens the star info panel with the high-score thresholds set
            // on the character screen.
            characterStarInfoPanel.SetActive(true);
        }
    }
    #endregion
}
