// Entering a dungeon: the battle screen and its board of cards, as LevelControl.StartOrRestart and
// Graphics1 build them, driven through the Player's commands.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a game, gets onto a dungeon's battle board and checks the card data in
/// LevelControl's logicData against the card objects in Graphics1.cardsGameObjectList, the texts
/// they show and the lines that "show" prints. Most tests enter through EnterDungeon, which seeds
/// the saved data before Start, seeds UnityEngine.Random with the level number and presses that
/// dungeon's menu button. The others start from a fresh Game for the first-launch tutorial, seed
/// one power, or take MoveTests.EmptyBoard for moves against placed enemies. CardObjectOf and
/// MainSprite lead from a CardData to its one card object and that object's sprite name. This lets
/// a test check that a change in the logic reached the graphics.
/// </summary>
public class BoardTests
{
    /// <summary>
    /// The array is indexed by level, so slot 0 stays null because dungeons are numbered from 1.
    /// The names are used as they stand.
    /// </summary>
    static readonly string[] dungeonButtons =
    {
        null, "DungeonClickOnDungeon1", "DungeonClickOnDungeon2", "DungeonClickOnDungeon3", "DungeonClickOnDungeon4",
        "DungeonClickOnDungeon5", "DungeonClickOnDungeon44", "DungeonClickOnDungeon7", "DungeonClickOnDungeon8", "DungeonClickOnDungeon9"
    };

    // a player past the first launch, with every dungeon unlocked, enters this dungeon
    internal static Game EnterDungeon(int level, int characterID = 0, int languageID = 0)
    {
        // Seed edits the saved data before game.Start reads it. Setting characterLevels to 2 is
        // what the first theory adds to base health, so a base of 10 is expected as 12.
        Game game = new Game().Seed(data =>
        {
            data.thisDungeonUnlocked = Enumerable.Repeat(true, GameAndCharacterData.numberOfDungeons).ToArray();
            data.thisCharacterUnlocked[characterID] = true;
            data.characterSelected = characterID;
            data.characterLevels[characterID] = 2;
            // Only a positive languageID is written, together with languageWasChangedInMenuBefore,
            // so 0 leaves the language fields of the data as they were. The long-press test passes
            // 13.
            if (languageID > 0)
            {
                data.languageWasChangedInMenuBefore = true;
                data.languageID = languageID;
            }
        });
        game.Start();
        // Seeding after game.Start and before the button press means that random numbers drawn
        // during start-up don't shift what the dungeon deals.
        UnityEngine.Random.InitState(level);
        game.Run("press " + dungeonButtons[level]);
        return game;
    }

    static LevelControl Level(Game game) { return game.Menu.levelControl; }

    /// <summary>
    /// Single also checks the mapping is one to one: it throws if no card object, or more than one,
    /// holds this CardData.
    /// </summary>
    static CardGraphics CardObjectOf(CardData cardData)
    {
        return Graphics1.cardsGameObjectList.Select(c => c.GetComponent<CardGraphics>()).Single(c => c.thisCardData == cardData);
    }

    /// <summary>
    /// This is the sprite name on the card object's mainSprite child, which is how a test sees
    /// which card or state is drawn.
    /// </summary>
    static string MainSprite(CardData cardData)
    {
        return CardObjectOf(cardData).mainSprite.GetComponent<SpriteRenderer>().sprite.name;
    }

