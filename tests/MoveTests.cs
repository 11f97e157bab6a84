// Moves and fights: the character moves by arrow keys, swipes and taps, and each card does what it is for,
// through LevelControl, LogicCollision and LogicCardChangesAfterMovement. Cards are set up in place, then moved to.
using System.Linq;
using UnityEngine;
using Xunit;

public class MoveTests
{
    /// <summary>
    /// Default sub-type of MoveOnto, so a call without a card makes a plain step; tests use such
    /// steps to spend moves while a timer or an effect counts down.
    /// </summary>
    const CARDS.CardSubType EMPTY = CARDS.CardSubType.EMPTY;

    /// <summary>
    /// Every helper reaches the level through the menu, so after a restart or a quit the helpers
    /// read whatever level control the menu holds then.
    /// </summary>
    static LevelControl Level(Game game) { return game.Menu.levelControl; }
    /// <summary>
    /// Tests keep this reference across moves, and AssertCell checks that the same object travels,
    /// not a copy.
    /// </summary>
    internal static CardData Character(Game game) { return Level(game).logicData.characterCardData; }
    /// <summary>
    /// Indexed [row, column]; the tests treat row 0 as the top row, since "swipe up" takes the
    /// character from row 1 to row 0.
    /// </summary>
    internal static CardData At(Game game, int row, int column) { return Level(game).logicData.cardsDataArray[row, column]; }
    static CardGraphics ObjectOf(CardData cardData)
    {
        // Single throws when no object, or more than one, shows this card data, so each call also
        // checks that data and objects match one to one.
        return Graphics1.cardsGameObjectList.Select(c => c.GetComponent<CardGraphics>()).Single(c => c.thisCardData == cardData);
    }

    // a board of empty cards around the character
    internal static Game EmptyBoard(int characterID = 0, int level = 1)
    {
        // EnterDungeon takes the level first and the character second, the reverse of this
        // method's parameters: EmptyBoard(0, 6) is character 0 on level 6.
        Game game = BoardTests.EnterDungeon(level, characterID);
        // With every other cell empty, a move has no side effects unless the test puts a card. The
        // character starts at (1,1) on the 3x3 board.
        Fill(game, EMPTY);
        return game;
    }

    /// <summary>
    /// Walks the 2D array in row-major order and replaces every cell except the character's. Each
    /// Put redraws all card objects, so filling a 3x3 board redraws eight times.
    /// </summary>
    internal static void Fill(Game game, CARDS.CardSubType subType, int level = 0)
    {
        foreach (CardData card in Level(game).logicData.cardsDataArray)
        {
            // Compared by reference; skipping the character's cell keeps Put's precondition from
            // failing.
            if (card != Character(game))
            {
                Put(game, card.row, card.column, subType, level);
            }
        }
    }

    // this card in this cell, as the dealer makes it, and the board showing it
    internal static CardData Put(Game game, int row, int column, CARDS.CardSubType subType, int level)
    {
        // Put may never overwrite the character's own cell.
        Assert.NotSame(Character(game), At(game, row, column));
        // The card type is looked up from the sub-type so the pair stays consistent. The cell is
        // read again afterwards, so callers get whatever object sits there after the change and
        // can set fields such as bonus or bombTimer on it.
        Level(game).logicNewCard.ChangeCardAtThisLocation(row, column, Level(game).cards.GetCardTypeBasedOnSubType(subType), subType, level, false);
        // Every card object rebuilds its visuals, so sprites and texts read by the tests match the
        // new data before any move.
        foreach (GameObject card in Graphics1.cardsGameObjectList)
        {
            card.GetComponent<CardGraphics>().CreateOrRefreshVisuals();
        }
        return At(game, row, column);
    }

    // a move by a Player's command: the board waits again, each card has one object, in the card's cell,
    // and Graphics1's consistency check has nothing to mend
    internal static void Move(Game game, string command)
    {
        // The asserts below need the command finished by the time Run returns, with the level back
        // in WAITING.
        game.Run(command);
        Assert.Equal(LevelControl.GameState.WAITING, Level(game).gameState);
        CardData[,] board = Level(game).logicData.cardsDataArray;
        // Snapshot of the object list taken before the consistency check, so the last assert can
        // prove the check changed neither order nor members.
        GameObject[] objects = Graphics1.cardsGameObjectList.ToArray();
        // On a 3x3 board that is 9 data cells, 9 list entries and 9 tagged objects; an object left
        // over from a replaced card would fail the tag count.
        Assert.Equal(board.Length, objects.Length);
        Assert.Equal(board.Length, GameObject.FindGameObjectsWithTag("CardObject").Length);
        foreach (CardData cardData in board)
        {
            AssertCell(game, cardData, cardData.row, cardData.column);
            // Each object must stand exactly at its cell's computed position, so any movement
            // animation has to be over.
            Assert.Equal(Level(game).graphics.cardDimentions.GetCardPositionDependingOnRowAndColumn(cardData.row, cardData.column),
                ObjectOf(cardData).transform.position);
        }
        Level(game).graphics.CheckIfCardGameObjectsMatchCardDataArray();
        Assert.Equal(objects, Graphics1.cardsGameObjectList.ToArray());
    }

