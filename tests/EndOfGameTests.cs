// After each move and at the end of a game: rooms, powers, achievements, unlocks, leaderboards and ads.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own Game through the BoardTests or MoveTests helpers and disposes it at the
/// end. Game.Dispose fails the test on any exception the game threw and deletes the save folder.
/// </summary>
public class EndOfGameTests
{
    static LevelControl Level(Game game) { return game.Menu.levelControl; }

    // the character dies with this score, as LevelControl's death check ends a game
    static void DieWithScore(Game game, int score)
    {
        LevelControl levelControl = Level(game);
        // The score goes into the level's gold counter before GameOver, because the game-over
        // panels read it from there.
        levelControl.goldRecievedOnThisLevel.Variable = score;
        // Health 0 makes GameOver take the death path and not end the level some other way.
        levelControl.logicData.characterCardData.health = 0;
        levelControl.GameOver();
        // Time passes after GameOver so the panels it brings up are in place before the caller
        // checks them.
        game.Run("wait 3");
    }

    [Fact]
    public void GameInDungeonThreeSendsTheScoreWhenSignedInOrAsksToSignInFirst()
    {
        using (Game game = BoardTests.EnterDungeon(3))
        {
            // The sign-in takes the player's name from this variable. Clearing it afterwards makes
            // later sign-ins report the name "Player".
            Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER", "Rival");
            game.Menu.playGame.SignIn();
            // Rival's 500 goes on the board for dungeon 3, so the dying player's 120 lands in
            // second place.
            game.Menu.playGame.GameOverSendDataToLeaderboardAndGetResults(500, 3);
            game.Menu.playGame.SignOut();
            Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER", null);

            DieWithScore(game, 120);
            Assert.True(game.Menu.gameOverWithScorePanel.activeSelf);
            Assert.Equal("120", game.Text(game.Menu.gameOverWithScoreScoreText));
            Assert.Equal(game.Translation(115), game.Text(game.Menu.gameOverPreviousHighScoreText1)); // a new high score
            // While signed out, the player is asked to sign in instead of seeing the leaderboard.
            Assert.True(game.Menu.LogInPanel.activeSelf);
            Assert.False(game.Menu.LeaderboardPanel.activeSelf);

            // Signing in from that panel sends the waiting score and opens the leaderboard.
            game.Run("press TryToSignInToGoogle");
            Assert.True(game.Menu.LeaderboardPanel.activeSelf);
            // Only two scores exist, so the third rank stays blank.
            Assert.Equal(new[] { "#1", "#2", "" }, game.Menu.gameOverRankings.Take(3).Select(game.Text));
            Assert.Equal(new[] { "Rival", "Player" }, game.Menu.gameOverNames.Take(2).Select(game.Text));
            Assert.Equal("120", game.Text(game.Menu.gameOverScores[1]));
            // The player's own row is coloured differently from the rival's.
            Assert.NotEqual(game.Menu.gameOverNames[0].GetComponent<TextMesh>().color, game.Menu.gameOverNames[1].GetComponent<TextMesh>().color);

            game.Data.thisDungeonHighScore[2] = 120; // as that game's moves set it
            game.Run("press GameOverRestartLevel");
            DieWithScore(game, 30);
            // After the restart, 30 is below the stored 120, so the text shows the previous high
            // score and not the new-high-score text.
            Assert.Equal(game.Translation(114) + " 120", game.Text(game.Menu.gameOverPreviousHighScoreText1)); // the restarted game's high score
            // The player is still signed in, so the leaderboard opens directly.
            Assert.True(game.Menu.LeaderboardPanel.activeSelf);

            // the service's session ran out and the score is refused: it is still being sent
            GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
            game.Run("press GameOverRestartLevel");
            DieWithScore(game, 40);
            // The score of 40 stays on the sending panel instead of opening the hidden-account
            // panel.
            Assert.True(game.Menu.SendingScorePanel.activeSelf);
            Assert.False(game.Menu.hiddenAccountPanel.activeSelf);
        }
    }

