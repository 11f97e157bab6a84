public class LogicNewCard_4_4 : LogicNewCard
{
    // the 4x4 board has no middle cell: the character starts in the third row
    protected override void Awake()
    {
        base.Awake();
        characterStartRow = 2;
    }
}
