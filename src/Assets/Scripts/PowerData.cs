/*
 * Component storing a power's identifier, level, strength and recharge counters as public fields.
 */
using UnityEngine;

public class PowerData : MonoBehaviour {

    public int powerID;
    public int powerLevel;
    public int rechargeTime;
    public int currentRechargeTimer;
    public int powerStrength;
}