    // this card is put where the command moves the character, then moved onto
    static CardData MoveOnto(Game game, string command, int row, int column, CARDS.CardSubType subType = EMPTY, int level = 0)
    {
        // The caller must give the cell the command moves the character onto; the card is put
        // first, so the move lands on it.
        CardData cardData = Put(game, row, column, subType, level);
        Move(game, command);
        return cardData;
    }

    /// <summary>
    /// Checks both that this object is in the cell and that the card's own row and column agree
    /// with it.
    /// </summary>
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
            // The card left of the character at (1,1), which should follow it one cell right.
            CardData behind = At(game, 1, 0);
            Move(game, "key RightArrow");
            AssertCell(game, character, 1, 2);
            AssertCell(game, behind, 1, 1);
            // The column the character left from has nothing beyond it, so a newly dealt card
            // fills (1,0), and it is not an empty one.
            Assert.Same(Level(game).logicData.lastCreatedCardData, At(game, 1, 0));
            Assert.NotEqual(EMPTY, At(game, 1, 0).cardSubType);

            // The card below the character's new cell (1,2), which should follow it up into (1,2).
            behind = At(game, 2, 2);
            Move(game, "swipe up");
            AssertCell(game, character, 0, 2);
            AssertCell(game, behind, 1, 2);

            // a drag from the top strip is no swipe, nor is a tap after it
            foreach ((float y, TouchPhase phase) in new[] { (0.95f, TouchPhase.Began), (0.5f, TouchPhase.Moved), (0.5f, TouchPhase.Ended), (0.5f, TouchPhase.Began), (0.5f, TouchPhase.Ended) })
            {
                Input.SetTouch(new Vector2(Screen.width / 2f, Screen.height * y), phase);
                Host.Frame();
            }
            Move(game, "wait 1");
            AssertCell(game, character, 0, 2);

            // along the top edge and into the corner: from the edge nothing follows, the new card takes the freed cell
            Move(game, "tap 0 1");
            AssertCell(game, character, 0, 1);
            Assert.Same(Level(game).logicData.lastCreatedCardData, At(game, 0, 2));

            behind = At(game, 0, 2);
            Move(game, "key LeftArrow");
            AssertCell(game, character, 0, 0);
            AssertCell(game, behind, 0, 1);

            // Makes the cell below an empty one, so the swipe down is a plain step; from row 0
            // nothing lies above to follow, so the new card fills (0,0).
            Put(game, 1, 0, EMPTY, 0);
            Move(game, "swipe down");
            AssertCell(game, character, 1, 0);
            Assert.Same(Level(game).logicData.lastCreatedCardData, At(game, 0, 0));
            // Five moves (right, up, tap, left, down) plus the start give 6; the drag, the tap
            // after it and the wait add nothing.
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
            // After the first move the character is at (2,2); the two cards behind it on row 2
            // both shift one cell on the next move, not just the nearest.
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
            // A level-5 sword with bonus 5; the asserts expect attack 5 and the sword shown in the
            // weapon cell and on the character's attack text.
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

            // A level-4 pig against the remaining attack 2: the numbers fit health = level minus
            // attack, 4 - 2 = 2, and the weapon is gone, so the cell is hidden.
            CardData pig = Put(game, 2, 2, CARDS.CardSubType.PIG, 4);
            Move(game, "swipe down");
            Assert.Equal(2, pig.health);
            Assert.Equal((0, CARDS.CardSubType.NULL), (character.mainWeaponAttackValue, character.weaponSubTypeInPosession));
            Assert.False(game.Menu.weaponCellGroup.activeSelf);
            AssertCell(game, character, 1, 2);

