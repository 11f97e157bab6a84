/*
 * Tests the menus of a freshly started Player through the Game helper. Each test seeds saved
 * progress with Seed, calls Start, then sends press, key and swipe commands through Run and checks
 * MenuManager objects and GameAndCharacterData fields. The tests cover the main menu on a later
 * launch, Escape on each screen, the character, skin, power and dungeon screens with their gold
 * and emerald prices, preferences and languages, the store with declined and paid purchases,
 * outside links, and sign-in with leaderboards and cloud saves. Environment variables that the
 * Player reads are set just before the calls that read them and are cleared or restored
 * afterwards, because every test shares the process.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LaterLaunchOpensMainMenuInSystemLanguageAndKeepsProgress()
    {
        // Keep the caller's locale so the finally block can put it back for the tests that follow.
        string lang = Environment.GetEnvironmentVariable("LANG");
        // With a German locale the game picks language 13. The language test below maps its
        // buttons to 10 + index, and GER is index 3, so 10 + 3 = 13.
        Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
        try
        {
            // data5 is the value the emerald text shows (7). The selected power 2 is what the rune
            // sprite shows.
            using (Game game = new Game().Seed(d => { d.totalGoldInPosession = 1500; d.data5 = 7; d.thisPowerSelected[2] = true; }))
            {
                game.Start();
                Assert.Equal(13, game.Data.languageID);
                Assert.Equal(game.Menu.mainMenuScreen, game.Menu.activeScreen);
                Assert.True(game.Menu.mainMenuScreen.activeSelf);
                Assert.Equal("1500", game.Text(game.Menu.goldText));
                Assert.Equal("7", game.Text(game.Menu.emeraldText));
                Assert.Equal("POWER_2", game.Sprite(game.Menu.mainMenuRuneSprite1));
                Assert.Equal("CHARACTER_KNIGHT_0", game.Sprite(game.Menu.mainMenuCharacterSprite));
                // The sign-in label shows translation 107 while nobody is signed in.
                Assert.Equal(game.Translation(107), game.Text(game.Menu.signInNameText));

                // The character to the right of the first one is unlocked with gold: 1500 − 1000
                // leaves the 500 checked next.
                game.Run("press MainMenuCharacterClicked", "press CharacterMenuRightButtonClick", "press CharacterUnlockButtonClicked", "key Escape");
                Assert.Equal(500, game.Data.totalGoldInPosession);

                // Starting again reads the same temporary save folder, so the unlock and the lower
                // gold must already be saved.
                game.Start(); // the next launch
                Assert.True(game.Data.thisCharacterUnlocked[1]);
                Assert.Equal("500", game.Text(game.Menu.goldText));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", lang);
        }
    }

    [Fact]
    public void QuitPanelAndEscapeFromEachScreen()
    {
        // Even an empty change gets a saved file with firstLaunch and showTutorial off, so Start
        // opens the main menu and not the first-launch flow.
        using (Game game = new Game().Seed(d => { }))
        {
            game.Start();
            game.Run("press MainMenuQuitPressed");
            Assert.True(game.Menu.quitGamePanel.activeSelf);
            game.Run("press MainMenuCloseQuitPanel");
            Assert.False(game.Menu.quitGamePanel.activeSelf);
            // Escape on the main menu itself opens the quit panel.
            game.Run("key Escape");
            Assert.True(game.Menu.quitGamePanel.activeSelf);

            // Each of these screens must hand control back to the main menu on Escape, both as
            // activeScreen and as the visible object.
            foreach (string button in new[] { "MainMenuPreferencesButtonClicked", "MainMenuCharacterClicked", "MainMenuPowersClicked", "mainSwitchToCreditsScreen", "mainScreenClickOnAchievements" })
            {
                game.Run("press " + button);
                Assert.NotEqual(game.Menu.mainMenuScreen, game.Menu.activeScreen);
                Assert.False(game.Menu.mainMenuScreen.activeSelf);
                game.Run("key Escape");
                Assert.Equal(game.Menu.mainMenuScreen, game.Menu.activeScreen);
                Assert.True(game.Menu.mainMenuScreen.activeSelf);
            }
        }
    }

    [Fact]
    public void CharactersBrowseUpgradeUnlockAndSelect()
    {
        // 150 gold pays for one upgrade but not two. 40 emeralds pay for the blacksmith. A high
        // score of 1200 earns the knight one white star.
        using (Game game = new Game().Seed(d => { d.totalGoldInPosession = 150; d.data5 = 40; d.thisCharacterHighScore[0] = 1200; }))
        {
            game.Start();
            game.Run("press MainMenuCharacterClicked");
            Assert.Equal(game.Translation(401), game.Text(game.Menu.characterNameText));
            Assert.Equal("STAR_WHITE", game.Sprite(game.Menu.characterStar1));
            Assert.Equal("STAR_GREY", game.Sprite(game.Menu.characterStar2));

            game.Run("press CharacterUpgradeButtonClicked"); // 100 of 150 gold
            Assert.Equal(1, game.Data.characterLevels[0]);
            game.Run("press CharacterUpgradeButtonClicked"); // 200: refused
            Assert.Equal(1, game.Data.characterLevels[0]);
            // 150 − 100 = 50 left, which is below the 200 the second upgrade costs, so the button
            // turns grey.
            Assert.Equal(50, game.Data.totalGoldInPosession);
            Assert.Equal("UPGRADE_BUTTON_GREY", game.Sprite(game.Menu.characterDescriptionUpgradeButtonSprite));

            // Left from the first character wraps around to the last one.
            game.Run("press CharacterMenuLeftButtonClick"); // around to the alchemist, bought with emeralds
            Assert.Equal(game.Translation(409), game.Text(game.Menu.characterNameText));
            // A right swipe steps back one character, to the blacksmith at index 7.
            game.Run("swipe right"); // the blacksmith
            Assert.Equal(game.Translation(408), game.Text(game.Menu.characterNameText));
            Assert.True(game.Menu.characterLockText.activeSelf);
            game.Run("press CharacterUnlockForEmeraldsButtonClicked");
            Assert.True(game.Menu.characterPurchaseConfirmationPanel.activeSelf);
            // Cancelling the confirmation must leave the character locked and the emeralds
            // untouched.
            game.Run("press CharacterUnlockForEmeraldsWasCancelled");
            Assert.False(game.Data.thisCharacterUnlocked[7]);
            game.Run("press CharacterUnlockForEmeraldsButtonClicked", "press CharacterUnlockForEmeraldsWasConfirmed");
            Assert.True(game.Data.thisCharacterUnlocked[7]);
            // The price comes from emeraldsToUnlockCharacters, so the check holds whatever that
            // table says.
            Assert.Equal(40 - game.Data.emeraldsToUnlockCharacters[7], game.Data.data5);

            game.Run("press CharacterScreenSelectButtonClicked");
            Assert.Equal(7, game.Data.characterSelected);
            Assert.Equal("CHARACTER_BLACKSMITH_0", game.Sprite(game.Menu.mainMenuCharacterSprite));
        }
    }

    [Fact]
    public void StarsInfoAndSkins()
    {
        // 1200 on the knight opens skin 2 but leaves skin 3 locked.
        using (Game game = new Game().Seed(d => d.thisCharacterHighScore[0] = 1200))
        {
            game.Start();
            game.Run("press MainMenuCharacterClicked", "press CharacterShowStarsInfoPanel");
            Assert.True(game.Menu.characterStarInfoPanel.activeSelf);
            game.Run("press CharacterCloseStarsInfoPanel", "press CharacterScreenSkinButtonClicked");
            Assert.Equal(game.Menu.skinsScreen, game.Menu.activeScreen);
            Assert.True(game.Menu.skinSprites[2].activeSelf);
            Assert.True(game.Menu.skinLockObjects[3].activeSelf);

            // Tapping a locked skin opens the star info panel, which explains how to earn it.
            game.Run("press SkinScreenTapOnScreen3");
            Assert.True(game.Menu.characterStarInfoPanel.activeSelf);
            // Choosing skin 2 and leaving both screens shows the knight's second skin on the main
            // menu.
            game.Run("press SkinScreenTapOnScreen2", "press SkinsScreenBackButonClicked", "key Escape");
            Assert.Equal("CHARACTER_KNIGHT_2", game.Sprite(game.Menu.mainMenuCharacterSprite));
        }
    }

    [Fact]
    public void PowersSelectUpToThreeUpgradeAndUnlock()
    {
        // Powers 0 to 3 are unlocked. 300 gold covers one 200 upgrade, and 10 emeralds cover
        // unlocking power 4.
        using (Game game = new Game().Seed(d => { d.totalGoldInPosession = 300; d.data5 = 10; for (int i = 0; i < 4; i++) d.thisPowerUnlocked[i] = true; }))
        {
            game.Start();
            game.Run("press MainMenuPowersClicked");
            // Selecting all four powers in turn keeps only the first three, because the fourth
            // selection is refused.
            for (int i = 0; i < 4; i++)
            {
                game.Run("press ClickOnPower" + i + "InMenu", "press PowersSelectThisPower");
            }
            Assert.Equal(new[] { 0, 1, 2 }, Array.FindAll(new[] { 0, 1, 2, 3 }, i => game.Data.thisPowerSelected[i]));
            // Pressing select on an already selected power deselects it.
            game.Run("press ClickOnPower1InMenu", "press PowersSelectThisPower");
            Assert.False(game.Data.thisPowerSelected[1]);

            // The upgrade applies to the power clicked last (power 1): 300 − 200 = 100.
            game.Run("press PowersUpgradeButtonPressed");
            Assert.Equal(1, game.Data.powersLevels[1]);
            Assert.Equal(100, game.Data.totalGoldInPosession);

            game.Run("press ClickOnPower4InMenu", "press PowerUnlockForEmeraldsButtonClicked");
            Assert.True(game.Menu.powerPurchaseConfirmationPanel.activeSelf);
            game.Run("press PowerUnlockForEmeraldsWasCancelled");
            Assert.False(game.Data.thisPowerUnlocked[4]);
            game.Run("press PowerUnlockForEmeraldsButtonClicked", "press PowerUnlockForEmeraldsWasConfirmed");
            Assert.True(game.Data.thisPowerUnlocked[4]);
            // Confirming the unlock spends all 10 emeralds.
            Assert.Equal(0, game.Data.data5);

            game.Run("key Escape");
            // Leaving the screen writes the selection into threePowersSelected with the values
            // asserted here. The main menu's second rune then shows power 2.
            Assert.Equal(new[] { 0, 2, 20 }, game.Data.threePowersSelected);
            Assert.Equal("POWER_2", game.Sprite(game.Menu.mainMenuRuneSprite2));
        }
    }

    [Fact]
    public void AchievementsAndPreferences()
    {
        // With achievement 0 unlocked, its progress text is hidden. Achievement 1's progress of 4
        // is shown against its target.
        using (Game game = new Game().Seed(d => { d.achievementProgress[1] = 4; d.achievementUnlocked[0] = true; }))
        {
            game.Start();
            game.Run("press mainScreenClickOnAchievements");
            Assert.Equal("4/" + game.Data.achievementTargetValue[1], game.Text(game.Menu.achievementsTexts[1]));
            Assert.False(game.Menu.achievementsTexts[0].GetComponent<MeshRenderer>().enabled);

            // Sound, music and show-card-names start on and the tutorial starts off, so one press
            // on each box flips all four.
            game.Run("key Escape", "press MainMenuPreferencesButtonClicked", "press PreferencesSoundBoxClicked", "press PreferencesMusicBoxClicked",
                "press PreferencesTutorialBoxClicked", "press PreferencesShowCardNamesBoxClicked");
            Assert.False(game.Data.sounIsOn);
            Assert.False(game.Data.musicIsOn);
            Assert.True(game.Data.showTutorial);
            Assert.Equal(0, game.Data.data3);
            Assert.Equal("SHOW_TUTORIAL_BOX_OFF", game.Sprite(game.Menu.preferencesSoundBox));
            Assert.False(game.Menu.menuMusic.activeSelf);
        }
    }

    [Fact]
    public void LanguageScreenSwitchesEveryText()
    {
        // The order of this array follows languageID, which is 10 + index. Only the Turkish
        // button's method is spelled with a capital B.
        string[] buttons = { "ENG", "RU", "FR", "GER", "PORT", "ITA", "SpaA", "PolA", "HindA", "KorA", "JapA", "ChiSimpA", "ChiTradA", "DutchA", "SwedA", "Turkish" };
        using (Game game = new Game().Seed(d => { }))
        {
            game.Start();
            game.Run("press MainMenuPreferencesButtonClicked", "press PreferencesChooseLanguageButtonClicked");
            for (int i = 0; i < buttons.Length; i++)
            {
                game.Run("press Language" + buttons[i] + (buttons[i] == "Turkish" ? "ButtonPressed" : "buttonPressed"));
                Assert.Equal(10 + i, game.Data.languageID);
                // Every language must have a non-empty translation for code 107.
                Assert.False(string.IsNullOrEmpty(game.Translation(107)));
            }
            // RU is index 1, so languageID 11. The label is compared with column 11 directly and
            // must differ from the English column 10.
            game.Run("press LanguageRUbuttonPressed", "press LanguageScreenBackButtonClicked", "key Escape");
            Assert.Equal(game.Menu.translationData.translationsArray[107, 11], game.Text(game.Menu.signInNameText));
            Assert.NotEqual(game.Menu.translationData.translationsArray[107, 10], game.Text(game.Menu.signInNameText));
            // Labels on other screens must also follow the language change, not only the main
            // menu.
            game.Run("press MainMenuPlayButtonPressed"); // the scene's labels too
            Assert.Equal(game.Translation(901), game.Text(game.Menu.dungeonNameTexts[0]));
            game.Run("key Escape", "press mainScreenClickOnAchievements");
            Assert.Equal(game.Translation(1009), game.Text(game.Menu.achievementsNames[8]));
        }
    }

    [Fact]
    public void DungeonScreensLockedTextsAndUnlockForEmeralds()
    {
        // 12 emeralds, to be checked against the price in emeraldsToUnlockDungeons[1].
        using (Game game = new Game().Seed(d => d.data5 = 12))
        {
            game.Start();
            game.Run("press MainMenuPlayButtonPressed");
            Assert.Equal(game.Menu.selectDungeonScreen, game.Menu.activeScreen);
            Assert.True(game.Menu.dungeonLockObjects[1].activeSelf);
            // A locked dungeon's description joins two translations with its price and requirement
            // numbers.
            Assert.Equal(game.Translation(412) + " 50 " + game.Translation(413) + " 1", game.Text(game.Menu.dungeonDescriptionTexts[1]));

            game.Run("swipe left");
            Assert.Equal(game.Menu.selectDungeonScreen2, game.Menu.activeScreen);
            // Previous goes to screen 1, next to screen 2, and a right swipe to screen 1 again.
            game.Run("press DungeonScreen2PreviousScreenPressed", "press DungeonScreenNextScreenPressed", "swipe right");
            Assert.Equal(game.Menu.selectDungeonScreen, game.Menu.activeScreen);

            // Cancelling leaves dungeon 2 locked. Approving unlocks it, removes its lock object
            // and subtracts its price.
            game.Run("press UnlockDungeon2ButtonPressed", "press ShowUnlockDungeonConfirmationWindow", "press DungeonUnlockCancelled");
            Assert.False(game.Data.thisDungeonUnlocked[1]);
            game.Run("press UnlockDungeon2ButtonPressed", "press ShowUnlockDungeonConfirmationWindow", "press DungeonUnlockApproved");
            Assert.True(game.Data.thisDungeonUnlocked[1]);
            Assert.Equal(12 - game.Data.emeraldsToUnlockDungeons[1], game.Data.data5);
            Assert.False(game.Menu.dungeonLockObjects[1].activeSelf);
        }
    }

    [Fact]
    public void StoreCreditsAndRatePanel()
    {
        // One emerald and 10 gold, enough for a single 2K-gold exchange.
        using (Game game = new Game().Seed(d => { d.data5 = 1; d.totalGoldInPosession = 10; }))
        {
            game.Start();
            game.Run("press MainMenuStore2IconClicked");
            // Opening the store must set up the IAP store controller.
            Assert.NotNull(IAP.m_StoreController);
            game.Run("press Buy2KGoldFor1Emerald", "press Buy2kGoldCancel");
            Assert.Equal(10, game.Data.totalGoldInPosession);
            // The exchange gives 10 + 2000 = 2010 gold for the last emerald. With no emeralds
            // left, its buy button turns grey.
            game.Run("press Buy2KGoldFor1Emerald", "press Buy2kGoldOK");
            Assert.Equal(2010, game.Data.totalGoldInPosession);
            Assert.Equal(0, game.Data.data5);
            Assert.Equal("UPGRADE_BUTTON_GREY", game.Sprite(game.Menu.storeBuyButtonSprites[3]));

            // Outside links are written to standard error as OpenURL lines, so the test captures
            // that stream to check them.
            Assert.Contains("OpenURL", CaptureStandardError(() => game.Run("press creditsMusic")));
            // The panel is opened by hand because the conditions that normally show it are not set
            // up here.
            game.Menu.rateTheGamePanel.SetActive(true);
            Assert.Contains("OpenURL: market://", CaptureStandardError(() => game.Run("press RatePanelYesButton")));
            Assert.False(game.Menu.rateTheGamePanel.activeSelf);
        }
    }

    [Fact]
    public void StoreProductsAreDeclinedUnlessTheTestAnswersPaid()
    {
        // Purchases are declined by default: neither the gold product nor the gold bonus changes
        // data, and no confirmation panel opens.
        using (Game game = new Game().Seed(d => { d.totalGoldInPosession = 10; d.data5 = 1; }))
        {
            game.Start();
            game.Run("press MainMenuStore2IconClicked", "press BuyProductID 10000_gold", "press BuyProductID constant_gold_bonus");
            Assert.Equal(10, game.Data.totalGoldInPosession);
            Assert.Equal(0, (int)game.Data.data2);
            Assert.False(game.Menu.purchaseConfirmationPanel.activeSelf);

            // From here on, the purchasing stub answers every purchase in this test as paid.
            UnityEngine.Purchasing.UnityPurchasing.AnswerPaidInThisTest();
            game.Run("press BuyProductID 10000_gold");
            // 10 + 10000 = 10010, shown with the coin sprite. The emerald product then gives 1 +
            // 50 = 51.
            Assert.Equal(10010, game.Data.totalGoldInPosession);
            Assert.Equal("10000", game.Text(game.Menu.purchaseText));
            Assert.Equal("COIN_1", game.Sprite(game.Menu.purchaseCurrencySprite));
            game.Run("press BuyProductID 50_emeralds");
            Assert.Equal(51, game.Data.data5);
            Assert.Equal("50", game.Text(game.Menu.purchaseText));
            Assert.True(game.Menu.purchaseConfirmationPanel.activeSelf);
            Assert.True(game.Menu.store2NoAdsButton.activeSelf);
            // Buying constant_gold_bonus hides the no-ads button and sets data2 to 1.
            game.Run("press BuyProductID constant_gold_bonus");
            Assert.False(game.Menu.store2NoAdsButton.activeSelf);

            // Starting again checks that the paid gold and data2 were saved.
            game.Start(); // saved
            Assert.Equal(10010, game.Data.totalGoldInPosession);
            Assert.Equal(1, (int)game.Data.data2);
        }
    }

    /// <summary>
    /// Swaps Console.Error for a string writer and puts the original back in finally, even if the
    /// action throws, then returns what was written.
    /// </summary>
    static string CaptureStandardError(Action action)
    {
        System.IO.TextWriter error = Console.Error;
        System.IO.StringWriter captured = new System.IO.StringWriter();
        Console.SetError(captured);
        try { action(); } finally { Console.SetError(error); }
        return captured.ToString();
    }

    [Fact]
    public void SignInLeaderboardsAndCloudSaves()
    {
        using (Game game = new Game().Seed(d => { }))
        {
            // The refuse value makes the next sign-in fail. It is cleared right after the press so
            // later sign-ins succeed.
            Environment.SetEnvironmentVariable("PLAY_GAMES_SIGN_IN", "refuse");
            game.Start();
            game.Run("press PlaySignInPressed");
            Environment.SetEnvironmentVariable("PLAY_GAMES_SIGN_IN", null);
            Assert.True(game.Menu.failedToLogInPanel.activeSelf);
            // Saving to the cloud while signed out asks the player to sign in first.
            game.Run("press FailedToLogInClosePanel", "press MainMenuPreferencesButtonClicked", "press PreferencesClickedOnSaveButton");
            Assert.True(game.Menu.preferencesLogInToSaveOrLoadPanel.activeSelf);

            // Ann sends 300 and Bob sends 120 to the board the dungeon 3 button shows, each signed
            // in under their own name.
            foreach (string player in new[] { "Ann", "Bob" })
            {
                Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER", player);
                game.Menu.playGame.SignIn();
                game.Menu.playGame.GameOverSendDataToLeaderboardAndGetResults(player == "Ann" ? 300 : 120, 3);
            }
            // With no player name set, the next sign-in reports the name "Player".
            Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER", null);
            game.Menu.playGame.SignOut();
            game.Run("key Escape", "press PlaySignInPressed");
            Assert.Equal("Player", game.Text(game.Menu.signInNameText));

            // Only Ann and Bob have scores, so the third row's name stays empty.
            game.Run("key Escape", "press Dungeon3LeaderboardButton", "press LeaderboardDailyButtonPressed");
            Assert.Equal("#1", game.Text(game.Menu.gameOverRankings15[0]));
            Assert.Equal("Ann", game.Text(game.Menu.gameOverNames15[0]));
            Assert.Equal("120", game.Text(game.Menu.gameOverScores15[1]));
            Assert.Equal("", game.Text(game.Menu.gameOverNames15[2]));
            game.Run("press LeaderboardWeeklyButtonPressed");
            Assert.Equal("Bob", game.Text(game.Menu.gameOverNames15[1]));

            // Saving while signed in shows translation 711. Then gold is changed after the save.
            game.Run("press LeaderboardScreenBackButton", "key Escape", "press MainMenuPreferencesButtonClicked", "press PreferencesClickedOnSaveButton");
            Assert.Equal(game.Translation(711), game.Text(game.Menu.preferencesSuccessOrFailureText));
            game.Data.totalGoldInPosession = 99999;
            // Loading shows translation 713 and brings back the saved gold, replacing the 99999
            // set after the save.
            game.Run("press PreferencesCloseSaveOrLoadMessagePanel", "press PreferencesClickOnSaveOrLoadButton");
            Assert.Equal(game.Translation(713), game.Text(game.Menu.preferencesSuccessOrFailureText));
            Assert.NotEqual(99999, game.Data.totalGoldInPosession);

            // Signing out from the main menu resets the label to translation 107.
            game.Run("key Escape", "press PlaySignInPressed", "press MainMenuSignOutButtonPressed");
            Assert.False(game.Menu.playGame.isPlayerSignedIn);
            Assert.Equal(game.Translation(107), game.Text(game.Menu.signInNameText));
        }
    }
}
