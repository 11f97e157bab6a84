/*
 * Drives one card object on the board: InitialiseAndCreateVisuals stores its CardData, and every
 * refresh redraws the picture, the value and name texts, and the frame color from that data.
 * Animation instructions run as coroutines that wait for their delay, fire an animator trigger
 * named after the instruction's type, and then redraw, show an arrow or message, move the card or
 * shoot an arrow trail as the type asks. Awake finds the GameManager object by name to get the
 * menu, level and board-geometry components, so that object must be in the scene. The card's
 * picture, texts and arrows are child objects held in fields.
 */
using UnityEngine;
using System.Collections;

// the card object on the board: shows its CardData and plays the animations asked of it
public class CardGraphics : MonoBehaviour
{
    /// <summary>
    /// Each name is sent as an animator trigger string, so renaming a member changes the trigger
    /// that its clip must listen to.
    /// </summary>
    public enum AnimationType
    {
        HEALING_EFFECT,
        HEALTH_TEXT_INCREASE,
        FIRE_WAND_EXPLOSION_ON_HIT,
        HEALTH_TEXT_DECREASE,
        CHARACTER_USED_WEAPON_AND_IT_BROKE,
        ATTACK_TEXT_DECREASE,
        SHOW_TUTORIAL_ARROW_UP,
        SHOW_TUTORIAL_ARROW_RIGHT,
        SHOW_TUTORIAL_ARROW_DOWN,
        SHOW_TUTORIAL_ARROW_LEFT,
        RECIEVED_DAMAGE_AND_LIVED,
        REFRESH_VISUALS,
        GOT_HIT,
        SWORD_ATTACK_FROM_ABOVE,
        CHANGED,
        BONUS_TEXT_DECREASE,
        SUCKING_BLOOD,
        ARROW_TRAIL_FROM_CHARACTER_TO_TARGET,
        ARROW_HIT,
        PORTAL_BLACK_TEXTURE,
        SHOW_PORTAL_MESSAGE,
        REDRAW_CHARACTER_CACTUS_SPRITE,
        TURN_OFF_ALL_CONSTANT_EFFECTS,
        POISON_HIT,
        CACTUS_SPIKE,
        MOVE_CTHULHU_EYE,
        MOVE_BIG_EYES,
        FIRE_HIT,
        SPIDER_HIDE,
        HIDE_HEALTH,
        SPIDER_SHOW,
        SHOW_HEALTH,
        WATER_SHOOTING_EFFECT,
        WATER_FIRE_OFF,
        HEALING_SHOOTING_EFFECT,
        STEALING_GOLD,
        SHOW_PROPER_SPRITE,
        REDRAW_GOBLIN_SPRITE,
        BOMB_SHOW_NEW_SPRITE,
        SHOW_CORRECT_TRAP_SPIKES,
        IMAGE_ROTATED_90_DEGREES,
        BONUS_TEXT_INCREASE,
        CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE,
        MOVE,
    }

    /// <summary>
    /// Compared by reference with the queued card, and when the arrow trail seeks its target.
    /// </summary>
    public CardData thisCardData;
    /// <summary>
    /// Lives on the ObjectForAnimations child, not on this object.
    /// </summary>
    public Animator objectForAnimationsAnimator;

    // the parts of the card: its picture, its values, its name, the tutorial's arrows around it
    public GameObject mainSprite;
    public GameObject healthText;
    public GameObject attackText;
    public GameObject bonusText;
    public GameObject nameText;
    public GameObject arrowUp;
    public GameObject arrowRight;
    public GameObject arrowDown;
    public GameObject arrowLeft;
    public GameObject messageText; // the name of the room a portal led to

    /// <summary>
    /// One cell on a 3x3 board is 1.65 units, so a move to the next cell takes about 0.165 s.
    /// </summary>
    const float moveSpeed = 10f; // units a second
    const float arrowShowTime = 3f; // and a message's
    /// <summary>
    /// Five robberies, for example, still show GOBLIN_3.
    /// </summary>
    const int goblinSpritesWithLoot = 3; // GOBLIN_1..3: a bigger bag with each robbery
    static readonly Color usualFrameColor = Color.white;
    /// <summary>
    /// ChangeFrameToPointed uses the first of these colors; RefreshFrameColor uses the second for
    /// the card held in LevelControl.cardDataInQueToInteract.
    /// </summary>
    static readonly Color pointedFrameColor = new Color(1f, 0.9f, 0.5f);
    static readonly Color quedFrameColor = new Color(0.5f, 1f, 0.5f);

