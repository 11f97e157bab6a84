using UnityEngine;

// the up-to-three powers selected for a battle
public class LogicPowers : MonoBehaviour
{
    public int numberOfSelectedPowers;

    public void StartGameFieldData()
    {
        throw new System.NotImplementedException();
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
        throw new System.NotImplementedException();
    }

    public void TurnOffAllPulsingSprites()
    {
        throw new System.NotImplementedException();
    }
}