    [Fact]
    public void AdsOfferAfterAGameAddsItsReward()
    {
        using (Game game = BoardTests.EnterDungeon(1))
        {
            // Total gold earned and gold held are set so the offer shows and the reward can be
            // checked against known numbers.
            game.Data.totalGoldEarned = 1000;
            game.Data.totalGoldInPosession = 40;
            DieWithScore(game, 60);
            Assert.True(game.Menu.gameOverPanel.activeSelf);
            Assert.True(game.Menu.adsPanel.activeSelf);
            // The offer shows a reward of 200 gold.
            Assert.Equal("200", game.Text(game.Menu.adsGoldText));

            game.Run("press adsButtonShowClicked");
            // 240 is the seeded 40 plus the offered 200.
            Assert.Equal(240, game.Data.totalGoldInPosession);
            // After watching, the thank-you group replaces the offer group.
            Assert.True(game.Menu.adsThankYouGroup.activeSelf);
            Assert.False(game.Menu.adsOfferGroup.activeSelf);
        }
    }

    [Fact]
    public void RatePanelShowsOnceAfterARestartWhenItsConditionsHold()
    {
        // Marks the internet as reachable, which the rate panel needs. The finally block clears it
        // for the tests that follow.
        Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABLE", "1");
        try
        {
            using (Game game = BoardTests.EnterDungeon(2))
            {
                // Enough lifetime gold for the rate panel. The score of one game decides the rest.
                game.Data.totalGoldEarned = 8000;
                DieWithScore(game, 300);
                game.Run("press GameOverRestartLevel");
                Assert.False(game.Menu.rateTheGamePanel.activeSelf); // too little gold in the game
                DieWithScore(game, 500);
                game.Run("press GameOverRestartLevel");
                Assert.True(game.Menu.rateTheGamePanel.activeSelf);
                // While the rate panel is open, the level waits.
                Assert.Equal(LevelControl.GameState.WAITING, Level(game).gameState);
                game.Run("press RatePanelNoButton");
                Assert.False(game.Menu.rateTheGamePanel.activeSelf);
                DieWithScore(game, 500);
                game.Run("press GameOverRestartLevel");
                Assert.False(game.Menu.rateTheGamePanel.activeSelf); // shown once
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABLE", null);
        }
    }

    [Fact]
    public void AchievementsProgressOverGamesAndShowOnTheirScreen()
    {
        using (Game game = BoardTests.EnterDungeon(1))
        {
            // 150 earned passes the 100-gold achievement. The game's 30 counts toward the
            // one-battle gold achievement.
            game.Data.totalGoldEarned = 150;
            DieWithScore(game, 30);
            // Quitting to the menu and opening the achievements screen shows the progress the game
            // saved.
            game.Run("press GameOverQuitToMenu", "press mainScreenClickOnAchievements");
            Assert.True(game.Data.achievementUnlocked[0]); // a battle played
            Assert.Equal("SHOW_TUTORIAL_BOX_ON", game.Sprite(game.Menu.achievementsBoxes[0]));
            // One battle played counts as 1 of 10.
            Assert.Equal("1/10", game.Text(game.Menu.achievementsTexts[1]));
            Assert.True(game.Data.achievementUnlocked[2]); // 100 gold earned
            Assert.Equal("30/" + game.Data.achievementTargetValue[5], game.Text(game.Menu.achievementsTexts[5])); // gold in one battle
            // Two achievements are unlocked out of the nine counted.
            Assert.Equal("2 / 9", game.Text(game.Menu.achievementsCounterText));
        }
    }

    // an empty board around the character, with this power selected for the battle
    static Game BoardWithPower(params int[] powerIDs)
    {
        Game game = BoardTests.EnterDungeon(1);
        // Each power is unlocked and selected before the restart, which deals a new battle with
        // the selected powers on the icons.
        foreach (int powerID in powerIDs)
        {
            game.Data.thisPowerUnlocked[powerID] = true;
            game.Data.thisPowerSelected[powerID] = true;
        }
        game.Run("press GameOverRestartLevel");
        // After the restart every cell around the character is emptied.
        MoveTests.Fill(game, CARDS.CardSubType.EMPTY);
        // the cards dealt after a move are empty too
        game.Menu.levelControl.cards.subTypesOfThisLevel = new System.Collections.Generic.Dictionary<CARDS.CardType, System.Collections.Generic.List<CARDS.CardSubType>>
        {
            { CARDS.CardType.RARE_BONUS, new System.Collections.Generic.List<CARDS.CardSubType> { CARDS.CardSubType.EMPTY } }
        };
        // The caller owns the game and must dispose of it.
        return game;
    }

    /// <summary>
    /// The slot is an index into the battle power icons, not a power ID.
    /// </summary>
    static PowerData Power(Game game, int slot) { return game.Menu.levelControl.logicPowers.battlePowerIcons[slot].GetComponent<PowerData>(); }

    [Fact]
    public void PortalLeadsToARoomWithItsCardsAndItsNameOnTheCharacter()
    {
        using (Game game = MoveTests.EmptyBoard())
        {
            // A portal is put directly above the character, so one Up move steps onto it.
            MoveTests.Put(game, 0, 1, CARDS.CardSubType.PORTAL, 0);
            game.Run("key UpArrow");
            CardData character = MoveTests.Character(game);
            // Every card except the character is non-empty, which shows the portal dealt a new
            // room over the empty board.
            Assert.All(game.Menu.levelControl.logicData.cardsDataArray.Cast<CardData>().Where(c => c != character),
                c => Assert.NotEqual(CARDS.CardSubType.EMPTY, c.cardSubType));
            CardGraphics characterObject = Graphics1.cardsGameObjectList.Select(c => c.GetComponent<CardGraphics>()).Single(c => c.thisCardData == character);
            Assert.True(characterObject.messageText.activeSelf);
            // The room's name on the character is one of the five translations from 1701 to 1705.
            Assert.Contains(game.Text(characterObject.messageText), Enumerable.Range(1701, 5).Select(game.Translation));
            // After the room change the level waits for the next move again.
            Assert.Equal(LevelControl.GameState.WAITING, game.Menu.levelControl.gameState);
        }
    }

    /// <summary>
    /// These are the active powers. Power 1, which is passive, and powers 5 and 8, which need a
    /// target, have their own tests.
    /// </summary>
    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(6)]
    [InlineData(7)]
    public void EachActivePowerRechargesMoveByMoveThenActs(int powerID)
    {
        using (Game game = BoardWithPower(powerID))
        {
            CardData character = MoveTests.Character(game);
            // A skeleton with 5 health at (2,2) is the target for the powers that act on an enemy.
            CardData enemy = MoveTests.Put(game, 2, 2, CARDS.CardSubType.SKELETON, 5);
            // Health 2 and attack 4 are known bases, so each power's effect can be checked as base
            // plus or minus powerStrength.
            character.health = 2;
            character.mainWeaponAttackValue = 4;
            character.weaponSubTypeInPosession = CARDS.CardSubType.SWORD1;
            PowerData power = Power(game, 0);
            int rechargeTime = power.rechargeTime;

            MoveTests.Move(game, "key UpArrow");
            // A move without a fight lowers the timer by one and leaves health as it was.
            Assert.Equal(rechargeTime - 1, power.currentRechargeTimer);
            Assert.Equal(2, character.health);

            // Setting the timer to 1 makes the next move trigger the power. The timer then goes
            // back to the full recharge time, and the icon shows that value.
            power.currentRechargeTimer = 1;
            MoveTests.Move(game, "key DownArrow");
            Assert.Equal(rechargeTime, power.currentRechargeTimer);
            Assert.Equal(rechargeTime.ToString(), game.Text(game.Menu.levelControl.logicPowers.battlePowerIcons[0]));
            switch (powerID)
            {
                // For example, the healing power moves health from 2 to 2 + strength, and the
                // damaging one moves the skeleton from 5 to 5 − strength.
                case 0: Assert.Equal(2 + power.powerStrength, character.health); break;
                case 2: Assert.Equal(4 + power.powerStrength, character.mainWeaponAttackValue); break;
                case 3: Assert.Equal(5 - power.powerStrength, enemy.health); break;
                case 4: Assert.Equal(CARDS.CardSubType.COIN_1, enemy.cardSubType); break;
                case 6: Assert.Equal(character.maxHealth, character.health); break;
                case 7: Assert.Equal(CardData.CardCurrentEffect.POISONED, enemy.currentEffect); break;
            }
        }
    }