    /// <summary>
    /// Each row gives the dungeon, the characterID seeded as selected, and the character card the
    /// board is expected to hold. The expected character doesn't follow characterID alone: id 2
    /// expects VIKING in dungeon 1, KNIGHT in 8 and MAGE in 9.
    /// </summary>
    [Theory]
    [InlineData(1, 2, CARDS.CardSubType.CHARACTER_VIKING)]
    [InlineData(2, 0, CARDS.CardSubType.CHARACTER_KNIGHT)]
    [InlineData(3, 1, CARDS.CardSubType.CHARACTER_MAGE)]
    [InlineData(4, 3, CARDS.CardSubType.CHARACTER_ROGUE)]
    [InlineData(5, 4, CARDS.CardSubType.CHARACTER_VAMPIRE)]
    [InlineData(6, 5, CARDS.CardSubType.CHARACTER_CACTUS)]
    [InlineData(7, 6, CARDS.CardSubType.CHARACTER_THIEF)]
    [InlineData(8, 2, CARDS.CardSubType.CHARACTER_KNIGHT)]
    [InlineData(9, 2, CARDS.CardSubType.CHARACTER_MAGE)]
    public void EachDungeonOpensItsBoardWithTheCharacterAndTheLevelsCards(int level, int characterID, CARDS.CardSubType character)
    {
        using (Game game = EnterDungeon(level, characterID))
        {
            string shown = game.Run("show");
            LogicData logicData = Level(game).logicData;
            // Dungeon 6 is the only 4 by 4 board, so 16 card objects are expected there and 9
            // everywhere else.
            int width = level == 6 ? 4 : 3;

            Assert.Same(game.Menu.battleScreen, game.Menu.activeScreen);
            Assert.Equal(width, logicData.rowWidth);
            Assert.Equal(width * width, Graphics1.cardsGameObjectList.Count);

            // The character sits at [1,1] on a 3 by 3 board, its centre, and at [2,1] on a 4 by 4
            // board.
            CardData characterCard = logicData.cardsDataArray[width == 4 ? 2 : 1, 1];
            Assert.Same(logicData.characterCardData, characterCard);
            Assert.Equal(character, characterCard.cardSubType);
            int id = game.Menu.GetCharacterIdBySybType(character);
            // The expected health is the base health from the data plus the level seeded by
            // EnterDungeon.
            int health = game.Menu.gameAndCharacterData.characterREALBaseHealth[id] + game.Menu.gameAndCharacterData.characterLevels[id];
            Assert.Equal(health, characterCard.health);

            LevelsData levelsData = Level(game).levelsData;
            CARDS.CardSubType[] deck = levelsData.GetAnArrayOfAvailableCardSubtypesForThisLevel(level);
            int difficulty = levelsData.GetStartingDifficultyBasedOnGameLevel(level);
            foreach (CardData card in logicData.cardsDataArray)
            {
                if (card == characterCard) continue;
                // what the start's own changes may make of a dealt card
                Assert.True(deck.Contains(card.cardSubType) || card.cardType == CARDS.CardType.RARE_BONUS || card.cardSubType.ToString().EndsWith("_2"),
                    card.cardSubType + " is not dealt in dungeon " + level);
                // The band is 0.6 to 1.4 times the starting difficulty with 1 to spare on each
                // side, so a difficulty of 5 allows levels 2 to 8.
                Assert.InRange(card.cardLevel, difficulty * 0.6f - 1, difficulty * 1.4f + 1);
                if (card.cardType == CARDS.CardType.ENEMY)
                {
                    // An enemy of cardLevel 3 may start with 1 to 7 health.
                    Assert.InRange(card.health, 1, card.cardLevel * 2 + 1);
                }
                // StartsWith rather than Equal lets the sprite name carry a state after the
                // subtype.
                Assert.StartsWith(card.cardSubType.ToString(), MainSprite(card)); // and its state: BOMB_5
            }

            int multiplier = levelsData.GetMaxMultiplierBasedOnGameLevel(level);
            Assert.Contains("battle gold: 0 x" + multiplier, shown);
            Assert.Contains(character + "_0 healthText=" + health, shown);
            // Board rows are the lines that "show" indents by two spaces, so there is one such
            // line per row: 3 or 4.
            Assert.Equal(width, shown.Split('\n').Count(line => line.StartsWith("  ")));
        }
    }

