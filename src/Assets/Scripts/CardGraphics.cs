using UnityEngine;

// the card object on the board: shows its CardData and plays the animations asked of it
public class CardGraphics : MonoBehaviour
{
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

    public CardData thisCardData;
    public Animator objectForAnimationsAnimator;

    public void InitialiseAndCreateVisuals(CardData cardData)
    {
        throw new System.NotImplementedException();
    }

    public void CreateOrRefreshVisuals()
    {
        throw new System.NotImplementedException();
    }

    public void ShowProperSprite()
    {
        throw new System.NotImplementedException();
    }

    public void ChangeMainSprite()
    {
        throw new System.NotImplementedException();
    }

    public void RefreshFrameColor()
    {
        throw new System.NotImplementedException();
    }

    public void ChangeFrameToPointed()
    {
        throw new System.NotImplementedException();
    }

    public void ChangeFrameToUsual()
    {
        throw new System.NotImplementedException();
    }

    public void ExecuteAnimationInstruction(CardAnimationInstruction animationInstruction)
    {
        throw new System.NotImplementedException();
    }

    public void ShowTurnAnimationWithDelay(float delay)
    {
        throw new System.NotImplementedException();
    }

    public void ShowAppearAnimationAtStart()
    {
        throw new System.NotImplementedException();
    }

    public void ShowAppearAnimation()
    {
        throw new System.NotImplementedException();
    }

    public void AnimateCardDying(float delay)
    {
        throw new System.NotImplementedException();
    }

    public void AnimateReactionWhenMouseOver()
    {
        throw new System.NotImplementedException();
    }

    public void StopAllCoroutinesOfThisCard()
    {
        throw new System.NotImplementedException();
    }
}