    MenuManager menuManager;
    LevelControl levelControl;
    CardDimentions cardDimentions;

    void Awake()
    {
        // Found by the name GameManager, so that object must exist and carry these components
        // before any card wakes.
        GameObject gameManager = GameObject.Find("GameManager");
        menuManager = gameManager.GetComponent<MenuManager>();
        levelControl = gameManager.GetComponent<LevelControl>();
        cardDimentions = gameManager.GetComponent<CardDimentions>();
    }

    /// <summary>
    /// Must come before any refresh or animation, since they all read thisCardData.
    /// </summary>
    public void InitialiseAndCreateVisuals(CardData cardData)
    {
        thisCardData = cardData;
        CreateOrRefreshVisuals();
    }

    public void CreateOrRefreshVisuals()
    {
        ShowProperSprite();
        RefreshTexts();
        RefreshFrameColor();
    }

    public void ShowProperSprite()
    {
        ChangeMainSprite();
        // Only the picture turns; the frame on this object keeps its rotation.
        mainSprite.GetComponent<Transform>().rotation = Quaternion.Euler(0, 0, thisCardData.cardRotationInDegrees);
    }

    public void ChangeMainSprite()
    {
        // Character cards show the skin MenuManager gives for their subtype; for other cards,
        // blindness shows the card back, and otherwise the sprite is named after the subtype and
        // its state, e.g. Textures/Cards/SKELETON.
        Sprite sprite;
        if (thisCardData.cardType == CARDS.CardType.CHARACTER)
        {
            sprite = menuManager.GetSkinSpriteFromCharacterSubType(thisCardData.cardSubType);
        }
        else if (CharacterIsBlind())
        {
            sprite = Resources.Load<Sprite>("Textures/Cards/CARD_BACK");
        }
        else
        {
            sprite = Resources.Load<Sprite>("Textures/Cards/" + GetSpriteNameShowingThisCardsState());
        }
        mainSprite.GetComponent<SpriteRenderer>().sprite = sprite;
    }

    // a bomb shows its timer, folding spikes whether they are up, a goblin how often it has robbed
    string GetSpriteNameShowingThisCardsState()
    {
        // Bombs are checked first. A BOMB with timer 2 gives BOMB_2, raised folding spikes give
        // FOLDING_SPIKES_ACTIVE, a goblin that robbed once gives GOBLIN_1, and one that never
        // robbed gives plain GOBLIN.
        string subTypeName = thisCardData.cardSubType.ToString();
        if (levelControl.cards.BombsList.Contains(thisCardData.cardSubType))
        {
            return subTypeName + "_" + thisCardData.bombTimer;
        }
        if ((thisCardData.cardSubType == CARDS.CardSubType.FOLDING_SPIKES || thisCardData.cardSubType == CARDS.CardSubType.FOLDING_SPIKES_POISONED)
            && thisCardData.trapSpikesAreActive)
        {
            return subTypeName + "_ACTIVE";
        }
        if (thisCardData.cardSubType == CARDS.CardSubType.GOBLIN && thisCardData.goblinNumberOfSuccessfulRoberies > 0)
        {
            return subTypeName + "_" + Mathf.Min(thisCardData.goblinNumberOfSuccessfulRoberies, goblinSpritesWithLoot);
        }
        return subTypeName;
    }

    // a blind character sees only the backs of the other cards
    bool CharacterIsBlind()
    {
        // Blindness is a single flag in logicData for the whole board; the character card itself
        // is never hidden.
        return levelControl.logicData.characterIsBlind && thisCardData.cardType != CARDS.CardType.CHARACTER;
    }