    [Theory]
    [InlineData(1, CARDS.CardSubType.RUBY)]
    [InlineData(6, CARDS.CardSubType.SAPPHIRE)]
    public void CoinsInALineTurnIntoGemsAndOldSkeletonsSideBySideGrow(int level, CARDS.CardSubType gem)
    {
        // Dungeon 1 is expected to turn coins into RUBY and dungeon 6 into SAPPHIRE, so the same
        // check runs on a 3 by 3 and a 4 by 4 board.
        using (Game game = EnterDungeon(level))
        {
            LogicData logicData = Level(game).logicData;
            CardData[,] board = logicData.cardsDataArray;
            int last = logicData.rowWidth - 1;
            long progress = game.Menu.gameAndCharacterData.achievementProgress.Sum();
            // The whole last column becomes COIN_1 cards worth 4 each, and two SKELETON_OLD cards
            // with 3 and 5 health are placed side by side in column 0, rows 0 and 1.
            for (int row = 0; row <= last; row++)
            {
                Level(game).logicNewCard.ChangeCardAtThisLocation(row, last, CARDS.CardType.COIN, CARDS.CardSubType.COIN_1, 4, false);
            }
            Level(game).logicNewCard.ChangeCardAtThisLocation(0, 0, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON_OLD, 3, false);
            Level(game).logicNewCard.ChangeCardAtThisLocation(1, 0, CARDS.CardType.ENEMY, CARDS.CardSubType.SKELETON_OLD, 5, false);

            // The match check is called directly rather than through a move, and its effects are
            // read after "wait 1".
            game.Menu.GetComponent<LogicCheckForThreeCoinsInARow>().CheckForMatchingRowsAndColumns();
            game.Run("wait 1");

            for (int row = 0; row <= last; row++)
            {
                Assert.Equal(gem, board[row, last].cardSubType);
                Assert.Equal(CARDS.CardType.RARE_BONUS, board[row, last].cardType);
                // Each coin of 4 is expected to become a gem of 8, both in the data and in the
                // card's bonus text.
                Assert.Equal(8, board[row, last].bonus);
                Assert.Equal(gem.ToString(), MainSprite(board[row, last]));
                Assert.Equal("8", game.Text(CardObjectOf(board[row, last]).bonusText));
            }
            // The sum of achievementProgress rises by exactly 1 for the one matched line, not once
            // for each coin.
            Assert.Equal(progress + 1, game.Menu.gameAndCharacterData.achievementProgress.Sum());

            Assert.Equal(CARDS.CardSubType.SKELETON_OLD_2, board[0, 0].cardSubType);
            // Both skeletons double, 3 to 6 and 5 to 10, and each becomes SKELETON_OLD_2.
            Assert.Equal(new[] { 6, 10 }, new[] { board[0, 0].health, board[1, 0].health });
            Assert.Equal("SKELETON_OLD_2", MainSprite(board[1, 0]));
            Assert.Equal("10", game.Text(CardObjectOf(board[1, 0]).healthText));
        }
    }

