/*
 * Powers are set up on the battle icons from the selected powers, and their recharge is counted
 * down on each move. Powers that act by themselves fire when their count reaches zero. Potion
 * blast and teleport instead stay charged and set levelControl.powerState, so that a later tap on
 * a card calls PotionCardClickedToExplode or CardClickedToTeleport. StartGameFieldData has to run
 * first, since the other methods read the PowerData it writes on the icons. The three outlines are
 * turned off at setup, and DrawPulsingOutlineForPendingPower lights the outline of a chosen power.
 */
using UnityEngine;
using System.Collections.Generic;

// the up-to-three powers selected for a battle
public class LogicPowers : MonoBehaviour
{
    public int numberOfSelectedPowers;

    // the battle's top panel: an icon for each selected power (with its PowerData and recharge text) and their pulsing outlines
    public GameObject[] battlePowerIcons;
    public GameObject[] battlePowerPulsingOutlines;

    const int emptyPowerSlot = 20;
    const int startGoldPowerID = 1, potionBlastPowerID = 5, teleportPowerID = 8;
    const float powerEffectDelay = 0.4f;

    LevelControl levelControl;
    POWERS powers;
    Graphics1 graphics;
    LogicHelperMethods logicHelperMethods;

    void Awake()
    {
        levelControl = GetComponent<LevelControl>();
        powers = GetComponent<POWERS>();
        graphics = GetComponent<Graphics1>();
        logicHelperMethods = GetComponent<LogicHelperMethods>();
    }

    public void StartGameFieldData()
    {
        GameAndCharacterData gameAndCharacterData = levelControl.gameAndCharacterData;
        // threePowersSelected has to be filled before the loop reads it.
        gameAndCharacterData.FillThreeSelectedPowersArray();
        numberOfSelectedPowers = 0;

        for (int i = 0; i < 3; i++)
        {
            int powerID = gameAndCharacterData.threePowersSelected[i];
            // An emptyPowerSlot value hides that icon and skips the slot.
            battlePowerIcons[i].SetActive(powerID != emptyPowerSlot);
            if (powerID == emptyPowerSlot)
            {
                continue;
            }

            numberOfSelectedPowers++;
            PowerData powerData = battlePowerIcons[i].GetComponent<PowerData>();
            powerData.powerID = powerID;
            powerData.powerLevel = gameAndCharacterData.powersLevels[powerID];
            powerData.rechargeTime = powers.GetRechargeTimeByIDAndLevel(powerID, powerData.powerLevel);
            // The count starts full. With a recharge time of 5, the power first reaches zero on
            // the fifth call of ActivatePowersIfTimersAreZero.
            powerData.currentRechargeTimer = powerData.rechargeTime;
            powerData.powerStrength = powers.GetPowerStrengthByIDAndLevel(powerID, powerData.powerLevel);

            battlePowerIcons[i].GetComponent<SpriteRenderer>().sprite = powers.GetSpriteById(powerID);
            if (powerID == startGoldPowerID)
            {
                // The start gold power pays out once at setup, through the dungeon's multiplier
                // like any other gold.
                levelControl.logicData.IncreaseGoldAndCallGoldAnimation(powerData.powerStrength, levelControl.graphics, levelControl);
            }
            battlePowerIcons[i].GetComponent<TextMesh>().text = powerData.currentRechargeTimer.ToString();
        }

        // every power has to recharge before its first use
        levelControl.powerState = LevelControl.PowerState.PLAYER_CANNOT_USE_POWER;
        TurnOffAllPulsingSprites();
    }

    // each move counts the active powers' recharge down; at zero a power acts, or waits for what it needs
    public void ActivatePowersIfTimersAreZero(ref float delay)
    {
        for (int i = 0; i < numberOfSelectedPowers; i++)
        {
            PowerData powerData = battlePowerIcons[i].GetComponent<PowerData>();
            // An inactive power's count does not move.
            if (!powers.IsPowerActive(powerData.powerID))
            {
                continue;
            }

            if (powerData.currentRechargeTimer > 0)
            {
                powerData.currentRechargeTimer--;
            }
            // When ActivatePower returns false, the count stays at 0 and the power tries again on
            // the next move.
            if (powerData.currentRechargeTimer == 0 && ActivatePower(powerData))
            {
                // This raises the caller's delay to at least 0.4 so that the effect can play out.
                delay = Mathf.Max(delay, powerEffectDelay);
                powerData.currentRechargeTimer = powerData.rechargeTime;
            }
        }
        ShowPowersState();
    }

