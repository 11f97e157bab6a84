public class LogicNewCard_4_4 : LogicNewCard
{
    public LogicNewCard_4_4()
    {
        characterStartRow = 2;
        characterStartColumn = 1;
    }
}