    [Fact]
    public void FirstLaunchGoesIntoDungeonOneWithTheTutorialThroughItsSixSlides()
    {
        // No Seed is used, so the game sees a first launch and is expected, after "wait 3", to be
        // in dungeon 1 with the tutorial running.
        using (Game game = new Game())
        {
            game.Start();
            game.Run("wait 3");
            Assert.Same(game.Menu.battleScreen, game.Menu.activeScreen);
            Assert.Equal(1, Level(game).currentLevel);
            Assert.Equal(LevelControl.GameState.TUTORIAL, Level(game).gameState);
            Assert.Equal(9, Graphics1.cardsGameObjectList.Count);

            // Each slide must be on screen alone: slide N is shown and slide N+1 is not, until OK
            // is pressed.
            for (int slide = 0; slide < 6; slide++)
            {
                string shown = game.Run("show");
                Assert.Contains("tutorialSlidePrefab" + slide + "(Clone)", shown);
                Assert.DoesNotContain("tutorialSlidePrefab" + (slide + 1) + "(Clone)", shown);
                game.Run("press TutorialClickOnOKButton");
            }

            string board = game.Run("show");
            Assert.DoesNotContain("tutorialSlidePrefab", board);
            Assert.Equal(LevelControl.GameState.WAITING, Level(game).gameState);
            // Single requires exactly one line to mention CHARACTER_KNIGHT, so the arrows can be
            // looked for on that line alone.
            string characterLine = board.Split('\n').Single(line => line.Contains("CHARACTER_KNIGHT"));
            foreach (string arrow in new[] { "arrowUp", "arrowRight", "arrowDown", "arrowLeft" })
            {
                Assert.Contains(arrow + "=TUTORIAL_ARROW", characterLine);
            }
            // Once the character's line is removed, no other line may mention an arrow. After
            // "wait 2" no arrow is left anywhere.
            Assert.DoesNotContain("arrow", board.Replace(characterLine, ""));
            Assert.DoesNotContain("arrow", game.Run("wait 2", "show"));
            // A "press" with no button name is expected to answer with a message rather than fail.
            Assert.StartsWith("missing argument: press", game.Run("press"));
        }
    }

    [Fact]
    public void LongPressOnACardShowsItsNameAndDescriptionInTheChosenLanguage()
    {
        // Language 13 is seeded, and the card at row 0, column 2 is held.
        using (Game game = EnterDungeon(1, 0, 13))
        {
            game.Run("hold 0 2");

            CardData card = Level(game).logicData.cardsDataArray[0, 2];
            TransltionData texts = game.Menu.translationData;
            // A card's texts are the translation rows named after its subtype and subtype +
            // "_DESCRIPTION", read in the language's column, 13.
            string name = texts.translationsArray[texts.GetIDBasedOnThisName(card.cardSubType.ToString()), 13];
            string description = texts.translationsArray[texts.GetIDBasedOnThisName(card.cardSubType + "_DESCRIPTION"), 13];
            Assert.True(game.Menu.cardInfoPanel.activeSelf);
            Assert.NotEqual(texts.translationsArray[1160, 13], name);
            Assert.NotEqual(texts.translationsArray[1160, 13], description);
            Assert.Equal(name, game.Text(game.Menu.cardInfoPanelNameText));
            string[] descriptionLines = game.Text(game.Menu.cardInfoPanelDescriptionText).Split('\n');
            // Wrapping only turns spaces into line breaks, so joining the lines with spaces gives
            // back the description. No line may be empty or longer than the panel's limit.
            Assert.Equal(description, string.Join(" ", descriptionLines)); // wrapped to the panel
            Assert.All(descriptionLines, line => Assert.InRange(line.Length, 1, game.Menu.cardInfoPanelDescriptionText.GetComponent<Wrapping>().maxNumberOfSymbolsInALine));
            Assert.Equal(name, game.Text(CardObjectOf(card).nameText));
            GameObject descriptionText = game.Menu.cardInfoPanelDescriptionText;
            // Wrap writes raw text into the panel's TextMesh, then switches the object off and on
            // so that the text is wrapped again on enabling, and returns what is shown.
            string Wrap(string text)
            {
                descriptionText.GetComponent<TextMesh>().text = text;
                descriptionText.SetActive(false);
                descriptionText.SetActive(true);
                return game.Text(descriptionText);
            }
            string wrapped = game.Text(descriptionText);
            Assert.Equal(wrapped, Wrap(wrapped)); // enabled again, the same lines

            // a first word as long as a line, the line-break marker; in Japanese (20) one character after another
            Assert.Equal(new string('a', 28) + "\nb c\nd", Wrap(new string('a', 28) + " b c \\n d"));
            game.Data.languageID = 20; // 28 / 1.65: 16 characters a line
            // In language 20, "bc" is split with no space because characters are placed one by
            // one, so 16 a's fill the first line and "bc" begins the next.
            Assert.Equal(new string('a', 16) + "\nbc\nd", Wrap(new string('a', 16) + "bc\\nd"));

            game.Run("press cardInfoPanelClose");
            Assert.False(game.Menu.cardInfoPanel.activeSelf);
        }
    }

