using UnityEngine;

// the nine powers: ids 0..8, names 502.., descriptions 514..
// 0 heal, 1 gold at start, 2 weapon at start, 3 lightning on all enemies, 4 an enemy turns to gold,
// 5 explode a potion, 6 more max health, 7 poison all enemies, 8 swap with a card
public class POWERS : MonoBehaviour
{
    readonly bool[] powerIsActive = { true, false, false, true, true, true, false, true, true }; // active powers recharge and act in battle
    readonly int[] baseStrength = { 3, 10, 2, 2, 1, 3, 2, 2, 1 };
    readonly int[] strengthPerLevel = { 1, 10, 1, 1, 0, 1, 1, 1, 0 };
    readonly int[] baseRechargeTime = { 12, 0, 0, 15, 18, 14, 0, 16, 10 };
    readonly int[] maxLevel = { 5, 5, 5, 5, 4, 5, 5, 5, 4 };
    readonly int[] scoreToUnlock = { 30, 40, 50, 60, 80, 100, 120, 150, 200 };
    readonly int[] dungeonToUnlock = { 1, 1, 2, 2, 3, 3, 4, 4, 5 };

    public Sprite GetSpriteById(int powerID)
    {
        return Resources.Load<Sprite>("Textures/Powers/POWER_" + powerID);
    }

    public bool IsPowerActive(int powerID)
    {
        return powerIsActive[powerID];
    }

    public int GetPowerStrengthByIDAndLevel(int powerID, int level)
    {
        return baseStrength[powerID] + strengthPerLevel[powerID] * level;
    }

    // moves until an active power acts again; one move less per level
    public int GetRechargeTimeByIDAndLevel(int powerID, int level)
    {
        return baseRechargeTime[powerID] - level;
    }

    public int GetPriceToUpgradePowerFromThisLevel(int powerID, int level)
    {
        return 200 * (level + 1) * (level + 1);
    }

    public int GetMaxLevelByPowerID(int powerID)
    {
        return maxLevel[powerID];
    }

    public int GetScoreToUnlockThisPower(int powerID)
    {
        return scoreToUnlock[powerID];
    }

    public int GetDungeonNumberToUnlockThisPower(int powerID)
    {
        return dungeonToUnlock[powerID];
    }
}
