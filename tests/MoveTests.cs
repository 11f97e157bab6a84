// Moves and fights: the character moves by arrow keys, swipes and taps, and each card does what it is for,
// through LevelControl, LogicCollision and LogicCardChangesAfterMovement. Cards are set up in place, then moved to.
using System.Linq;
using UnityEngine;
using Xunit;

public class MoveTests
{
    const CARDS.CardSubType EMPTY = CARDS.CardSubType.EMPTY;

    static LevelControl Level(Game game) { return game.Menu.levelControl; }
    static CardData Character(Game game) { return Level(game).logicData.characterCardData; }
    static CardData At(Game game, int row, int column) { return Level(game).logicData.cardsDataArray[row, column]; }
    static CardGraphics ObjectOf(CardData cardData)
    {
        return Graphics1.cardsGameObjectList.Select(c => c.GetComponent<CardGraphics>()).Single(c => c.thisCardData == cardData);
    }

    // a board of empty cards around the character
    static Game EmptyBoard(int characterID = 0, int level = 1)
    {
        Game game = BoardTests.EnterDungeon(level, characterID);
        foreach (CardData card in Level(game).logicData.cardsDataArray)
        {
            if (card != Character(game))
            {
                Put(game, card.row, card.column, EMPTY, 0);
            }
        }
        return game;
    }

    // this card in this cell, as the dealer makes it, and the board showing it
    static CardData Put(Game game, int row, int column, CARDS.CardSubType subType, int level)
    {
        Level(game).logicNewCard.ChangeCardAtThisLocation(row, column, Level(game).cards.GetCardTypeBasedOnSubType(subType), subType, level, false);
        foreach (GameObject card in Graphics1.cardsGameObjectList)
        {
            card.GetComponent<CardGraphics>().CreateOrRefreshVisuals();
        }
        return At(game, row, column);
    }

    // a move by a Player's command: the board waits again, and each card has one object, in the card's cell
    static void Move(Game game, string command)
    {
        game.Run(command);
        Assert.Equal(LevelControl.GameState.WAITING, Level(game).gameState);
        CardData[,] board = Level(game).logicData.cardsDataArray;
        Assert.Equal(board.Length, Graphics1.cardsGameObjectList.Count);
        Assert.Equal(board.Length, GameObject.FindGameObjectsWithTag("CardObject").Length);
        foreach (CardData cardData in board)
        {
            Assert.Equal(Level(game).graphics.cardDimentions.GetCardPositionDependingOnRowAndColumn(cardData.row, cardData.column),
                ObjectOf(cardData).transform.position);
        }
    }

    static void AssertCell(Game game, CardData cardData, int row, int column)
    {
        Assert.Same(cardData, At(game, row, column));
        Assert.Equal((row, column), (cardData.row, cardData.column));
    }

    [Fact]
    public void ArrowsSwipesAndTapsMoveTheCharacterAndTheCardsBehindFollowToTheEdge()
    {
        using (Game game = EmptyBoard())
        {
            CardData character = Character(game);
            CardData behind = At(game, 1, 0);
            Move(game, "key RightArrow");
            AssertCell(game, character, 1, 2);
            AssertCell(game, behind, 1, 1);
            Assert.Same(Level(game).logicData.lastCreatedCardData, At(game, 1, 0));
            Assert.NotEqual(EMPTY, At(game, 1, 0).cardSubType);

            behind = At(game, 2, 2);
            Move(game, "swipe up");
            AssertCell(game, character, 0, 2);
            AssertCell(game, behind, 1, 2);

            // along the top edge and into the corner: from the edge nothing follows, the new card takes the freed cell
            CardData next = At(game, 0, 1);
            Move(game, "tap 0 1");
            AssertCell(game, character, 0, 1);
            Assert.NotSame(next, At(game, 0, 2));
            Assert.Same(Level(game).logicData.lastCreatedCardData, At(game, 0, 2));

            behind = At(game, 0, 2);
            Move(game, "key LeftArrow");
            AssertCell(game, character, 0, 0);
            AssertCell(game, behind, 0, 1);

            Put(game, 1, 0, EMPTY, 0);
            Move(game, "swipe down");
            AssertCell(game, character, 1, 0);
            Assert.Same(Level(game).logicData.lastCreatedCardData, At(game, 0, 0));
            Assert.Equal(1 + 5, character.thisCardAgeInSteps); // the start counts as a step
        }
    }

    [Fact]
    public void OnTheFourByFourBoardTheWholeLineBehindFollows()
    {
        using (Game game = EmptyBoard(0, 6))
        {
            CardData character = Character(game);
            Move(game, "key RightArrow");
            CardData first = At(game, 2, 1), second = At(game, 2, 0);
            Move(game, "key RightArrow");
            AssertCell(game, character, 2, 3);
            AssertCell(game, first, 2, 2);
            AssertCell(game, second, 2, 1);
            Assert.Same(Level(game).logicData.lastCreatedCardData, At(game, 2, 0));
        }
    }

