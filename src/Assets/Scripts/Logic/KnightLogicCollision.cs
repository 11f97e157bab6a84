/// <summary>
/// Uses LogicCollision's behaviour unchanged; it adds and overrides nothing.
/// </summary>
public class KnightLogicCollision : LogicCollision
{
}
