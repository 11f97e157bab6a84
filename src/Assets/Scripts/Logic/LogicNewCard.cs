using UnityEngine;
using System.Collections.Generic;

// deals the cards of the level: the whole board at the start and one card at a time later
public class LogicNewCard : MonoBehaviour
{
    // how often each card type is dealt, in CARDS.CardType's order
    static readonly int[] cardTypeWeights = { 0, 0, 45, 10, 12, 15, 3, 15 };
    const float cardLevelSpread = 0.4f; // a card's level is the difficulty give or take this share
    const int movesPerDifficultyStep = 5;
    const int bombTimerAtStart = 5;

    // the traps that act without a strength of their own
    static readonly CARDS.CardSubType[] trapsWithoutStrength =
    {
        CARDS.CardSubType.HURRICANE, CARDS.CardSubType.PORTAL, CARDS.CardSubType.SHUFFLE, CARDS.CardSubType.FIRE_STORM_SPELL
    };

    // the character's start cell; the 4x4 board has no middle one
    protected int characterStartRow = 1, characterStartColumn = 1;

    LevelControl levelControl;
    CARDS cards;
    LogicHelperMethods logicHelperMethods;
    Graphics1 graphics;

    protected virtual void Awake()
    {
        levelControl = GetComponent<LevelControl>();
        cards = GetComponent<CARDS>();
        logicHelperMethods = GetComponent<LogicHelperMethods>();
        graphics = GetComponent<Graphics1>();
    }

    // the character in its start cell and random cards of the level around it
    public void PopulateCardsDataArray()
    {
        LogicData logicData = levelControl.logicData;
        GameAndCharacterData gameAndCharacterData = levelControl.gameAndCharacterData;

        CardData characterCardData = logicData.cardsDataArray[characterStartRow, characterStartColumn];
        characterCardData.ChangeTo(CARDS.CardType.CHARACTER, logicData.characterSubType, 0, false);
        int characterID = levelControl.menuManager.GetCharacterIdBySybType(logicData.characterSubType);
        characterCardData.health = gameAndCharacterData.characterREALBaseHealth[characterID] + gameAndCharacterData.characterLevels[characterID];
        characterCardData.maxHealth = characterCardData.health;
        logicData.characterCardData = characterCardData;

        for (int row = 0; row < logicData.rowWidth; row++)
        {
            for (int column = 0; column < logicData.columnWidth; column++)
            {
                if (logicData.cardsDataArray[row, column] != characterCardData)
                {
                    ChangeCardAtThisLocation(row, column, CARDS.CardType.NULL, CARDS.CardSubType.NULL, 0, false);
                }
            }
        }
    }

    // the card in this cell becomes a new one; type NULL: a random card of the level
    public void ChangeCardAtThisLocation(int row, int column, CARDS.CardType cardType, CARDS.CardSubType cardSubType, int cardLevel, bool keepAge)
    {
        if (cardType == CARDS.CardType.NULL)
        {
            cardType = GetRandomCardType();
            List<CARDS.CardSubType> subTypes = cards.subTypesOfThisLevel[cardType];
            cardSubType = subTypes[Random.Range(0, subTypes.Count)];
            cardLevel = Mathf.Max(1, logicHelperMethods.RandomiseInt(GetDifficulty(), cardLevelSpread));
        }

        CardData cardData = levelControl.logicData.cardsDataArray[row, column];
        cardData.ChangeTo(cardType, cardSubType, cardLevel, keepAge);

        switch (cardType)
        {
            case CARDS.CardType.ENEMY:
                cardData.health = cardData.maxHealth = cardLevel;
                break;
            case CARDS.CardType.TRAP:
                if (System.Array.IndexOf(trapsWithoutStrength, cardSubType) < 0)
                {
                    cardData.health = cardData.maxHealth = cardLevel; // the harm it does
                }
                if (cards.BombsList.Contains(cardSubType))
                {
                    cardData.bombTimer = bombTimerAtStart;
                }
                if (cards.listOfAllRotatingTraps.Contains(cardSubType))
                {
                    cardData.trapDirectionsList.AddRange(GetTrapDirections(cardSubType));
                }
                break;
            case CARDS.CardType.WEAPON:
                int startingDifficulty = levelControl.levelsData.GetStartingDifficultyBasedOnGameLevel(levelControl.currentLevel);
                int startingStrength = LevelsData.GetStartingWeaponStrengthBasedOnGameLevel(levelControl.currentLevel);
                cardData.bonus = Mathf.Max(1, Mathf.RoundToInt(startingStrength * cardLevel / (float)startingDifficulty));
                break;
            default:
                cardData.bonus = cardLevel; // the health of a potion, the gold of a coin
                break;
        }
    }

    public void ChangeAndAnimateCardAtThisLocation(int row, int column, CARDS.CardType cardType, CARDS.CardSubType cardSubType, int cardLevel, bool keepAge, float delay)
    {
        ChangeCardAtThisLocation(row, column, cardType, cardSubType, cardLevel, keepAge);
        graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.cardsDataArray[row, column],
            new CardAnimationInstruction(CardGraphics.AnimationType.CHANGED, delay));
    }

    // grows from the dungeon's starting difficulty by its step every few moves of the character
    int GetDifficulty()
    {
        int level = levelControl.currentLevel;
        int moves = levelControl.logicData.characterCardData.thisCardAgeInSteps;
        return levelControl.levelsData.GetStartingDifficultyBasedOnGameLevel(level)
            + Mathf.RoundToInt(levelControl.levelsData.GetDifficultyIncreaseStepBasedOnLevel(level) * (moves / movesPerDifficultyStep));
    }

    CARDS.CardType GetRandomCardType()
    {
        int totalWeight = 0;
        foreach (CARDS.CardType cardType in cards.subTypesOfThisLevel.Keys)
        {
            totalWeight += cardTypeWeights[(int)cardType];
        }

        int pick = Random.Range(0, totalWeight);
        foreach (CARDS.CardType cardType in cards.subTypesOfThisLevel.Keys)
        {
            pick -= cardTypeWeights[(int)cardType];
            if (pick < 0)
            {
                return cardType;
            }
        }
        return CARDS.CardType.ENEMY;
    }

    // where a rotating trap points before its first turn: _1 one way, _2_1 both ways of a line, _2_2 a corner, _3 three ways
    LevelControl.Direction[] GetTrapDirections(CARDS.CardSubType trapSubType)
    {
        switch (trapSubType)
        {
            case CARDS.CardSubType.ROTATING_SPIKES_2_1:
            case CARDS.CardSubType.ROTATING_CANNON_2_1:
                return new[] { LevelControl.Direction.UP, LevelControl.Direction.DOWN };
            case CARDS.CardSubType.ROTATING_SPIKES_2_2:
            case CARDS.CardSubType.ROTATING_CANNON_2_2:
                return new[] { LevelControl.Direction.UP, LevelControl.Direction.RIGHT };
            case CARDS.CardSubType.ROTATING_SPIKES_3:
            case CARDS.CardSubType.ROTATING_CANNON_3:
                return new[] { LevelControl.Direction.UP, LevelControl.Direction.RIGHT, LevelControl.Direction.DOWN };
            default:
                return new[] { LevelControl.Direction.UP };
        }
    }
}
