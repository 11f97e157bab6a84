using UnityEngine;

// the up-to-three powers selected for a battle
public class LogicPowers : MonoBehaviour
{
    public int numberOfSelectedPowers;

    // the battle's top panel: an icon for each selected power (with its PowerData and recharge text) and their pulsing outlines
    public GameObject[] battlePowerIcons;
    public GameObject[] battlePowerPulsingOutlines;

    const int emptyPowerSlot = 20;

    LevelControl levelControl;
    POWERS powers;

    void Awake()
    {
        levelControl = GetComponent<LevelControl>();
        powers = GetComponent<POWERS>();
    }

    public void StartGameFieldData()
    {
        GameAndCharacterData gameAndCharacterData = levelControl.gameAndCharacterData;
        gameAndCharacterData.FillThreeSelectedPowersArray();
        numberOfSelectedPowers = 0;

        for (int i = 0; i < 3; i++)
        {
            int powerID = gameAndCharacterData.threePowersSelected[i];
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
            powerData.currentRechargeTimer = powerData.rechargeTime;
            powerData.powerStrength = powers.GetPowerStrengthByIDAndLevel(powerID, powerData.powerLevel);

            battlePowerIcons[i].GetComponent<SpriteRenderer>().sprite = powers.GetSpriteById(powerID);
            battlePowerIcons[i].GetComponent<TextMesh>().text = powerData.currentRechargeTimer.ToString();
        }

        // every power has to recharge before its first use
        levelControl.powerState = LevelControl.PowerState.PLAYER_CANNOT_USE_POWER;
        TurnOffAllPulsingSprites();
    }

    public void ActivatePowersIfTimersAreZero(ref float delay)
    {
        throw new System.NotImplementedException();
    }

    public void PotionCardClickedToExplode(CardData cardData)
    {
        throw new System.NotImplementedException();
    }

    public void CardClickedToTeleport(CardData cardData)
    {
        throw new System.NotImplementedException();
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
        for (int i = 0; i < 3; i++)
        {
            battlePowerPulsingOutlines[i].SetActive(false);
        }
    }
}