            // Bare-handed onto the pig with 2 health: the character pays it, 12 - 2 = 10, and
            // takes the pig's cell.
            Move(game, "tap 2 2");
            Assert.Equal(12 - 2, character.health);
            AssertCell(game, character, 2, 2);
            Assert.Equal("10", game.Text(ObjectOf(character).healthText));
        }
    }

    [Fact]
    public void AFarCardIsRefusedAQueuedTapTakenWhenReachableAndDroppedWhenTooStrong()
    {
        using (Game game = EmptyBoard())
        {
            CardData character = Character(game);
            AudioSource audio = Scene.gameManager.GetComponent<AudioSource>();
            int sounds = audio.playCount;
            // (0,0) is diagonal to (1,1): the character stays, one sound plays and all four arrow
            // objects show.
            Move(game, "tap 0 0");
            AssertCell(game, character, 1, 1);
            Assert.Equal(sounds + 1, audio.playCount);
            CardGraphics characterObject = ObjectOf(character);
            Assert.True(new[] { characterObject.arrowUp, characterObject.arrowRight, characterObject.arrowDown, characterObject.arrowLeft }.All(a => a.activeSelf));

            // tapped while the board moves, a card is queued: taken when reachable, dropped when not
            Put(game, 0, 1, EMPTY, 0);
            Put(game, 0, 0, CARDS.CardSubType.COIN_1, 3);
            // Starts a move up without waiting for it, so the tap that follows comes while the
            // board moves and is queued. Once the character is at (0,1), the coin at (0,0) is next
            // to it and is taken, giving gold 3.
            Level(game).ProcessKeyboardInput(LevelControl.Direction.UP);
            Move(game, "tap 0 0");
            AssertCell(game, character, 0, 0);
            Assert.Equal("3", game.Text(game.Menu.graphics.goldTextObject));

            // A level-12 pig against a bare-handed character with 12 health: the tap queued during
            // the move right is cleared to null, and neither the character nor the pig moves.
            CardData pig = Put(game, 1, 1, CARDS.CardSubType.PIG, 12);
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
            // Moves to (1,2) first, so the target at (1,1) and the pig behind it at (1,0) lie in a
            // line to the left.
            Move(game, "key RightArrow");
            // The wand is set on the data directly; the asserts expect 8 - 6 = 2 and burning for
            // the target, 9 - 6 = 3 without effect for the pig behind, and the wand used up.
            character.mainWeaponAttackValue = 6;
            character.weaponSubTypeInPosession = CARDS.CardSubType.WAND_FIRE;
            CardData target = Put(game, 1, 1, CARDS.CardSubType.PIG, 8);
            CardData behind = Put(game, 1, 0, CARDS.CardSubType.PIG, 9);
            Move(game, "key LeftArrow");
            Assert.Equal((2, CardData.CardCurrentEffect.BURNING), (target.health, target.currentEffect));
            Assert.Equal((3, CardData.CardCurrentEffect.NULL), (behind.health, behind.currentEffect));
            Assert.Equal((0, CARDS.CardSubType.NULL), (character.mainWeaponAttackValue, character.weaponSubTypeInPosession));

            // A plain move burns the target on: 2 to 1.
            Move(game, "key UpArrow");
            Assert.Equal(1, target.health);
        }
    }

    [Fact]
    public void VikingHitsEveryEnemyAroundWhenThreeStandByHimAndShrugsOffBombs()
    {
        using (Game game = EmptyBoard(2))
        {
            CardData character = Character(game);
            // Attack 9 with enemies at (0,1), (1,0) and (2,1), three neighbours of (1,1).
            character.mainWeaponAttackValue = 9;
            character.weaponSubTypeInPosession = CARDS.CardSubType.SWORD2;
            CardData[] enemies = { Put(game, 0, 1, CARDS.CardSubType.PIG, 5), Put(game, 1, 0, CARDS.CardSubType.PIG, 6), Put(game, 2, 1, CARDS.CardSubType.PIG, 7) };
            // The level-5 pig dies; the other two lose 5 each, 6 to 1 and 7 to 2, while the weapon
            // drops by 5 only once, 9 to 4.
            Move(game, "key UpArrow");
            Assert.Equal(CARDS.CardSubType.COIN_1, enemies[0].cardSubType);
            Assert.Equal(new[] { 1, 2 }, new[] { enemies[1].health, enemies[2].health });
            Assert.Equal(4, character.mainWeaponAttackValue);

            // A level-4 bomb with its timer at 1 next to the cell the tap moves onto; after the
            // move its cell is empty.
            Put(game, 0, 2, CARDS.CardSubType.BOMB, 4).bombTimer = 1;
            Move(game, "tap 0 1");
            Assert.Equal(EMPTY, At(game, 0, 2).cardSubType);
            Assert.Equal(11, character.health);
        }
    }

    [Fact]
    public void PotionsHealTonicsHealOverMovesAndTheElixirGoesBeyondTheMaximum()
    {
        using (Game game = EmptyBoard())
        {
            CardData character = Character(game);
            // Health 5 with maximum 12: the small level-4 potion gives 9, and the large one from 9
            // stops at the maximum, 12.
            character.health = 5;
            Put(game, 1, 2, CARDS.CardSubType.HEALTH_SMALL, 4);
            Move(game, "key RightArrow");
            Assert.Equal(9, character.health);
            Put(game, 0, 2, CARDS.CardSubType.HEALTH_LARGE, 4);
            Move(game, "key UpArrow");
            Assert.Equal(12, character.health);

            character.health = 5;
            // The gradual potion gives nothing at once and sets HEALING; three plain steps later
            // health is 7, 2 more than 5, and the effect is over.
            Put(game, 0, 1, CARDS.CardSubType.GRADUAL_HEALTH_INCREASE_SMALL, 2);
            Move(game, "key LeftArrow");
            Assert.Equal((5, CardData.CardCurrentEffect.HEALING), (character.health, character.currentEffect));
            MoveOnto(game, "key RightArrow", 0, 2);
            MoveOnto(game, "key LeftArrow", 0, 1);
            MoveOnto(game, "key RightArrow", 0, 2);
            Assert.Equal((7, CardData.CardCurrentEffect.NULL), (character.health, character.currentEffect));

            // The level-9 elixir goes past the maximum: 7 + 9 = 16 while the maximum stays 12.
            Put(game, 1, 2, CARDS.CardSubType.HEALTH_OVER_LIMIT, 9);
            Move(game, "key DownArrow");
            Assert.Equal((16, 12), (character.health, character.maxHealth));
            Assert.Equal("16", game.Text(ObjectOf(character).healthText));
        }
    }

    [Fact]
    public void CoinsGemsAndOreGiveGoldTimesTheDungeonsMultiplier()
    {
        using (Game game = EmptyBoard(0, 2))
        {
            // Read before any gold is picked up, so the assert at the end can check the saved
            // total's growth.
            long savedGold = game.Data.totalGoldInPosession;
            Put(game, 1, 2, CARDS.CardSubType.COIN_1, 5);
            Move(game, "key RightArrow");
            // A ruby of level 0 whose bonus is set to 12; coin 5 + ruby 12 + ore 3 give the 20
            // shown, and with multiplier x2 the saved total grows by 40.
            Put(game, 0, 2, CARDS.CardSubType.RUBY, 0).bonus = 12;
            Move(game, "key UpArrow");
            Put(game, 0, 1, CARDS.CardSubType.ORE, 3);
            Move(game, "key LeftArrow");
            Assert.Equal("20", game.Text(game.Menu.graphics.goldTextObject));
            Assert.Equal("x2", game.Text(game.Menu.battleMultiplierText));
            Assert.Equal(savedGold + 2 * 20, game.Data.totalGoldInPosession);
        }
    }

    [Fact]
    public void PoisonCountsDownWhileTheRogueShakesItOffAndEvilPotionsCutHealth()
    {
        using (Game game = EmptyBoard())
        {
            CardData character = Character(game);
            // The level-2 small poison costs nothing at once; three plain steps later health is 10
            // and the poison is over.
            MoveOnto(game, "key RightArrow", 1, 2, CARDS.CardSubType.POISON_BOTTLE_SMALL, 2);
            Assert.Equal((12, CardData.CardCurrentEffect.POISONED), (character.health, character.currentEffect));
            MoveOnto(game, "key LeftArrow", 1, 1);
            MoveOnto(game, "key RightArrow", 1, 2);
            MoveOnto(game, "key LeftArrow", 1, 1);
            Assert.Equal((10, CardData.CardCurrentEffect.NULL), (character.health, character.currentEffect));

            // From 10 of 12 the level-3 potion leaves 9 of 9; halving 9 gives 4 in integers; the
            // last potion leaves 1.
            MoveOnto(game, "key RightArrow", 1, 2, CARDS.CardSubType.EVIL_POTION_MINUS_MAX, 3);
            Assert.Equal((9, 9), (character.health, character.maxHealth));
            MoveOnto(game, "key LeftArrow", 1, 1, CARDS.CardSubType.EVIL_POTION_TO_HALF_HP, 3);
            Assert.Equal(4, character.health);
            MoveOnto(game, "key RightArrow", 1, 2, CARDS.CardSubType.EVIL_POTION_TO_1_HP, 3);
            Assert.Equal(1, character.health);
        }
        // A fresh game with character 3: the big poison, followed by a single plain step, already
        // ends at 10 with no effect.
        using (Game game = EmptyBoard(3))
        {
            MoveOnto(game, "key RightArrow", 1, 2, CARDS.CardSubType.POISON_BOTTLE_BIG, 2);
            MoveOnto(game, "key LeftArrow", 1, 1);
            Assert.Equal((10, CardData.CardCurrentEffect.NULL), (Character(game).health, Character(game).currentEffect));
        }
    }

    [Fact]
    public void BlindnessShowsTheBacksOfTheCardsForItsMoves()
    {
        using (Game game = EmptyBoard())
        {
            CardData pig = Put(game, 0, 0, CARDS.CardSubType.PIG, 3);
            // After the blindness potion, cards already on the board and the newly dealt card all
            // show their backs, and the pig's health text is hidden.
            MoveOnto(game, "key RightArrow", 1, 2, CARDS.CardSubType.BLINDNESS_POTION_SMALL, 3);
            Assert.Equal("CARD_BACK", game.Sprite(ObjectOf(pig).mainSprite));
            Assert.False(ObjectOf(pig).healthText.activeSelf);
            Assert.Equal("CARD_BACK", game.Sprite(ObjectOf(Level(game).logicData.lastCreatedCardData).mainSprite));
            MoveOnto(game, "key LeftArrow", 1, 1);
            Assert.True(Level(game).logicData.characterIsBlind);
            // Blind for one more plain step, clear after the second, when the pig shows its own
            // sprite again.
            MoveOnto(game, "key RightArrow", 1, 2);
            Assert.False(Level(game).logicData.characterIsBlind);
            Assert.Equal("PIG", game.Sprite(ObjectOf(pig).mainSprite));
        }
    }

    [Fact]
    public void FoldingSpikesHurtOnlyWhenUpAndPoisonedOnesPoisonToo()
    {
        using (Game game = EmptyBoard())
        {
            CardData character = Character(game);
            // Poisoned spikes set up, stepped onto: 12 to 9 and poisoned. The spikes at (0,0)
            // start inactive and show the active sprite after one move.
            Put(game, 1, 2, CARDS.CardSubType.FOLDING_SPIKES_POISONED, 3).trapSpikesAreActive = true;
            CardData spikes = Put(game, 0, 0, CARDS.CardSubType.FOLDING_SPIKES, 3);
            Move(game, "key RightArrow");
            Assert.Equal((9, CardData.CardCurrentEffect.POISONED), (character.health, character.currentEffect));
            Assert.Equal("FOLDING_SPIKES_ACTIVE", ObjectOf(spikes).mainSprite.GetComponent<SpriteRenderer>().sprite.name);

            // Freshly put spikes are not up, so stepping on them costs only the poison's 1, and
            // the spikes at (0,0) fold back.
            MoveOnto(game, "key LeftArrow", 1, 1, CARDS.CardSubType.FOLDING_SPIKES, 3);
            Assert.Equal(9 - 1, character.health); // the poison only
            Assert.Equal("FOLDING_SPIKES", ObjectOf(spikes).mainSprite.GetComponent<SpriteRenderer>().sprite.name);
        }
    }

    [Fact]
    public void BombCountsDownThenBlastsItsFourNeighbours()
    {
        using (Game game = EmptyBoard())
        {
            CardData character = Character(game);
            CardData bomb = Put(game, 1, 2, CARDS.CardSubType.BOMB, 3);
            // Four moves on the timer: three plain steps in column 1 bring it to 1, shown by the
            // BOMB_1 sprite.
            bomb.bombTimer = 4;
            CardData pig = Put(game, 0, 2, CARDS.CardSubType.PIG, 5);
            CardData coin = Put(game, 2, 2, CARDS.CardSubType.COIN_1, 2);
            MoveOnto(game, "key UpArrow", 0, 1);
            MoveOnto(game, "key DownArrow", 1, 1);
            MoveOnto(game, "key UpArrow", 0, 1);
            Assert.Equal(1, bomb.bombTimer);
            Assert.Equal("BOMB_1", ObjectOf(bomb).mainSprite.GetComponent<SpriteRenderer>().sprite.name);
            // A pig at (2,1), diagonal to the bomb at (1,2), to show that only the four neighbours
            // are hit.
            CardData diagonal = Put(game, 2, 1, CARDS.CardSubType.PIG, 5);
            MoveOnto(game, "key DownArrow", 1, 1);
            // The next step brings the character to (1,1), a neighbour of the bomb: the bomb and
            // the coin at (2,2) end empty, the pig at (0,2) survives with 5 - 3 = 2, the character
            // loses 3, and the diagonal pig keeps 5.
            Assert.Equal(new[] { EMPTY, CARDS.CardSubType.PIG, EMPTY }, new[] { bomb.cardSubType, pig.cardSubType, coin.cardSubType });
            Assert.Equal((2, 12 - 3), (pig.health, character.health));
            Assert.Equal(5, diagonal.health);
        }
    }

    [Fact]
    public void SteppedOnABombSetsItOffAtOnceAFriendlyOneSparesAllButEnemiesAPoisonOnePoisons()
    {
        using (Game game = EmptyBoard())
        {
            CardData character = Character(game);
            CardData pig = Put(game, 0, 2, CARDS.CardSubType.PIG, 6);
            CardData potion = Put(game, 2, 2, CARDS.CardSubType.HEALTH_SMALL, 5);
            // Stepping on the friendly level-4 bomb: the pig at (0,2) loses 4, 6 to 2, while the
            // potion below keeps its bonus 5 and the character keeps 12.
            MoveOnto(game, "key RightArrow", 1, 2, CARDS.CardSubType.BOMB_GOOD, 4);
            Assert.Equal((2, 5, 12), (pig.health, potion.bonus, character.health));

            pig = Put(game, 1, 0, CARDS.CardSubType.PIG, 6);
            // Stepping on the poison bomb poisons both the pig at (1,0) and the character, without
            // any loss of health.
            MoveOnto(game, "key LeftArrow", 1, 1, CARDS.CardSubType.BOMB_POISON, 3);
            Assert.Equal(CardData.CardCurrentEffect.POISONED, pig.currentEffect);
            Assert.Equal((12, CardData.CardCurrentEffect.POISONED), (character.health, character.currentEffect));
        }
    }

    [Fact]
    public void RotatingTrapsTurnEachMoveAndStrikeEveryWayTheyPoint()
    {
        using (Game game = EmptyBoard())
        {
            CardData character = Character(game);
            CardData cannon = Put(game, 2, 2, CARDS.CardSubType.ROTATING_CANNON_2_2, 3);
            // Each move turns the directions a quarter clockwise: UP,RIGHT then RIGHT,DOWN with
            // rotation -90, then DOWN,LEFT.
            Assert.Equal(new[] { LevelControl.Direction.UP, LevelControl.Direction.RIGHT }, cannon.trapDirectionsList);
            MoveOnto(game, "key UpArrow", 0, 1);
            Assert.Equal(new[] { LevelControl.Direction.RIGHT, LevelControl.Direction.DOWN }, cannon.trapDirectionsList);
            Assert.Equal(-90, cannon.cardRotationInDegrees);
            MoveOnto(game, "key DownArrow", 1, 1);
            Assert.Equal(new[] { LevelControl.Direction.DOWN, LevelControl.Direction.LEFT }, cannon.trapDirectionsList);

            // pointing away from the character: the enemies it points at are hit
            CardData spikes = Put(game, 1, 2, CARDS.CardSubType.ROTATING_SPIKES_2_1, 4);
            // The pig at (2,2) replaces the cannon. After the move onto the level-4 spikes each
            // pig loses 4, 6 to 2, and the character keeps 12.
            CardData[] pigs = { Put(game, 0, 2, CARDS.CardSubType.PIG, 6), Put(game, 2, 2, CARDS.CardSubType.PIG, 6) };
            Move(game, "key RightArrow");
            Assert.Equal((2, 2, 12), (pigs[0].health, pigs[1].health, character.health));

            // pointing at the character: it is hit
            Put(game, 1, 1, CARDS.CardSubType.ROTATING_SPIKES_1, 5).trapDirectionsList[0] = LevelControl.Direction.RIGHT;
            Move(game, "key LeftArrow");
            AssertCell(game, character, 1, 1);
            Assert.Equal(12 - 5, character.health);
        }
    }

    [Fact]
    public void ShuffleHurricaneFireStormAndPortalChangeTheBoard()
    {
        using (Game game = EmptyBoard())
        {
            CardData character = Character(game);
            // Copied before the shuffle card replaces the empty card at (1,2), so that card is
            // among these nine.
            CardData[] before = Level(game).logicData.cardsDataArray.Cast<CardData>().ToArray();
            MoveOnto(game, "key RightArrow", 1, 2, CARDS.CardSubType.SHUFFLE, 0);
            AssertCell(game, character, 1, 2);
            // Eight of the nine earlier cards are still on the board, and at least one cell in
            // rows 0 and 2 holds a different card than before, with before read in row-major order
            // as row * 3 + column.
            Assert.Equal(8, before.Intersect(Level(game).logicData.cardsDataArray.Cast<CardData>()).Count());
            Assert.Contains(new[] { 0, 2 }.SelectMany(row => new[] { 0, 1, 2 }.Select(column => before[row * 3 + column] != At(game, row, column))), moved => moved);

            // the rows of a hurricane and a fire storm: any row but the character's
            Fill(game, CARDS.CardSubType.PIG, 9);
            MoveOnto(game, "key LeftArrow", 1, 1, CARDS.CardSubType.FIRE_STORM_SPELL, 0);
            CardData[] burnt = Level(game).logicData.cardsDataArray.Cast<CardData>().Where(c => c.currentEffect == CardData.CardCurrentEffect.BURNING).ToArray();
            Assert.Equal(3, burnt.Length);
            // A level-9 fill: exactly three burning pigs, all in one row other than the
            // character's row 1, each at 9 - 5 = 4.
            Assert.True(burnt.All(c => c.health == 9 - 5 && c.row == burnt[0].row && c.row != 1));

            Fill(game, EMPTY);
            MoveOnto(game, "key UpArrow", 0, 1, CARDS.CardSubType.HURRICANE, 0);
            Assert.Equal(EMPTY, At(game, 0, 0).cardSubType);
            // After the hurricane, (0,0) is empty and exactly one of rows 1 and 2 is full of
            // cards; hurricaneRow holds 999 once the move is over.
            Assert.Equal(1, new[] { 1, 2 }.Count(row => new[] { 0, 1, 2 }.All(column => At(game, row, column).cardSubType != EMPTY)));
            Assert.Equal(999, Level(game).logicData.hurricaneRow);

            MoveOnto(game, "key DownArrow", 1, 1, CARDS.CardSubType.PORTAL, 0);
            // After the portal no pig or empty card is left, and newRoom is false again.
            Assert.DoesNotContain(Level(game).logicData.cardsDataArray.Cast<CardData>(), c => c.cardSubType == CARDS.CardSubType.PIG || c.cardSubType == EMPTY);
            Assert.False(Level(game).logicData.newRoom);
        }
    }

    [Fact]
    public void EvilCharactersAndEnemiesWithTurnsOfTheirOwnActAfterTheMove()
    {
        using (Game game = EmptyBoard())
        {
            CardData character = Character(game);
            Put(game, 0, 2, CARDS.CardSubType.EVIL_ROGUE, 6);
            Put(game, 2, 0, CARDS.CardSubType.GOBLIN, 4);
            CardData coin = Put(game, 2, 1, CARDS.CardSubType.COIN_1, 9);
            MoveOnto(game, "key RightArrow", 1, 2);
            // After the step the character has lost 2, the coin's bonus has dropped from 9 to
            // somewhere between 6 and 8, and the goblin holds gold and shows GOBLIN_1.
            Assert.Equal(12 - 2, character.health);
            Assert.InRange(coin.bonus, 6, 8);
            Assert.True(At(game, 2, 0).goblinsGold > 0);
            Assert.Equal("GOBLIN_1", ObjectOf(At(game, 2, 0)).mainSprite.GetComponent<SpriteRenderer>().sprite.name);

            character.mainWeaponAttackValue = 3;
            character.weaponSubTypeInPosession = CARDS.CardSubType.SWORD1;
            CardData vampire = Put(game, 2, 2, CARDS.CardSubType.EVIL_VAMPIRE, 8);
            // Attack 3 on the level-8 vampire leaves 5; it then stands in another cell, and its
            // data agrees with that cell.
            Move(game, "key DownArrow");
            Assert.Equal(5, vampire.health);
            Assert.NotEqual((2, 2), (vampire.row, vampire.column));
            AssertCell(game, vampire, vampire.row, vampire.column);

            // the evil thief shoots: an arrow's trail flies from the character to the thief and is gone once there
            CardData thief = Put(game, 0, 0, CARDS.CardSubType.EVIL_THIEF, 5);
            // Makes the cell left of the character a plain step, so the move only sets off the
            // thief.
            Put(game, 1, 1, EMPTY, 0);
            Random.InitState(1); // a move on which he shoots: half of them
            Input.PressKey(KeyCode.LeftArrow);
            GameObject arrow = null;
            // The key is pressed rather than run as a command, so frames are stepped one by one,
            // up to 120, until the trail object appears.
            for (int frame = 0; frame < 120 && arrow == null; frame++)
            {
                Host.Frame();
                arrow = Host.AllObjects.FirstOrDefault(o => o.name == "ArrowTrailPrefab(Clone)");
            }
            Assert.Same(ObjectOf(thief).gameObject, arrow.GetComponent<MoveGamobjectToTarget>().target);
            // Run, not Move, since only the trail's disappearance is checked here.
            game.Run("wait 1");
            Assert.DoesNotContain(Host.AllObjects, o => o.name == "ArrowTrailPrefab(Clone)");
        }
    }

    [Fact]
    public void SellingTheWeaponGivesItsGoldAndTheSpecialOnesTheirEffect()
    {
        using (Game game = EmptyBoard())
        {
            CardData character = Character(game);
            // A level-5 healing sword with bonus 4; sold at health 3 it gives 3 + 5 = 8, the bonus
            // 4 as gold, and attack 0.
            Put(game, 1, 2, CARDS.CardSubType.SWORD_HEALING, 5).bonus = 4;
            Move(game, "key RightArrow");
            character.health = 3;
            Move(game, "press WeaponSellWeaponClicked");
            Assert.Equal((8, 0), (character.health, character.mainWeaponAttackValue));
            Assert.Equal("4", game.Text(game.Menu.graphics.goldTextObject));
            Assert.False(game.Menu.weaponCellGroup.activeSelf);

            // Selling the hurricane sword changes the board: the cells beside the character at
            // (1,1) are no longer empty, while (0,0) still is.
            MoveOnto(game, "key LeftArrow", 1, 1, CARDS.CardSubType.SWORD_HURRICANE, 3);
            Move(game, "press WeaponSellWeaponClicked");
            Assert.DoesNotContain(new[] { At(game, 1, 0), At(game, 1, 2) }, c => c.cardSubType == EMPTY);
            Assert.Equal(EMPTY, At(game, 0, 0).cardSubType);

            CardData pig = Put(game, 0, 1, CARDS.CardSubType.PIG, 9);
            character.mainWeaponAttackValue = 3;
            // Set again before each use because the attack uses the weapon up: the pig goes 9 to 6
            // and burns.
            character.weaponSubTypeInPosession = CARDS.CardSubType.WAND_FIRE_SPECIAL;
            Move(game, "key UpArrow");
            Assert.Equal((6, CardData.CardCurrentEffect.BURNING), (pig.health, pig.currentEffect));
            character.mainWeaponAttackValue = 3;
            character.weaponSubTypeInPosession = CARDS.CardSubType.WAND_FIRE_SPECIAL;
            // Selling the special wand halves the burning pig, 6 / 2 = 3, and the sale's move
            // burns it on, to 2.
            Move(game, "press WeaponSellWeaponClicked");
            Assert.Equal(6 / 2 - 1, pig.health); // burning cards lose half, then the sale's move burns on
        }
    }

    [Theory]
    [InlineData(1)]
    [InlineData(3)]
    public void AFightTooStrongKillsThenTheScoreShowsRestartStartsAgainAndQuitGoesToTheMenu(int level)
    {
        using (Game game = EmptyBoard(0, level))
        {
            // bare-handed against an enemy as strong as it: the player's choice, and the end
            MoveOnto(game, "key RightArrow", 1, 2, CARDS.CardSubType.COIN_1, 7);
            Put(game, 0, 2, CARDS.CardSubType.PIG, 12);
            // Run, not Move, because the level ends in GAMEOVER, not WAITING, and Move would fail.
            // Bare-handed against a level-12 pig with health 12, the character ends at 0.
            game.Run("key UpArrow", "wait 2");
            Assert.Equal(0, Character(game).health);
            Assert.Equal(LevelControl.GameState.GAMEOVER, Level(game).gameState);
            // Below level 3 the plain panel shows; from level 3 the panel with the score.
            GameObject panel = level < 3 ? game.Menu.gameOverPanel : game.Menu.gameOverWithScorePanel;
            Assert.True(panel.activeSelf);
            Assert.Equal("7", game.Text(level < 3 ? game.Menu.gameOverScoreText : game.Menu.gameOverWithScoreScoreText));

            // After the restart the level waits again: the panel is hidden, health is 12, this
            // level's gold is 0, and a plain move works.
            Move(game, "press GameOverRestartLevel");
            Assert.False(panel.activeSelf);
            Assert.Equal((12, 0), (Character(game).health, Level(game).goldRecievedOnThisLevel.Variable));
            Move(game, "key RightArrow");

            game.Run("press GameOverQuitToMenu");
            // After the quit the main menu shows and no card objects remain.
            Assert.Same(game.Menu.mainMenuScreen, game.Menu.activeScreen);
            Assert.Empty(Graphics1.cardsGameObjectList);
        }
    }

    [Fact]
    public void VampireDrinksThiefStealsBlacksmithStacksAlchemistGetsMore()
    {
        using (Game game = EmptyBoard(4))
        {
            // Character 4 starts at 11; the level-3 pig costs 3 and gives back 2: 11 - 3 + 2 = 10.
            MoveOnto(game, "key RightArrow", 1, 2, CARDS.CardSubType.PIG, 3);
            Assert.Equal(11 - 3 + 2, Character(game).health);
        }
        using (Game game = EmptyBoard(6))
        {
            // Character 6 takes 3 gold from the level-6 pig.
            MoveOnto(game, "key RightArrow", 1, 2, CARDS.CardSubType.PIG, 6);
            Assert.Equal("3", game.Text(game.Menu.graphics.goldTextObject));
        }
        using (Game game = EmptyBoard(8))
        {
            Character(game).health = 2;
            // Character 8 gets 6 from the level-4 potion: 2 + 6 = 8.
            MoveOnto(game, "key RightArrow", 1, 2, CARDS.CardSubType.HEALTH_SMALL, 4);
            Assert.Equal(2 + 6, Character(game).health);
        }
        using (Game game = EmptyBoard(7))
        {
            CardData character = Character(game);
            Put(game, 1, 2, CARDS.CardSubType.SWORD1, 2).bonus = 2;
            Move(game, "key RightArrow");
            // A second sword does not replace the first: attack stays 2 with SWORD1, and the spare
            // slot shows SWORD2 with 4.
            Put(game, 1, 1, CARDS.CardSubType.SWORD2, 2).bonus = 4;
            Move(game, "key LeftArrow");
            Assert.Equal((2, CARDS.CardSubType.SWORD1), (character.mainWeaponAttackValue, character.weaponSubTypeInPosession));
            Assert.True(game.Menu.weapon0Sprite.activeSelf);
            Assert.Equal(("SWORD2", "4"), (game.Sprite(game.Menu.weapon0Sprite), game.Text(game.Menu.weapon0Text)));

            Put(game, 0, 1, CARDS.CardSubType.PIG, 5);
            // After the fight with the level-5 pig the spare takes over, attack 4 with SWORD2, and
            // the slot is hidden.
            Move(game, "key UpArrow");
            Assert.Equal((4, CARDS.CardSubType.SWORD2), (character.mainWeaponAttackValue, character.weaponSubTypeInPosession));
            Assert.False(game.Menu.weapon0Sprite.activeSelf);
        }
    }
}
