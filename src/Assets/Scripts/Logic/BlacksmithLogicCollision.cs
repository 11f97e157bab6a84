public class BlacksmithLogicCollision : LogicCollision
{
}
