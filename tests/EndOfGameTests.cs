// After each move and at the end of a game: rooms, powers, achievements, unlocks, leaderboards and ads.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndOfGameTests
{
    static LevelControl Level(Game game) { return game.Menu.levelControl; }

    // the character dies with this score, as LevelControl's death check ends a game
    static void DieWithScore(Game game, int score)
    {
        LevelControl levelControl = Level(game);
        levelControl.goldRecievedOnThisLevel.Variable = score;
        levelControl.logicData.characterCardData.health = 0;
        levelControl.GameOver();
        game.Run("wait 3");
    }

    [Fact]
    public void GameInDungeonThreeSendsTheScoreWhenSignedInOrAsksToSignInFirst()
    {
        using (Game game = BoardTests.EnterDungeon(3))
        {
            Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER", "Rival");
            game.Menu.playGame.SignIn();
            game.Menu.playGame.GameOverSendDataToLeaderboardAndGetResults(500, 3);
            game.Menu.playGame.SignOut();
            Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER", null);

            DieWithScore(game, 120);
            Assert.True(game.Menu.gameOverWithScorePanel.activeSelf);
            Assert.Equal("120", game.Text(game.Menu.gameOverWithScoreScoreText));
            Assert.Equal(game.Translation(115), game.Text(game.Menu.gameOverPreviousHighScoreText1)); // a new high score
            Assert.True(game.Menu.LogInPanel.activeSelf);
            Assert.False(game.Menu.LeaderboardPanel.activeSelf);

            game.Run("press TryToSignInToGoogle");
            Assert.True(game.Menu.LeaderboardPanel.activeSelf);
            Assert.Equal(new[] { "#1", "#2", "" }, game.Menu.gameOverRankings.Take(3).Select(game.Text));
            Assert.Equal(new[] { "Rival", "Player" }, game.Menu.gameOverNames.Take(2).Select(game.Text));
            Assert.Equal("120", game.Text(game.Menu.gameOverScores[1]));
            Assert.NotEqual(game.Menu.gameOverNames[0].GetComponent<TextMesh>().color, game.Menu.gameOverNames[1].GetComponent<TextMesh>().color);

            game.Run("press GameOverRestartLevel");
            DieWithScore(game, 30);
            Assert.True(game.Menu.SendingScorePanel.activeSelf || game.Menu.LeaderboardPanel.activeSelf);
            Assert.Equal("120", game.Text(game.Menu.gameOverScores[1])); // the player's best stays
        }
    }

    [Fact]
    public void AdsOfferAfterAGameAddsItsReward()
    {
        using (Game game = BoardTests.EnterDungeon(1))
        {
            game.Data.totalGoldEarned = 1000;
            game.Data.totalGoldInPosession = 40;
            DieWithScore(game, 60);
            Assert.True(game.Menu.gameOverPanel.activeSelf);
            Assert.True(game.Menu.adsPanel.activeSelf);
            Assert.Equal("200", game.Text(game.Menu.adsGoldText));

            game.Run("press adsButtonShowClicked");
            Assert.Equal(240, game.Data.totalGoldInPosession);
            Assert.True(game.Menu.adsThankYouGroup.activeSelf);
            Assert.False(game.Menu.adsOfferGroup.activeSelf);
        }
    }

    [Fact]
    public void RatePanelIsNotShownWhenRestartingInBattle()
    {
        Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABLE", "1");
        try
        {
            using (Game game = BoardTests.EnterDungeon(2))
            {
                game.Data.totalGoldEarned = 8000;
                DieWithScore(game, 500);
                game.Run("press GameOverRestartLevel");
                Assert.False(game.Menu.rateTheGamePanel.activeSelf); // MenuManager asks for a rating only outside the battle
                Assert.Equal(LevelControl.GameState.WAITING, Level(game).gameState);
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
            game.Data.totalGoldEarned = 150;
            DieWithScore(game, 30);
            game.Run("press GameOverQuitToMenu", "press mainScreenClickOnAchievements");
            Assert.True(game.Data.achievementUnlocked[0]); // a battle played
            Assert.Equal("SHOW_TUTORIAL_BOX_ON", game.Sprite(game.Menu.achievementsBoxes[0]));
            Assert.Equal("1/10", game.Text(game.Menu.achievementsTexts[1]));
            Assert.True(game.Data.achievementUnlocked[2]); // 100 gold earned
            Assert.Equal("30/" + game.Data.achievementTargetValue[5], game.Text(game.Menu.achievementsTexts[5])); // gold in one battle
            Assert.Equal("2 / 9", game.Text(game.Menu.achievementsCounterText));
        }
    }
}