    [Fact]
    public void PassivePowerGivesGoldAtTheStart()
    {
        using (Game game = BoardWithPower(1))
        {
            // The passive power adds its strength to the level's gold when the battle starts. Its
            // icon shows 0 because there is nothing to recharge.
            Assert.Equal(Power(game, 0).powerStrength, game.Menu.levelControl.goldRecievedOnThisLevel.Variable);
            Assert.Equal("0", game.Text(game.Menu.levelControl.logicPowers.battlePowerIcons[0]));
        }
    }

    [Fact]
    public void PotionBlastAndSwapWaitForALongPressWithTheirTopPanelTexts()
    {
        using (Game game = BoardWithPower(5, 8))
        {
            LevelControl levelControl = game.Menu.levelControl;
            // The small poison bottle at (2,2) sits next to the skeleton at (1,2), so exploding it
            // hurts the skeleton.
            CardData potion = MoveTests.Put(game, 2, 2, CARDS.CardSubType.POISON_BOTTLE_SMALL, 2);
            CardData enemy = MoveTests.Put(game, 1, 2, CARDS.CardSubType.SKELETON, 9);
            // Both timers at 1 fire on the same move, so the potion power waits for its target
            // first and the swap waits after it.
            Power(game, 0).currentRechargeTimer = 1;
            Power(game, 1).currentRechargeTimer = 1;
            MoveTests.Move(game, "key UpArrow");
            Assert.Equal(LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE, levelControl.powerState);
            Assert.True(levelControl.logicPowers.battlePowerPulsingOutlines[0].activeSelf);
            // While a power waits for a target, the info button shows that power's effect text
            // instead of opening the info panel.
            game.Run("press BattlePowerInfoButtonClicked");
            Assert.Equal(game.Translation(601), game.Text(game.Menu.battlePowerEffectText));
            Assert.False(game.Menu.battlePowerInfoPanel.activeSelf);

            // A long press on the potion explodes it, damages the enemy and moves the state on to
            // the swap.
            game.Run("hold 2 2");
            Assert.True(enemy.health < 9);
            Assert.NotEqual(CARDS.CardSubType.POISON_BOTTLE_SMALL, potion.cardSubType);
            Assert.Equal(LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP, levelControl.powerState);
            game.Run("press BattlePowerInfoButtonClicked");
            Assert.Equal(game.Translation(602), game.Text(game.Menu.battlePowerEffectText));

            CardData target = MoveTests.At(game, 0, 2);
            // A long press on a card swaps it with the character.
            game.Run("hold 0 2");
            Assert.Same(MoveTests.Character(game), MoveTests.At(game, 0, 2));
            Assert.Same(target, MoveTests.At(game, 0, 1)); // the card took the character's cell
            Assert.Equal(LevelControl.PowerState.PLAYER_CANNOT_USE_POWER, levelControl.powerState);
            // When no power is waiting, the swap power is back at full recharge, and the info
            // button opens the panel again.
            Assert.Equal(Power(game, 1).rechargeTime, Power(game, 1).currentRechargeTimer);
            game.Run("press BattlePowerInfoButtonClicked");
            Assert.True(game.Menu.battlePowerInfoPanel.activeSelf);
        }
    }

