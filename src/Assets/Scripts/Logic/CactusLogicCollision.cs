/// <summary>
/// Adds nothing to LogicCollision, so this character uses the base rules alone.
/// </summary>
public class CactusLogicCollision : LogicCollision
{
}
