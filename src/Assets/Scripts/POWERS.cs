using UnityEngine;

// the nine powers: ids 0..8, names 502.., descriptions 514..
// 0 heal, 1 gold at the start, 2 sharper weapon, 3 thunder on all enemies, 4 an enemy turns to gold,
// 5 explode a potion, 6 shield: more max health and all of it back, 7 poison all enemies, 8 swap with a card
public class POWERS : MonoBehaviour
{
    readonly bool[] powerIsActive = { true, false, true, true, true, true, true, true, true }; // active powers recharge and act in battle
    readonly int[] baseStrength = { 3, 10, 2, 2, 1, 3, 1, 2, 1 };
    readonly int[] strengthPerLevel = { 1, 10, 1, 1, 0, 1, 1, 1, 0 };
    readonly int[] baseRechargeTime = { 12, 0, 14, 15, 18, 14, 20, 16, 10 };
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
        return powerIsActive[powerID] ? baseRechargeTime[powerID] - level : 0;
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
