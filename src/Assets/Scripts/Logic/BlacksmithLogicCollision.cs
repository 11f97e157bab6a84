// a weapon taken while he holds one goes to his stack, while it has room
public class BlacksmithLogicCollision : LogicCollision
{
    protected override void TakeWeapon(CardData characterCard, CardData weaponCard)
    {
        int freeSlot = System.Array.IndexOf(weaponArray, null);
        if (characterCard.mainWeaponAttackValue > 0 && freeSlot >= 0)
        {
            weaponArray[freeSlot] = weaponCard;
            DrawWeaponArray();
        }
        else
        {
            base.TakeWeapon(characterCard, weaponCard);
        }
    }
}
