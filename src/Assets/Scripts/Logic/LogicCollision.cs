using UnityEngine;

// what happens when the character moves onto a card; the base of the nine characters
public class LogicCollision : MonoBehaviour
{
    protected Graphics1 graphics;
    protected Sound sound;
    protected LogicHelperMethods logicHelperMethods;
    protected LevelControl levelControl;

    // the blacksmith's stack of spare weapons, shown beside the battle's bottom panel
    protected CardData[] weaponArray = new CardData[2];

    public void Initiate()
    {
        graphics = GetComponent<Graphics1>();
        sound = GetComponent<Sound>();
        logicHelperMethods = GetComponent<LogicHelperMethods>();
        levelControl = GetComponent<LevelControl>();
    }

    public bool CanClashWithThisCard(CardData characterCard, CardData otherCard)
    {
        throw new System.NotImplementedException();
    }

    public void ClashCardsData(CardData characterCard, CardData otherCard)
    {
        throw new System.NotImplementedException();
    }

    public virtual void ClashWithEnemyWithSword(CardData characterCard, CardData otherCard, float delay, LevelControl.Direction directionInWhichCharacterCardAttacked)
    {
        throw new System.NotImplementedException();
    }

    public virtual void ClashWithEnemyWithMace(CardData characterCard, CardData otherCard, LevelControl.Direction directionInWhichCharacterCardAttacked, float delay)
    {
        throw new System.NotImplementedException();
    }

    public virtual void CardGotAttackedFromDistance(CARDS.CardSubType attackingSubType, CardData cardData, int attackValue, ref int damageDealt, LevelControl.Direction directionFromAttackingCardToThisCard, float delay, bool thisIsSpecialAttack)
    {
        throw new System.NotImplementedException();
    }

    public void HitEnemyWithSword(CardData characterCard, CardData enemyCard, float delay, int attackValue, LevelControl.Direction direction)
    {
        throw new System.NotImplementedException();
    }

    public void HitEnemyWithMace(CardData characterCard, CardData enemyCard, float delay, int attackValue, LevelControl.Direction direction, bool isSecondaryHit)
    {
        throw new System.NotImplementedException();
    }

    public void ExplodeCard(CardData cardData, int explosionStrength)
    {
        throw new System.NotImplementedException();
    }

    public void ApplyHurricaneEffect(CardData cardData, int row, float delay)
    {
        throw new System.NotImplementedException();
    }

    public void NullifyWeaponArray()
    {
        weaponArray = new CardData[2];
        DrawWeaponArray();
    }

    protected void DrawWeaponArray()
    {
        MenuManager menuManager = levelControl.menuManager;
        menuManager.weaponStackHolder.SetActive(levelControl.logicData.characterCardData.cardSubType == CARDS.CardSubType.CHARACTER_BLACKSMITH);
        DrawWeapon(weaponArray[0], menuManager.weapon0Sprite, menuManager.weapon0Text);
        DrawWeapon(weaponArray[1], menuManager.weapon1Sprite, menuManager.weapon1Text);
    }

    void DrawWeapon(CardData weapon, GameObject weaponSprite, GameObject weaponText)
    {
        weaponSprite.SetActive(weapon != null);
        weaponText.SetActive(weapon != null);
        if (weapon != null)
        {
            weaponSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/Cards/" + weapon.cardSubType.ToString());
            weaponText.GetComponent<TextMesh>().text = weapon.bonus.ToString();
        }
    }

    public void TakeWeaponFromtheArray()
    {
        throw new System.NotImplementedException();
    }
}