    [Fact]
    public void WeaponStrikesWearsDownAndBreaksThenHealthPays()
    {
        using (Game game = EmptyBoard())
        {
            CardData character = Character(game);
            Put(game, 1, 2, CARDS.CardSubType.SWORD1, 5).bonus = 5;
            Move(game, "key RightArrow");
            Assert.Equal((5, CARDS.CardSubType.SWORD1), (character.mainWeaponAttackValue, character.weaponSubTypeInPosession));
            Assert.True(game.Menu.weaponCellGroup.activeSelf);
            Assert.Equal("SWORD1", game.Sprite(game.Menu.weaponCellSprite));
            Assert.Equal("5", game.Text(ObjectOf(character).attackText));

            // a killed enemy turns into a coin of its level; the character stays
            CardData skeleton = Put(game, 0, 2, CARDS.CardSubType.SKELETON, 3);
            Move(game, "key UpArrow");
            AssertCell(game, character, 1, 2);
            Assert.Equal((CARDS.CardSubType.COIN_1, 3), (skeleton.cardSubType, skeleton.bonus));
            Assert.Equal(2, character.mainWeaponAttackValue);

            CardData pig = Put(game, 2, 2, CARDS.CardSubType.PIG, 4);
            Move(game, "swipe down");
            Assert.Equal(2, pig.health);
            Assert.Equal((0, CARDS.CardSubType.NULL), (character.mainWeaponAttackValue, character.weaponSubTypeInPosession));
            Assert.False(game.Menu.weaponCellGroup.activeSelf);
            AssertCell(game, character, 1, 2);

            Move(game, "tap 2 2");
            Assert.Equal(12 - 2, character.health);
            AssertCell(game, character, 2, 2);
            Assert.Equal("10", game.Text(ObjectOf(character).healthText));
        }
    }

    [Fact]
    public void AnEnemyTooStrongForBareHandsIsRefusedAndAQueuedTapOnItDropped()
    {
        using (Game game = EmptyBoard())
        {
            CardData character = Character(game);
            AudioSource audio = Scene.gameManager.GetComponent<AudioSource>();
            CardData pig = Put(game, 1, 0, CARDS.CardSubType.PIG, 12);
            int sounds = audio.playCount;
            Move(game, "key LeftArrow");
            AssertCell(game, character, 1, 1);
            Assert.Equal((12, 12), (character.health, pig.health));
            Assert.Equal(sounds + 1, audio.playCount);
            CardGraphics characterObject = ObjectOf(character);
            Assert.True(new[] { characterObject.arrowUp, characterObject.arrowRight, characterObject.arrowDown, characterObject.arrowLeft }.All(a => a.activeSelf));

            // tapped while the board moves, a card is queued: taken when reachable, dropped when not
            Put(game, 0, 1, EMPTY, 0);
            Put(game, 0, 0, CARDS.CardSubType.COIN_1, 3);
            Level(game).ProcessKeyboardInput(LevelControl.Direction.UP);
            Move(game, "tap 0 0");
            AssertCell(game, character, 0, 0);
            Assert.Equal("3", game.Text(game.Menu.graphics.goldTextObject));

            pig = Put(game, 1, 1, CARDS.CardSubType.PIG, 12);
            Put(game, 0, 1, EMPTY, 0);
            Level(game).ProcessKeyboardInput(LevelControl.Direction.RIGHT);
            Move(game, "tap 1 1");
            Assert.Null(LevelControl.cardDataInQueToInteract);
            AssertCell(game, character, 0, 1);
            AssertCell(game, pig, 1, 1);
        }
    }

    [Fact]
    public void FireWandSetsItsTargetBurningAndTheSorceressBlastHitsTheEnemyBehind()
    {
        using (Game game = EmptyBoard(1))
        {
            CardData character = Character(game);
            Move(game, "key RightArrow");
            character.mainWeaponAttackValue = 6;
            character.weaponSubTypeInPosession = CARDS.CardSubType.WAND_FIRE;
            CardData target = Put(game, 1, 1, CARDS.CardSubType.PIG, 8);
            CardData behind = Put(game, 1, 0, CARDS.CardSubType.PIG, 9);
            Move(game, "key LeftArrow");
            Assert.Equal((2, CardData.CardCurrentEffect.BURNING), (target.health, target.currentEffect));
            Assert.Equal((3, CardData.CardCurrentEffect.NULL), (behind.health, behind.currentEffect));
            Assert.Equal((0, CARDS.CardSubType.NULL), (character.mainWeaponAttackValue, character.weaponSubTypeInPosession));

            Move(game, "key UpArrow");
            Assert.Equal(1, target.health);
        }
    }
}
