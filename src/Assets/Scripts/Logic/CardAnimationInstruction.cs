// what a card object has to show, and after which delay
public class CardAnimationInstruction
{
    public CardGraphics.AnimationType animationType;
    public float delay;
    public LevelControl.Direction direction;

    public CardData cardData1;
    public float particleTravelTime;
    public int textCode;

    public CardAnimationInstruction(CardGraphics.AnimationType animationType, float delay = 0, LevelControl.Direction direction = LevelControl.Direction.NULL)
    {
        this.animationType = animationType;
        this.delay = delay;
        this.direction = direction;
    }
}
