public class VampireLogicCollision : LogicCollision
{
}
