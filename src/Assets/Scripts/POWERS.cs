using UnityEngine;

// the nine powers: ids 0..8
public class POWERS : MonoBehaviour
{
    public Sprite GetSpriteById(int powerID)
    {
        throw new System.NotImplementedException();
    }

    public bool IsPowerActive(int powerID)
    {
        throw new System.NotImplementedException();
    }

    public int GetPowerStrengthByIDAndLevel(int powerID, int level)
    {
        throw new System.NotImplementedException();
    }

    public int GetRechargeTimeByIDAndLevel(int powerID, int level)
    {
        throw new System.NotImplementedException();
    }

    public int GetPriceToUpgradePowerFromThisLevel(int powerID, int level)
    {
        throw new System.NotImplementedException();
    }

    public int GetMaxLevelByPowerID(int powerID)
    {
        throw new System.NotImplementedException();
    }

    public int GetScoreToUnlockThisPower(int powerID)
    {
        throw new System.NotImplementedException();
    }

    public int GetDungeonNumberToUnlockThisPower(int powerID)
    {
        throw new System.NotImplementedException();
    }
}