    void RefreshTexts()
    {
        CARDS.CardType cardType = thisCardData.cardType;
        bool valuesShown = !CharacterIsBlind();

        // && binds tighter than ||, so health shows for every character and enemy, but for a trap
        // only when its health is above 0; a hidden spider or blindness hides it in every case.
        ShowValue(healthText, valuesShown && !thisCardData.spiderIsHidden && (cardType == CARDS.CardType.CHARACTER || cardType == CARDS.CardType.ENEMY
            || cardType == CARDS.CardType.TRAP && thisCardData.health > 0), thisCardData.health);
        // Attack shows only on the character, and only while it holds a weapon.
        ShowValue(attackText, valuesShown && cardType == CARDS.CardType.CHARACTER && thisCardData.mainWeaponAttackValue > 0, thisCardData.mainWeaponAttackValue);
        if (cardType == CARDS.CardType.CHARACTER)
        {
            // the weapon cell below the board shows the character's weapon, where it is sold
            menuManager.weaponCellGroup.SetActive(thisCardData.mainWeaponAttackValue > 0);
            if (thisCardData.mainWeaponAttackValue > 0)
            {
                // The cell's picture is the weapon subtype's own sprite, e.g.
                // Textures/Cards/SWORD1.
                menuManager.weaponCellSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/Cards/" + thisCardData.weaponSubTypeInPosession.ToString());
            }
        }
        // Bonus shows only for weapons, health, coins and rare bonuses whose bonus is above 0.
        ShowValue(bonusText, valuesShown && thisCardData.bonus > 0
            && (cardType == CARDS.CardType.WEAPON || cardType == CARDS.CardType.HEALTH || cardType == CARDS.CardType.COIN || cardType == CARDS.CardType.RARE_BONUS), thisCardData.bonus);

        GameAndCharacterData gameAndCharacterData = menuManager.gameAndCharacterData;
        // Names show only when data3 equals 1 and the character is not blind; the text is still
        // set either way.
        nameText.SetActive(valuesShown && gameAndCharacterData.data3 == 1);
        int nameID = menuManager.translationData.GetIDBasedOnThisName(thisCardData.cardSubType.ToString());
        // The row is the ID found for the subtype's name, and the column is the chosen language.
        nameText.GetComponent<TextMesh>().text = menuManager.translationData.translationsArray[nameID, gameAndCharacterData.languageID];
    }

    void ShowValue(GameObject textObject, bool shown, int value)
    {
        // The text is written even while hidden, so it is already current when the object is shown
        // again.
        textObject.SetActive(shown);
        textObject.GetComponent<TextMesh>().text = value.ToString();
    }

    public void RefreshFrameColor()
    {
        // A reference comparison: only the very CardData instance queued in LevelControl gets the
        // green frame.
        GetComponent<SpriteRenderer>().color = LevelControl.cardDataInQueToInteract == thisCardData ? quedFrameColor : usualFrameColor;
    }

    public void ChangeFrameToPointed()
    {
        GetComponent<SpriteRenderer>().color = pointedFrameColor;
    }

    public void ChangeFrameToUsual()
    {
        GetComponent<SpriteRenderer>().color = usualFrameColor;
    }

    public void ExecuteAnimationInstruction(CardAnimationInstruction animationInstruction)
    {
        // Each call starts its own coroutine, so instructions with different delays run side by
        // side; StopAllCoroutinesOfThisCard cancels the ones not yet finished.
        StartCoroutine(ExecuteAnimationInstructionAfterDelay(animationInstruction));
    }

    // the animator plays the instruction's clip; the card shows what the instruction names
    IEnumerator ExecuteAnimationInstructionAfterDelay(CardAnimationInstruction animationInstruction)
    {
        // The trigger fires only after the delay: an instruction with a delay of 0.3 sets, say,
        // GOT_HIT 0.3 s after it is given.
        yield return new WaitForSeconds(animationInstruction.delay);

        objectForAnimationsAnimator.SetTrigger(animationInstruction.animationType.ToString());

        switch (animationInstruction.animationType)
        {
            case AnimationType.CHANGED:
            case AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE:
                break; // their clips call UpdateCardVisualsAtRebirth and ChangeMainSprite
            case AnimationType.REFRESH_VISUALS:
                CreateOrRefreshVisuals();
                break;
            case AnimationType.SHOW_PROPER_SPRITE:
            case AnimationType.REDRAW_GOBLIN_SPRITE:
            case AnimationType.REDRAW_CHARACTER_CACTUS_SPRITE:
            case AnimationType.BOMB_SHOW_NEW_SPRITE:
            case AnimationType.SHOW_CORRECT_TRAP_SPIKES:
            case AnimationType.IMAGE_ROTATED_90_DEGREES:
            case AnimationType.SPIDER_HIDE:
            case AnimationType.SPIDER_SHOW:
                ShowProperSprite();
                break;
            case AnimationType.SHOW_PORTAL_MESSAGE:
                // textCode indexes the translation row, and languageID indexes the column.
                messageText.GetComponent<TextMesh>().text = menuManager.translationData.translationsArray[animationInstruction.textCode, menuManager.gameAndCharacterData.languageID];
                // The nested yield makes this coroutine wait out the three-second display before
                // it ends.
                yield return ShowArrowForAWhile(messageText);
                break;
            case AnimationType.SHOW_TUTORIAL_ARROW_UP:
                yield return ShowArrowForAWhile(arrowUp);
                break;
            case AnimationType.SHOW_TUTORIAL_ARROW_RIGHT:
                yield return ShowArrowForAWhile(arrowRight);
                break;
            case AnimationType.SHOW_TUTORIAL_ARROW_DOWN:
                yield return ShowArrowForAWhile(arrowDown);
                break;
            case AnimationType.SHOW_TUTORIAL_ARROW_LEFT:
                yield return ShowArrowForAWhile(arrowLeft);
                break;
            case AnimationType.MOVE:
                yield return MoveToTheCellOfThisCard();
                break;
            case AnimationType.ARROW_TRAIL_FROM_CHARACTER_TO_TARGET:
                yield return ShootArrowTrailAtThisCard(animationInstruction.cardData1, animationInstruction.particleTravelTime);
                break;
            // Every other type, such as the health and attack text changes, only rewrites the
            // texts after its trigger.
            default:
                RefreshTexts();
                break;
        }
    }