    [Fact]
    public void BackButtonAndEscapeAskBeforeLeavingAndYesLeavesNoCardBehind()
    {
        using (Game game = EnterDungeon(2))
        {
            // The Escape key and the on-screen back button must both open the same quit panel.
            // "No" closes it and keeps the battle screen.
            game.Run("key Escape");
            Assert.True(game.Menu.quitLevelPanel.activeSelf);
            game.Run("press BattleQuitPanelNo");
            Assert.False(game.Menu.quitLevelPanel.activeSelf);
            Assert.Same(game.Menu.battleScreen, game.Menu.activeScreen);

            game.Run("press BackButtonInBattleModePressed");
            Assert.True(game.Menu.quitLevelPanel.activeSelf);
            string shown = game.Run("press BattleQuitPanelYes", "show");
            Assert.StartsWith("screen: mainMenuScreen", shown);
            // Both checks are needed: the list could be emptied while tagged card objects stay
            // active in the scene, or the other way round.
            Assert.Empty(Graphics1.cardsGameObjectList);
            Assert.Empty(GameObject.FindGameObjectsWithTag("CardObject"));
        }
    }

    [Fact]
    public void PowerInfoButtonShowsThePanelWhileTheSelectedPowersRecharge()
    {
        // Power 3 is the only power both unlocked and selected, so exactly one battle power icon
        // is expected.
        using (Game game = new Game().Seed(data => data.thisPowerSelected[3] = data.thisPowerUnlocked[3] = true))
        {
            game.Start();
            game.Run("press DungeonClickOnDungeon1");
            LogicPowers logicPowers = Level(game).logicPowers;
            POWERS powers = game.Menu.powers;

            Assert.Equal(1, logicPowers.numberOfSelectedPowers);
            Assert.Equal(powers.GetSpriteById(3).name, game.Sprite(logicPowers.battlePowerIcons[0]));
            // The icon first shows power 3's recharge time at level 0 as its text.
            Assert.Equal(powers.GetRechargeTimeByIDAndLevel(3, 0).ToString(), game.Text(logicPowers.battlePowerIcons[0]));
            Assert.False(logicPowers.battlePowerIcons[1].activeSelf);
            // With one power selected, the info button is expected at x = -1.52 + 0.44 = -1.08, to
            // three decimals.
            Assert.Equal(-1.52f + 0.44f, game.Menu.battlePowerInfoButton.GetComponent<Transform>().position.x, 3);

            Assert.False(game.Menu.battlePowerInfoPanel.activeSelf);
            game.Run("press BattlePowerInfoButtonClicked");
            Assert.True(game.Menu.battlePowerInfoPanel.activeSelf);
            // The info panel opens while the top panel with gold and powers stays active.
            Assert.True(game.Menu.battleTopPanelWithGoldAndPowers.activeSelf);
        }
    }

