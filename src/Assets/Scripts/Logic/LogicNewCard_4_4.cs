public class LogicNewCard_4_4 : LogicNewCard
{
}