    /// <summary>
    /// Shown for arrowShowTime seconds and then hidden; the message text goes through the same
    /// path.
    /// </summary>
    IEnumerator ShowArrowForAWhile(GameObject arrow)
    {
        arrow.SetActive(true);
        yield return new WaitForSeconds(arrowShowTime);
        arrow.SetActive(false);
    }

    // the arrow's trail flies from this card to the target card and is gone once it has arrived
    IEnumerator ShootArrowTrailAtThisCard(CardData targetCardData, float travelTime)
    {
        // Spawned at this card's position; its MoveGamobjectToTarget takes the travel time and the
        // target card's object.
        GameObject arrowTrail = (GameObject)Instantiate(Resources.Load("Prefabs/ArrowTrailPrefab"), GetComponent<Transform>().position, Quaternion.identity);
        MoveGamobjectToTarget moveGamobjectToTarget = arrowTrail.GetComponent<MoveGamobjectToTarget>();
        moveGamobjectToTarget.timeToMove = travelTime;
        // Finds the card object showing the target CardData by reference. Destroyed objects
        // compare equal to null in Unity and are skipped, and if none matches, the target stays
        // unset.
        foreach (GameObject cardObject in Graphics1.cardsGameObjectList)
        {
            if (cardObject != null && cardObject.GetComponent<CardGraphics>().thisCardData == targetCardData)
            {
                moveGamobjectToTarget.target = cardObject;
            }
        }

        // The trail is destroyed after the travel time, whether or not it has reached the target.
        yield return new WaitForSeconds(travelTime);
        Destroy(arrowTrail);
    }

    IEnumerator MoveToTheCellOfThisCard()
    {
        Transform cardTransform = GetComponent<Transform>();
        // The target comes from the row and column already in thisCardData: row 0, column 0 on a
        // 3x3 board is (-1.65, 1.25, 0).
        Vector3 target = cardDimentions.GetCardPositionDependingOnRowAndColumn(thisCardData.row, thisCardData.column);

        // MoveTowards lands exactly on the target once it is within one step, so the loop ends
        // with the card on its cell.
        while ((cardTransform.position - target).magnitude > 0)
        {
            cardTransform.position = Vector3.MoveTowards(cardTransform.position, target, moveSpeed * Time.deltaTime);
            yield return null;
        }
    }

    public void ShowTurnAnimationWithDelay(float delay)
    {
        StartCoroutine(SetTriggerAfterDelay("Turn", delay));
    }

    // the appear clip at the start has no StartAppearing event: no move has been made
    public void ShowAppearAnimationAtStart()
    {
        objectForAnimationsAnimator.SetTrigger("AppearAtStart");
    }

    // its clip's StartAppearing event runs the logic that follows a move
    public void ShowAppearAnimation()
    {
        objectForAnimationsAnimator.SetTrigger("Appear");
    }

    // its clip's FinishDying2 event destroys the card
    public void AnimateCardDying(float delay)
    {
        StartCoroutine(SetTriggerAfterDelay("Dying", delay));
    }

    public void AnimateReactionWhenMouseOver()
    {
        // Fires at once, with no delay.
        objectForAnimationsAnimator.SetTrigger("MouseOver");
    }

    public void StopAllCoroutinesOfThisCard()
    {
        // Stops pending delayed triggers, moves and arrow waits; an arrow stopped partway through
        // its wait stays visible.
        StopAllCoroutines();
    }

    IEnumerator SetTriggerAfterDelay(string trigger, float delay)
    {
        yield return new WaitForSeconds(delay);
        objectForAnimationsAnimator.SetTrigger(trigger);
    }
}