    [Fact]
    public void KilledEnemiesTurnInPlaceIntoWhatTheyCarryAndAGoblinIntoItsLoot()
    {
        using (Game game = MoveTests.EmptyBoard(0, 2))
        {
            CardData character = MoveTests.Character(game);
            // An attack of 20 is well above the health of the enemies placed below (7 and 4), so
            // each dies in one move.
            character.mainWeaponAttackValue = 20;
            character.weaponSubTypeInPosession = CARDS.CardSubType.SWORD1;
            CardData bat = MoveTests.Put(game, 1, 2, CARDS.CardSubType.BAT_WITH_BOMB, 7);
            bat.currentEffect = CardData.CardCurrentEffect.POISONED;
            MoveTests.Move(game, "key RightArrow");
            // Assert.Same shows that the bat turns in place: the same CardData stays at the same
            // cell and keeps its health of 7 as a BOMB trap, with the poison cleared.
            Assert.Same(bat, MoveTests.At(game, 1, 2));
            Assert.Equal((CARDS.CardType.TRAP, CARDS.CardSubType.BOMB, 7), (bat.cardType, bat.cardSubType, bat.health));
            Assert.Equal(CardData.CardCurrentEffect.NULL, bat.currentEffect);
            Assert.Equal("BOMB_" + bat.bombTimer, MainSprite(bat));

            CardData goblin = MoveTests.Put(game, 0, 1, CARDS.CardSubType.GOBLIN, 4);
            goblin.goblinsGold = 6;
            MoveTests.Move(game, "key UpArrow");
            // The goblin's coin is worth its health plus the gold it carried: 4 + 6 = 10.
            Assert.Equal((CARDS.CardSubType.COIN_1, 4 + 6), (goblin.cardSubType, goblin.bonus));
            Assert.Equal("10", game.Text(CardObjectOf(goblin).bonusText));
        }
    }

    [Fact]
    public void FourByFourStartFillsEveryCellOnItsOwnPlace()
    {
        using (Game game = EnterDungeon(6))
        {
            CardData[,] board = Level(game).logicData.cardsDataArray;
            Assert.IsType<LogicNewCard_4_4>(Level(game).logicNewCard);
            for (int row = 0; row < 4; row++)
            {
                for (int column = 0; column < 4; column++)
                {
                    // Every cell's CardData must carry its own row and column, and none may be
                    // left NULL.
                    Assert.Equal((row, column), (board[row, column].row, board[row, column].column));
                    Assert.NotEqual(CARDS.CardType.NULL, board[row, column].cardType);
                    // CHARACTER appears only at [2,1], the character cell of a 4 by 4 board.
                    Assert.Equal(row == 2 && column == 1, board[row, column].cardType == CARDS.CardType.CHARACTER);
                }
            }

            Transform[] cardObjects = Graphics1.cardsGameObjectList.Select(c => c.GetComponent<Transform>()).ToArray();
            // The 16 card objects are expected at 16 distinct spots in 4 distinct columns of x,
            // each scaled to 0.75.
            Assert.Equal(16, cardObjects.Select(t => (t.position.x, t.position.y)).Distinct().Count());
            Assert.Equal(4, cardObjects.Select(t => t.position.x).Distinct().Count());
            Assert.All(cardObjects, t => Assert.Equal(0.75f, t.localScale.x));
            Transform character = CardObjectOf(Level(game).logicData.characterCardData).GetComponent<Transform>();
            Transform above = CardObjectOf(board[1, 1]).GetComponent<Transform>();
            // The card at [1,1], one row above the character's [2,1], must be drawn higher, so a
            // smaller row index means a larger y.
            Assert.True(above.position.y > character.position.y);
        }
    }

    [Fact]
    public void CardsDealtLaterAreStronger()
    {
        using (Game game = EnterDungeon(3))
        {
            LevelControl level = Level(game);
            int difficulty = level.levelsData.GetStartingDifficultyBasedOnGameLevel(3);
            // Setting the character's age to 100 steps stands in for a long run, and the same cell
            // is then dealt anew 20 times.
            level.logicData.characterCardData.thisCardAgeInSteps = 100;
            int sum = 0;
            for (int i = 0; i < 20; i++)
            {
                level.logicNewCard.ChangeCardAtThisLocation(0, 0, CARDS.CardType.NULL, CARDS.CardSubType.NULL, 0, false);
                sum += level.logicData.cardsDataArray[0, 0].cardLevel;
            }
            // sum / 20 is integer division, so with a difficulty of 4 the average, rounded down,
            // must reach at least 9.
            Assert.True(sum / 20 > difficulty * 2, "average level " + sum / 20);
        }
    }
}
