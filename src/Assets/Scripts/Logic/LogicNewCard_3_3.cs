/// <summary>
/// Deals cards exactly as LogicNewCard does, with no changes added.
/// </summary>
public class LogicNewCard_3_3 : LogicNewCard
{
}