    [Fact]
    public void ScoreUnlocksWithTheirPanelsAndTheCharactersStarsAndSkins()
    {
        using (Game game = MoveTests.EmptyBoard())
        {
            LevelControl levelControl = game.Menu.levelControl;
            // Dungeon 2 is locked first so its score unlock can be seen.
            game.Data.thisDungeonUnlocked[1] = false;
            // 1200 gold with one move reaches several score thresholds at once.
            levelControl.goldRecievedOnThisLevel.Variable = 1200;
            MoveTests.Move(game, "key UpArrow");
            Assert.True(game.Data.thisCharacterUnlocked[3]); // 100 in dungeon 1
            Assert.True(game.Data.thisPowerUnlocked[0] && game.Data.thisPowerUnlocked[1]);
            Assert.False(game.Data.thisPowerUnlocked[2]); // in dungeon 2
            Assert.True(game.Data.thisDungeonUnlocked[1]);
            // Each unlock shows a panel. The panels' texts are collected in the order the objects
            // are found.
            string[] panels = Host.AllObjects.Where(o => o.name == "BasicUnlockedPrefab(Clone)").Select(o => o.GetComponentInChildren<TextMesh>().text).ToArray();
            Assert.Equal(new[] { 110, 112, 112, 111 }.Select(game.Translation), panels);
            // The move also records 1200 as the dungeon 1 high score.
            Assert.Equal(1200, game.Data.thisDungeonHighScore[0]);

            MoveTests.Move(game, "key DownArrow");
            // A second move with the same score adds no panels, because those unlocks are already
            // done.
            Assert.Equal(4, Host.AllObjects.Count(o => o.name == "BasicUnlockedPrefab(Clone)"));

            // Dying with 1200 stores the character's score, which earns the white star and skin 2
            // but not skin 3.
            DieWithScore(game, 1200);
            game.Run("press GameOverQuitToMenu", "press MainMenuCharacterClicked");
            Assert.Equal("STAR_WHITE", game.Sprite(game.Menu.characterStar1));
            game.Run("press CharacterScreenSkinButtonClicked");
            Assert.True(game.Menu.skinSprites[2].activeSelf);
            Assert.False(game.Menu.skinSprites[3].activeSelf);
        }
    }
}