    // the recharge counts on the icons, and which charged power waits for a long-press
    void ShowPowersState()
    {
        for (int i = 0; i < numberOfSelectedPowers; i++)
        {
            battlePowerIcons[i].GetComponent<TextMesh>().text = battlePowerIcons[i].GetComponent<PowerData>().currentRechargeTimer.ToString();
        }

        // The state is recomputed from scratch. When both potion blast and teleport are charged,
        // potion blast wins.
        levelControl.powerState = LevelControl.PowerState.PLAYER_CANNOT_USE_POWER;
        if (GetChargedPower(potionBlastPowerID) != null)
        {
            levelControl.powerState = LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_POTION_TO_EXPLODE;
        }
        else if (GetChargedPower(teleportPowerID) != null)
        {
            levelControl.powerState = LevelControl.PowerState.WAITING_FOR_PLAYER_TO_POINT_ON_CARD_TO_SWAP;
        }
        levelControl.menuManager.ShowPowersMessageOrGoldAndPowers();
    }

    // false when the power has nothing to act on yet: it stays charged
    bool ActivatePower(PowerData powerData)
    {
        CardData character = levelControl.logicData.characterCardData;
        int strength = powerData.powerStrength;

        // Any ID not listed, start gold included, returns false and so stays charged at zero.
        switch (powerData.powerID)
        {
            case 0: // regeneration
                levelControl.logicCollision.Heal(character, strength, false);
                return true;
            case 2: // sharpening
                // Sharpening needs a weapon already held, so it waits until the main weapon's
                // attack is above 0.
                if (character.mainWeaponAttackValue <= 0)
                {
                    return false;
                }
                character.mainWeaponAttackValue += strength;
                graphics.ExecuteCardAnimationForThisCardData(character, new CardAnimationInstruction(CardGraphics.AnimationType.REFRESH_VISUALS));
                return true;
            case 3: // thunder
                // Thunder hits every enemy, and damageDealt is thrown away. It returns true even
                // when there are no enemies, so the recharge restarts.
                foreach (CardData enemy in GetAllEnemies())
                {
                    int damageDealt = 0;
                    levelControl.logicCollision.CardGotAttackedFromDistance(CARDS.CardSubType.NULL, enemy, strength, ref damageDealt, LevelControl.Direction.NULL, 0, true);
                }
                return true;
            case 4: // midas
                List<CardData> enemies = GetAllEnemies();
                if (enemies.Count == 0)
                {
                    return false;
                }
                // The int Random.Range excludes its upper end, so any enemy can be picked.
                levelControl.logicCollision.Reborn(enemies[Random.Range(0, enemies.Count)], 0);
                return true;
            case 6: // shield
                character.maxHealth += strength;
                // Raising the maximum and then healing by the whole new maximum refills the
                // character's health.
                levelControl.logicCollision.Heal(character, character.maxHealth, false);
                return true;
            case 7: // poison cloud
                foreach (CardData enemy in GetAllEnemies())
                {
                    levelControl.logicCollision.Poison(enemy, strength);
                }
                return true;
        }
        return false; // 5 and 8 wait for a long-press
    }

    List<CardData> GetAllEnemies()
    {
        List<CardData> enemies = new List<CardData>();
        // A foreach over a 2D array walks it row by row.
        foreach (CardData cardData in levelControl.logicData.cardsDataArray)
        {
            if (cardData.cardType == CARDS.CardType.ENEMY)
            {
                enemies.Add(cardData);
            }
        }
        return enemies;
    }

    PowerData GetChargedPower(int powerID)
    {
        for (int i = 0; i < numberOfSelectedPowers; i++)
        {
            PowerData powerData = battlePowerIcons[i].GetComponent<PowerData>();
            // Charged means the count is exactly 0.
            if (powerData.powerID == powerID && powerData.currentRechargeTimer == 0)
            {
                return powerData;
            }
        }
        return null;
    }

    public void PotionCardClickedToExplode(CardData cardData)
    {
        // This expects a charged potion blast. ShowPowersState sets the waiting state only when
        // one exists.
        PowerData powerData = GetChargedPower(potionBlastPowerID);
        levelControl.logicCollision.ExplodeCard(cardData, powerData.powerStrength);
        UsePendingPower(powerData);
    }

    public void CardClickedToTeleport(CardData cardData)
    {
        // Tapping the character itself does nothing and leaves the power charged.
        if (cardData.cardType == CARDS.CardType.CHARACTER)
        {
            return;
        }
        logicHelperMethods.SwapTwoCards(levelControl.logicData.characterCardData, cardData, 0);
        UsePendingPower(GetChargedPower(teleportPowerID));
    }

    void UsePendingPower(PowerData powerData)
    {
        // This restarts the recharge, then recomputes the state, which may pass to the other power
        // if it is still charged.
        powerData.currentRechargeTimer = powerData.rechargeTime;
        ShowPowersState();
    }

    public void DrawPulsingOutlineForPendingPower(int powerID)
    {
        for (int i = 0; i < numberOfSelectedPowers; i++)
        {
            if (battlePowerIcons[i].GetComponent<PowerData>().powerID == powerID)
            {
                battlePowerPulsingOutlines[i].SetActive(true);
            }
        }
    }

    public void TurnOffAllPulsingSprites()
    {
        // All three outlines are cleared, whatever the number of selected powers.
        for (int i = 0; i < 3; i++)
        {
            battlePowerPulsingOutlines[i].SetActive(false);
        }
    }
}
